/*
 * Declares menu control: opening and closing, replacing the current menu, and a MenuChanged
 * notification.
 */
using System;
using Cydania.GUI;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public interface IMenuManager
    {
        void OpenMenu();
        void CloseMenu();
        Cydania.GUI.WindowsMobile.Menu Menu { get; set; }

        event EventHandler MenuChanged;
    }
}
