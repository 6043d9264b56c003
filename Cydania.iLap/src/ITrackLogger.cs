using System;
using System.IO;

namespace Cydania.iLap {
    /// <summary>
    /// Interface to supply the needs of a TrackLogger
    /// </summary>
   public interface ITrackLogger {

       #region Properties

       /// <summary>
       /// Gets or sets the FileInfo used for track logging
       /// </summary>
       FileInfo TrackLogFile { get; set; }

       /// <summary>
       /// Gets or sets if the tracklogging should be enabled
       /// </summary>
       bool TrackLoggingEnabled { get; set; }

       /// <summary>
       /// Gets or sets the lower speed threshold for logging
       /// </summary>
       double LoggingLowerSpeedThreshold { get; set; }

       /// <summary>
       /// Gets or sets the maximum size (in bytes for the tracklog)
       /// </summary>
       int MaxTrackLogFileSize { get; set; }

       #endregion


       #region Events

       /// <summary>
       /// Occurs when an log error occurs
       /// </summary>
       event EventHandler<TrackLoggerLogErrorEventArgs> LogError;

       #endregion
   }
}
