using System;

namespace Cydania.GUI.WindowsMobile
{
    /// <summary>
    /// Where a ShadowedLabel places its text; the values are those of System.Drawing.ContentAlignment.
    /// </summary>
    [Flags]
    public enum ControlContentAlignment
    {
        TopLeft = 0x001,
        TopCenter = 0x002,
        TopRight = 0x004,
        MiddleLeft = 0x010,
        MiddleCenter = 0x020,
        MiddleRight = 0x040,
        CenterRight = MiddleRight,
        BottomLeft = 0x100,
        BottomCenter = 0x200,
        BottomRight = 0x400
    }
}
