/*
 * Gives typed access to three bitmaps in the assembly's resources through one ResourceManager,
 * which is created on first use and then kept. Each property fetches its image by name on every
 * call and casts it to Bitmap; a name missing from the resources yields null.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Cydania.iLap.WindowsMobile.Controls.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    // The base name must match the embedded resources' full name, or every lookup
                    // fails.
                    resourceManager = new ResourceManager("Cydania.iLap.WindowsMobile.Controls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static Bitmap GPSNoFix
        {
            get { return (Bitmap)ResourceManager.GetObject("GPSNoFix"); }
        }

        internal static Bitmap GPSDisconnected
        {
            get { return (Bitmap)ResourceManager.GetObject("GPSDisconnected"); }
        }

        internal static Bitmap GPSConnected
        {
            get { return (Bitmap)ResourceManager.GetObject("GPSConnected"); }
        }
    }
}
