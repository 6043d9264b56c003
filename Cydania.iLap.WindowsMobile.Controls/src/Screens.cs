/*
 * Defines the screen navigation contract. Each screen has an orientation and receives forwarded
 * OK, close and key input. A controller navigates by screen name, with or without history, goes
 * back, clears history, shows dialog boxes and exits the application. Dialogs expose their result
 * and a DialogClosed event.
 */
using System;
using System.Windows.Forms;
using Cydania.GUI;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public enum ScreenOrientation
    {
        Landscape,
        Portrait
    }

    public interface IScreen
    {
        void Activate();
        bool Deactivate();
        IScreenController ScreenController { get; set; }
        bool OnOKClicked();
        bool OnCloseClicked();
        ScreenOrientation Orientation { get; }
        void OnKeyDownEx(KeyEventArgs e);
    }

    public interface IDialogBox : IScreen
    {
        DialogResult DialogResult { get; }
        event EventHandler DialogClosed;
    }

    public interface IScreenController
    {
        void NavigateTo(string screenName);
        void NavigateTo( string screenName, bool history );
        void NavigateTo( DialogResult result );
        void NavigateBack();
        void ClearHistory();
        void ShowDialog( IDialogBox dlg );
        /// <summary>
        /// Pairs a target string with a dialog result; NavigateTo(DialogResult) takes such a
        /// result.
        /// </summary>
        void SetDialogNavigationTarget( string target, DialogResult dlgResult );
        void ExitApplication();
    }

}
