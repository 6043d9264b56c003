using System.Windows.Forms;
using Cydania.GUI;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// Each OK and Close button has separate flags, so it can be visible yet disabled.
    /// </summary>
    public interface ITitleBar
    {
        bool CloseButtonEnabled { get; set; }
        bool CloseButtonVisible { get; set; }
        bool OkButtonEnabled { get; set; }
        bool OkButtonVisible { get; set; }
    }

    public interface IStatusBar
    {
        /// <summary>
        /// True if the menu bar is visible
        /// </summary>
        bool Visible { get; set; }
        /// <summary>
        /// True if the SIP button is shown
        /// </summary>
        bool SoftKeyboardButtonVisible { get; set; }
    }
}
