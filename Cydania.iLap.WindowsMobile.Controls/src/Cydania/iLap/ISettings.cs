/*
 * Declares the application settings the program reads and writes: registry keys, version and build
 * date, the track directory, speed unit, gate width, track-logging options and elapsed-time
 * display. Changes are announced through the SettingChanged event.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Cydania.iLap
{
    public interface ISettings
    {
        RegistryKey AppKey { get;  }

        RegistryKey UserSettingsKey { get; }

        DirectoryInfo TrackDirectory { get; set; }

        Version ApplicationVersion { get; }

        DateTime ApplicationBuildDate { get; }

        string SpeedUnit { get; set; }

        int GateWidth { get; set; }

        string EndUserLicenseAgreement { get; }

        FileInfo TrackLogFile { get;set;}

        bool TrackLoggingEnabled { get; set; }

        double LoggingLowerSpeedThreshold { get; set; }

        int MaxTrackLogFileSize { get; set; }

        bool LogNmeaRMC { get; set; }

        bool LogNmeaGGA { get; set; }

        bool DisplayRunningElapsedTime { get; set; }

        int RunningElapsedTimeDelay { get; set; }

        /// <summary>
        /// Handlers receive the settings instance and a string naming the setting, as fixed by the
        /// delegate below.
        /// </summary>
        event SettingChangedHandler SettingChanged;
    }

    public delegate void SettingChangedHandler(ISettings settings, string setting);
}
