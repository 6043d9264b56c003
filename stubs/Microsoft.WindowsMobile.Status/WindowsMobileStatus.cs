// Stand-in for the Windows Mobile device's Microsoft.WindowsMobile.Status assembly, so the program
// runs on a desktop. A desktop has no device state that changes, so Changed is never raised.
using System;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        DisplayRotation
    }

    public class ChangeEventArgs : EventArgs
    {
        private object newValue;

        public ChangeEventArgs(object newValue)
        {
            this.newValue = newValue;
        }

        public object NewValue
        {
            get { return newValue; }
        }
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    /// <summary>
    /// Watches one device property and raises Changed when it changes.
    /// </summary>
    public class SystemState
    {
        public SystemState(SystemProperty property, bool trackChanges)
        {
        }

        public event ChangeEventHandler Changed;
    }
}
