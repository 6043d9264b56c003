using System;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// The menu of the main menu screen, handed to the IMenuManager while that screen is shown.
    /// </summary>
    public class MainMenuScreenMenu : Cydania.GUI.WindowsMobile.Menu
    {
    }
}
