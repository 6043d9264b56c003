/*
 * Stores the application's configuration in the Windows registry and derives its file locations
 * and version details. Serial port settings go under a key in HKEY_LOCAL_MACHINE, and user
 * preferences go under a key in HKEY_CURRENT_USER. Each key is opened or created on first use and
 * then cached. Boolean preferences are stored as DWORD 0 or 1, and the other preferences as DWORD
 * or string values. A missing value falls back to a default in its getter. Some setters write only
 * when the value changes and then raise SettingChanged with the setting's name; the rest write
 * silently.
 */
using System;
using System.IO;
using System.Reflection;
using Cydania.iLap;
using Cydania.Gps;
using Microsoft.Win32;
using System.Globalization;

namespace iLap.WindowsMobile
{
    /// <summary>
    /// Works as the registry-backed ISettings. The cached key fields are not guarded, so a fresh
    /// Settings instance reopens its keys on first use.
    /// </summary>
    public class Settings : ISettings
    {
        #region AppKey

        RegistryKey appKey;
        /// <summary>
        /// Parent of SerialPortConfigKey. It is created under HKEY_LOCAL_MACHINE, so on first
        /// access CreateSubKey adds the key if it is absent.
        /// </summary>
        public RegistryKey AppKey
        {
            get
            {
                if (appKey == null)
                {
                    appKey = Registry.LocalMachine.CreateSubKey(@"Software\Cydania\\iLap");
                }

                return appKey;
            }
        }

        #endregion

        #region SerialPortConfig

        RegistryKey serialPortConfigKey;

        /// <summary>
        /// Child key of AppKey. Reading it forces AppKey to open first, so both machine-level keys
        /// are created lazily in that order.
        /// </summary>
        public RegistryKey SerialPortConfigKey
        {
            get
            {
                if (serialPortConfigKey == null)
                {
                    serialPortConfigKey = AppKey.CreateSubKey("SerialPortConfig");
                }

                return serialPortConfigKey;
            }
        }

        #endregion

        #region User settings

        RegistryKey userSettingsKey;
        /// <summary>
        /// Holds every per-user preference below. It is separate from AppKey, which sits under
        /// HKEY_LOCAL_MACHINE.
        /// </summary>
        public RegistryKey UserSettingsKey
        {
            get
            {
                if (userSettingsKey == null)
                {
                    userSettingsKey = Registry.CurrentUser.CreateSubKey(@"Software\Cydania\iLap");
                }

                return userSettingsKey;
            }
        }

        
        /// <summary>
        /// Writes true as DWORD 1 and false as DWORD 0. GetBoolUserSetting reads back exactly this
        /// kind of value.
        /// </summary>
        void SetBoolUserSetting(string valueName, bool value)
        {
            UserSettingsKey.SetValue(
                valueName,
                value ? 1 : 0,
                RegistryValueKind.DWord);
        }

        /// <summary>
        /// The stored value is cast to int, so it must be a DWORD. Any nonzero number reads as
        /// true, and a missing value yields the default encoded as 1 or 0.
        /// </summary>
        bool GetBoolUserSetting(string valueName, bool defaultValue)
        {
            return (int)UserSettingsKey.GetValue(
                valueName,
                defaultValue ? 1 : 0) != 0;
        }

        #endregion

        #region serial port config methods

        /// <summary>
        /// Hands the cached serial-port key to the config object, which writes its own values.
        /// RestoreSerialPortConfig reads from that same key.
        /// </summary>
        internal void SaveSerialPortConfig(SerialPortConfig serialPortConfig)
        {
            serialPortConfig.WriteToRegistry(SerialPortConfigKey);
        }

        internal SerialPortConfig RestoreSerialPortConfig()
        {
            return SerialPortConfig.CreateFrom(SerialPortConfigKey);
        }

        #endregion

        #region public settings

        #region PersistentTrackNeedsSave
        
        /// <summary>
        /// Persisted under the registry name "PersistantTrackNeedsSave". The getter and setter both
        /// use that name, so they stay consistent. No change event is raised.
        /// </summary>
        public bool PersistentTrackNeedsSave
        {
            get
            {
                return GetBoolUserSetting("PersistantTrackNeedsSave", false);
                
            }
            set
            {
                SetBoolUserSetting("PersistantTrackNeedsSave", value);
            }
        }
        #endregion

        #region SpeedUnit

        
        /// <summary>
        /// A null assignment stores "km/h", the same value a missing entry reads as.
        /// </summary>
        public string SpeedUnit
        {
            get
            {
                return UserSettingsKey.GetValue("SpeedUnit", "km/h").ToString();
            }
            set
            {
                UserSettingsKey.SetValue(
                    "SpeedUnit",
                    value == null ? "km/h" : value,
                    RegistryValueKind.String);
            }
            
        }

        #endregion

        #region GateWidth
        
        /// <summary>
        /// Defaults to 25 when absent. The setter compares against the stored value first, so
        /// assigning the current width neither writes nor notifies listeners.
        /// </summary>
        public int GateWidth
        {
            get
            {
                return (int)UserSettingsKey.GetValue("GateWidth", 25);
            }
            set
            {
                if (value == GateWidth) return;
                UserSettingsKey.SetValue(
                    "GateWidth",
                    value,
                    RegistryValueKind.DWord);
                OnSettingChanged("GateWidth");
            }
        }

        #endregion

        #region TrackDirectory

        
        /// <summary>
        /// Defaults to a MyTracks folder under the Personal special folder. The setter stores
        /// value.FullName, so the stored path is absolute.
        /// </summary>
        public DirectoryInfo TrackDirectory
        {
            get
            {
                return new DirectoryInfo((string)UserSettingsKey.GetValue("TrackDirectory",
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\MyTracks"));
            }
            set
            {
                UserSettingsKey.SetValue(
                    "TrackDirectory",
                    value.FullName,
                    RegistryValueKind.String);
            }
        }
        #endregion

        #region TrackLogFile

        
        /// <summary>
        /// Defaults to MyTrackLogs\TrackLog.nmea under the Personal special folder. Like
        /// TrackDirectory, this property writes without raising SettingChanged.
        /// </summary>
        public FileInfo TrackLogFile
        {
            get
            {
                return new FileInfo((string)UserSettingsKey.GetValue("TrackLogFile",
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\MyTrackLogs\\TrackLog.nmea"));
            }
            set
            {
                UserSettingsKey.SetValue(
                    "TrackLogFile",
                    value.FullName,
                    RegistryValueKind.String);
            }
        }

        #endregion

        #region TrackLoggingEnabled

        
        public bool TrackLoggingEnabled
        {
            get
            {
                return GetBoolUserSetting("TrackLoggingEnabled", false);
            }
            set
            {
                SetBoolUserSetting("TrackLoggingEnabled", value);
            }
            
        }
        #endregion

        #region LoggingLowerSpeedThreshold

        

        /// <summary>
        /// Stored as a string using invariant formatting, so 2.5 is written as "2.5" whatever the
        /// device culture. When the value is missing, the default int 0 becomes "0" and parses to
        /// 0.0.
        /// </summary>
        public double LoggingLowerSpeedThreshold
        {
            get
            {
                return double.Parse(UserSettingsKey.GetValue("LoggingLowerSpeedThreshold", 0).ToString(),
                    NumberFormatInfo.InvariantInfo);
            }
            set
            {
                UserSettingsKey.SetValue("LoggingLowerSpeedThreshold",
                    value.ToString(NumberFormatInfo.InvariantInfo),
                    RegistryValueKind.String);
            }
        }
        #endregion

        #region MaxTrackLogFileSize
        
        /// <summary>
        /// Defaults to 1024 when absent. The value is stored as a DWORD without any range check.
        /// </summary>
        public int MaxTrackLogFileSize
        {
            get
            {
                return (int)UserSettingsKey.GetValue("MaxTrackLogFileSize",
                    1024);
            }
            set
            {
                UserSettingsKey.SetValue("MaxTrackLogFileSize",
                    value,
                    RegistryValueKind.DWord);
            }
        }
        #endregion

        #region LogNmeaRMC
        
        /// <summary>
        /// Defaults to true. The setter returns early when the value is unchanged, so
        /// SettingChanged fires only on a real toggle.
        /// </summary>
        public bool LogNmeaRMC
        {
            get
            {
                return GetBoolUserSetting("LogNmeaRMC", true);
            }
            set
            {
                if (LogNmeaRMC == value) return;
                SetBoolUserSetting("LogNmeaRMC", value);
                OnSettingChanged("LogNmeaRMC");
            }
        }
        #endregion 

        #region LogNmeaGGA
        public bool LogNmeaGGA
        {
            get
            {
                return GetBoolUserSetting("LogNmeaGGA", true);
            }
            set
            {
                if (LogNmeaGGA == value) return;
                SetBoolUserSetting("LogNmeaGGA", value);
                OnSettingChanged("LogNmeaGGA");
            }
        }
        #endregion

        #region IsEULAAccepted
        /// <summary>
        /// The registry name "EULAAccepted" differs from the property name. Assignments are written
        /// and never announced through SettingChanged.
        /// </summary>
        public bool IsEULAAccepted
        {
            get
            {
                return GetBoolUserSetting("EULAAccepted", false);
            }
            set
            {
                SetBoolUserSetting("EULAAccepted", value);
            }
        }
        #endregion

        #region DisplayRunningElapsedTime
        
        /// <summary>
        /// Defaults to true. Only an actual change is written and announced.
        /// </summary>
        public bool DisplayRunningElapsedTime
        {
            get
            {
                return GetBoolUserSetting("DisplayRunningElapsedTime", true);
            }
            set
            {
                if (value == DisplayRunningElapsedTime) return;
                SetBoolUserSetting("DisplayRunningElapsedTime", value);
                OnSettingChanged("DisplayRunningElapsedTime");
            }
        }
        #endregion

        #region RunningElapsedTimeDelay
        
        /// <summary>
        /// Defaults to 5 when absent. An unchanged value is neither written nor announced.
        /// </summary>
        public int RunningElapsedTimeDelay
        {
            get
            {
                return (int)UserSettingsKey.GetValue("RunningElapsedTimeDelay", 5);
            }
            set
            {
                if (RunningElapsedTimeDelay == value) return;
                UserSettingsKey.SetValue("RunningElapsedTimeDelay",
                    value,
                    RegistryValueKind.DWord);
                OnSettingChanged("RunningElapsedTimeDelay");
            }
        }
        #endregion

        #endregion

        #region Application Directory/Log-Files

        
        DirectoryInfo applicationDataDirectory;
        public DirectoryInfo ApplicationDataDirectory
        {
            get
            {
                if (applicationDataDirectory == null)
                {
                    applicationDataDirectory = new DirectoryInfo(
                                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                        + @"\iLap\"
                                        + ApplicationVersion.Major.ToString()
                                        + "."
                                        + ApplicationVersion.Minor.ToString());
                }
                return applicationDataDirectory;
            }
        }

        /// <summary>
        /// A fixed file name inside ApplicationDataDirectory. Its location therefore follows the
        /// version-specific folder.
        /// </summary>
        public FileInfo CurrentSessionTrackFileInfo
        {
            get
            {
                return new FileInfo(ApplicationDataDirectory.FullName
                        + @"\CurrentTrackSession");
            }
        }

        /// <summary>
        /// Also resolved inside ApplicationDataDirectory. A new FileInfo is returned on each call,
        /// and the file itself need not exist.
        /// </summary>
        public FileInfo CurrentSessionLapLog
        {
            get
            {
                return new FileInfo(
                    ApplicationDataDirectory.FullName
                    + @"\51cb5c339413498f83c0db523db3e793");
            }
        }
        #endregion

        #region Application info

        Version applicationVersion;
        public Version ApplicationVersion
        {
            get
            {
                if (applicationVersion == null)
                {
                    string al = Assembly.GetExecutingAssembly().FullName;
                    string[] fa = al.Split(',');

                    foreach (string tmp in fa)
                    {
                        if (tmp.Trim().StartsWith("Version="))
                        {
                            string[] values = tmp.Split('=');
                            applicationVersion = new Version(values[1]);
                        }
                    }
                }

                // Falls back to version 0.0 when no Version part was found.
                if (applicationVersion == null)
                {
                    applicationVersion = new Version(0, 0);
                }

                return applicationVersion;
            }
        }

        /// <summary>
        /// Adds ApplicationVersion.Build as a number of days to a fixed base date, so build 100
        /// gives that date plus 100 days. With the 0.0 fallback, Build is -1, which yields the day
        /// before the base date.
        /// </summary>
        public DateTime ApplicationBuildDate
        {
            get
            {
                DateTime dt = new DateTime(2000, 1, 1);
                dt = dt.AddDays(ApplicationVersion.Build);
                return dt;
            }
        }

        public string EndUserLicenseAgreement
        {
            get
            {
                return Properties.Resources.EULA;
            }
        }
        #endregion

        #region SettingChangedHandler
        public event SettingChangedHandler SettingChanged;

        /// <summary>
        /// Listeners receive this instance and the setting's name. The null check skips raising the
        /// event when no handler is attached.
        /// </summary>
        protected virtual void OnSettingChanged(string setting)
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, setting);
            }
        }
        #endregion
    }
}
