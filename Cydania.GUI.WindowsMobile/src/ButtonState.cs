using System;

namespace Cydania.GUI.WindowsMobile
{
    /// <summary>
    /// The look an ImageButton draws.
    /// </summary>
    public enum ButtonState
    {
        Up,
        Down,
        Selected
    }
}
