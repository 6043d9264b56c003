/*
 * Exposes Windows CE power-management functions from Coredll.dll to managed code. It pairs them
 * with enums for the device power states, request flags and system power states those functions
 * take. Two properties read the battery and AC suspend timeouts from the local-machine registry.
 * The imports are independent static calls, but the handle returned by SetPowerRequirement is what
 * ReleasePowerRequirement later takes. SetLastError is on each import, so a failed call's code can
 * be read with Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Cydania.WindowsMobile.PIA
{
    public class PowerManagement
    {
        public const String PWMDLL = "Coredll.dll";

        /// <summary>
        /// D0 is full power and D4 is off; the two Pwr members mark the ends of the range rather
        /// than naming a usable state.
        /// </summary>
        public enum DevicePowerState
        {
            PwrDeviceUnspecified = -1,
            D0 = 0,
            D1 = 1,
            D2 = 2,
            D3 = 3,
            D4 = 4,
            PwrDeviceMaximum = 5,
        }

        public enum PowerStateFlags
        {
            POWER_NO_FORCE = 0,
            /// <summary>
            /// This has the same 0x1000 value as PowerRequirementFlags.POWER_FORCE, so both reach
            /// native code as the same bit.
            /// </summary>
            POWER_FORCE = 0x1000,
        }

        public enum PowerRequirementFlags
        {
            POWER_NAME = 0x00000001,
            POWER_FORCE = 0x00001000,
        }

        public enum PowerState
        {
            POWER_STATE_ON = 0x00010000,
            POWER_STATE_OFF = 0x00020000,
            POWER_STATE_CRITICAL = 0x00040000,
            POWER_STATE_BOOT = 0x00080000,
            POWER_STATE_IDLE = 0x00100000,
            POWER_STATE_SUSPEND = 0x00200000,
            POWER_STATE_UNATTENDED = 0x00400000,
            POWER_STATE_RESET = 0x00800000,
            POWER_STATE_USERIDLE = 0x01000000,
            POWER_STATE_BACKLIGHTON = 0x02000000,
            POWER_STATE_PASSWORD = 0x10000000,
        }

        [DllImport(PWMDLL, SetLastError = true)]
        public static extern Int32 SetPowerRequirement(string deviceName, DevicePowerState state, PowerRequirementFlags deviceFlags, string name, ulong reserved);

        [DllImport(PWMDLL, SetLastError = true)]
        public static extern Int32 ReleasePowerRequirement(Int32 powerReqHandle);

        [DllImport(PWMDLL, SetLastError = true)]
        public static extern void SystemIdleTimerReset();

        [DllImport(PWMDLL, SetLastError = true)]
        public static extern Int32 SetSystemPowerState(string state, PowerState powerState, PowerStateFlags flags);


        public static int BattSuspendTimeout
        {
            get
            {
                // The key is opened on every read and closed again, so each read costs a registry
                // open.
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Power\Timeouts"))
                {
                    // If the key or the value is absent, this throws instead of returning a
                    // default, and the cast succeeds only when the value is stored as a DWORD.
                    return (int)subKey.GetValue("BattSuspendTimeout");
                }
            }
        }

        public static int ACSuspendTimeout
        {
            get
            {
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Power\Timeouts"))
                {
                    // Reads the same key as BattSuspendTimeout and fails the same way when the key
                    // or value is absent.
                    return (int)subKey.GetValue("ACSuspendTimeout");
                }
            }
        }

    }
}
