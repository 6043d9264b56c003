/*
 * Gives typed access to three text resources of the program through one ResourceManager, which is
 * created on first use and cached in a static field. Each property looks its string up again on
 * every call with GetString, so the current UI culture picks the translation and a missing name
 * yields null.
 */
using System;
using System.Resources;

namespace iLap.Properties
{
    /// <summary>
    /// The texts of Resources.resx.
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
                    // The base name must equal the embedded resources' full name, or every lookup
                    // fails.
                    resourceManager = new ResourceManager("iLap.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static string EULA
        {
            get { return ResourceManager.GetString("EULA"); }
        }

        /// <summary>
        /// {0} is the number of days left, {1} the expiry date.
        /// </summary>
        internal static string TrialPeriodExpiresSoonMessage
        {
            get { return ResourceManager.GetString("TrialPeriodExpiresSoonMessage"); }
        }

        /// <summary>
        /// Unlike the expiring-soon text, this one is returned without documented placeholders.
        /// </summary>
        internal static string TrialPeriodExpiredMessage
        {
            get { return ResourceManager.GetString("TrialPeriodExpiredMessage"); }
        }
    }
}
