using System;
using System.Windows.Forms;

namespace Cydania.GUI.WindowsMobile
{
    /// <summary>
    /// A control inside a Menu; the menu forwards its mouse events to the item under the pointer.
    /// </summary>
    public interface IMenuItem
    {
        void OnMenuMouseDown(MouseEventArgs e);
        void OnMenuMouseUp(MouseEventArgs e);
    }
}
