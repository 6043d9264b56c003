// Stand-in for the Windows Mobile device's Microsoft.WindowsCE.Forms assembly, so the program runs
// on a desktop. Plain: each type keeps what is set and drives no hardware.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The device's application keys, with the key codes the device sends for them.
    /// </summary>
    public enum HardwareKeys
    {
        ApplicationKey1 = 0xC1,
        ApplicationKey2 = 0xC2,
        ApplicationKey3 = 0xC3,
        ApplicationKey4 = 0xC4
    }

    public enum ScreenOrientation
    {
        Angle0 = 0,
        Angle90 = 90,
        Angle180 = 180,
        Angle270 = 270
    }

    /// <summary>
    /// Ties a hardware key to the control that gets its key events.
    /// </summary>
    public class HardwareButton : Component
    {
        private Control associatedControl;
        private HardwareKeys hardwareKey;

        public Control AssociatedControl
        {
            get { return associatedControl; }
            set { associatedControl = value; }
        }

        public HardwareKeys HardwareKey
        {
            get { return hardwareKey; }
            set { hardwareKey = value; }
        }
    }

    /// <summary>
    /// The soft keyboard; Enabled shows or hides it.
    /// </summary>
    public class InputPanel : Component
    {
        private bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }

    public static class SystemSettings
    {
        private static ScreenOrientation screenOrientation = ScreenOrientation.Angle0;

        public static ScreenOrientation ScreenOrientation
        {
            get { return screenOrientation; }
            set { screenOrientation = value; }
        }
    }
}
