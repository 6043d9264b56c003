/*
 * Logs GPS positions as NMEA RMC and/or GGA lines to a track file. The constructor subscribes to
 * the receiver's PositionChanged event. Each update is written only if a file has been set,
 * logging is enabled, the fix is valid, the speed meets the threshold and the file is under its
 * size limit. Assigning TrackLogFile swaps in a new append writer under the same lock on this that
 * the synchronized handler and Dispose use. Write and size errors raise LogError once per run of
 * failures. Dispose unsubscribes and closes the writer.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Cydania.Diagnostics;
using Cydania.Gps;
using Cydania.Gps.Nmea;
using Cydania.iLap;

namespace iLap
{
    /// <summary>
    /// This class monitors a GPS receiver and logs NMEA sentences to a track log file.
    /// File sizes and I/O exceptions are handled.
    /// </summary>
    public class NMEAFileLogger : ITrackLogger, IDisposable
    {
        /// <summary>
        /// Positions whose Speed is below this value are rejected.
        /// </summary>
        double loggingLowerSpeedThreshold;
        /// <summary>
        /// The limit is in kilobytes; for example 512 allows 524288 bytes. A negative value
        /// disables the check, while 0 blocks every write.
        /// </summary>
        int maxTrackLogFileSize;
        bool trackLoggingEnabled;
        FileInfo trackLogFileInfo;
        StreamWriter writer;
        IGpsReceiver gps;
        /// <summary>
        /// This latch makes the size-limit LogError fire once. It is cleared the next time the size
        /// check passes.
        /// </summary>
        bool fileSizeLogError;
        /// <summary>
        /// This latch makes write errors raise LogError once. It is cleared after a write block
        /// finishes without throwing.
        /// </summary>
        bool fileWriteError;
        /// <summary>
        /// MinValue makes the first written point flush at once, since its difference from any real
        /// timestamp exceeds the interval.
        /// </summary>
        DateTime lastLogPointTimestamp = DateTime.MinValue;
        /// <summary>
        /// The interval is measured between GPS timestamps of written points, not by wall-clock
        /// time.
        /// </summary>
        TimeSpan flushInterval = new TimeSpan(0, 0, 60);
        event EventHandler<TrackLoggerLogErrorEventArgs> logError;
        protected bool logNmeaRMC;
        protected bool logNmeaGGA;

        public NMEAFileLogger(IGpsReceiver gps)
        {
            this.gps = gps;
            ConnectGps();
        }

        /// <summary>
        /// Runs Dispose for instances that were never disposed. Dispose calls GC.SuppressFinalize,
        /// so explicitly disposed instances skip this.
        /// </summary>
        ~NMEAFileLogger()
        {
            Dispose();
        }

        #region GPS

        private void ConnectGps()
        {
            // A null receiver is accepted, but the logger then never receives positions.
            if (gps == null) return;

            lock (this)
            {
                // This locks on this, the same monitor the Synchronized methods use.
                gps.PositionChanged += new EventHandler(gps_PositionChanged);
            }
        }

        private void DisconnectGps()
        {
            if (gps == null) return;

            lock (this)
            {
                // Removing a new delegate works because delegates compare equal by target and
                // method.
                gps.PositionChanged -= new EventHandler(gps_PositionChanged);
            }
        }

        // Synchronized like TrackLogFile's swap and Dispose, so the writer checked here is the one
        // written to, still open.
        [MethodImpl(MethodImplOptions.Synchronized)]
        void gps_PositionChanged(object sender, EventArgs e)
        {
            // The position is read once and reused for every check and sentence in this call.
            GPSPosition currentPosition = gps.Position;

            if (currentPosition == null)
                return;

            try
            {
                // Verify that the writer and position are valid
                // before attempting to log a point
                if (writer == null
                    || !TrackLoggingEnabled
                    || !currentPosition.FixIsValid
                    || currentPosition.Speed < loggingLowerSpeedThreshold)
                {
                    Trace.Info("Rejected log point: TrackLoggingEnabled = " + TrackLoggingEnabled +
                        ", FixIsValid = " + currentPosition.FixIsValid + ", Speed = " + currentPosition.Speed +
                        ", LoggingLowerSpeedThreshold = " + loggingLowerSpeedThreshold);
                    return;
                }

                // Don't exceed file size limit
                if (FileSizeLimitExceeded)
                {
                    Trace.Warning("Unable to log position, file size exceeded.");
                    if (!fileSizeLogError)
                    {
                        fileSizeLogError = true;
                        OnLogError("Track log maximum file size reached. Increase maximum allowed file size or change log file.");
                    }
                    return;
                }
                // Resetting lets a later overflow, for example after switching files, report
                // again.
                fileSizeLogError = false;

                // write the line out
                try
                {
                    if (LogNmeaRMC)
                    {
                        lock (writer)
                        {
                            NmeaGPSRMC rmc = new NmeaGPSRMC(currentPosition);
                            writer.WriteLine(rmc.ToString());
                            // RMC and GGA share lastLogPointTimestamp. If RMC flushes, GGA in the
                            // same call sees a difference of zero and its line stays buffered
                            // until a later flush or close. Example: after a flush at 12:00:00, a
                            // point at 12:00:59 is not flushed, but one at 12:01:00 is.
                            if (currentPosition.TimeStamp - lastLogPointTimestamp >= flushInterval)
                            {
                                writer.Flush();
                                lastLogPointTimestamp = currentPosition.TimeStamp;
                            }
                        }
                    }
                    if (LogNmeaGGA)
                    {
                        lock (writer)
                        {
                            NmeaGPGGA gga = new NmeaGPGGA(currentPosition);
                            writer.WriteLine(gga.ToString());
                            if (currentPosition.TimeStamp - lastLogPointTimestamp >= flushInterval)
                            {
                                writer.Flush();
                                lastLogPointTimestamp = currentPosition.TimeStamp;
                            }
                        }
                    }

                    // Clear the error 
                    fileWriteError = false;
                }
                catch (Exception ex)
                {
                    if (!fileWriteError)
                    {
                        fileWriteError = true;
                        OnLogError("Error writing to track log file:\n" + ex.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.Error("Unable to log position: " + exc.Message);
                if (!fileWriteError)
                {
                    fileWriteError = true;
                    OnLogError("Error writing to track log file:\n" + exc.Message);
                }
            }
        }

        #endregion

        private bool FileSizeLimitExceeded
        {
            get
            {
                if (trackLogFileInfo == null)
                {
                    throw new InvalidOperationException("No log file set");
                }

                if (MaxTrackLogFileSize < 0)
                {
                    return false;
                }
                else
                {
                    // FileInfo caches Length, so Refresh is needed to see growth. Buffered lines
                    // not yet flushed are not counted, so the file can pass the limit by up to
                    // that amount.
                    trackLogFileInfo.Refresh();
                    return (trackLogFileInfo.Length >= MaxTrackLogFileSize * 1024); // check in bytes
                }
            }
        }

        /// <summary>
        /// Minimum speed for points to be logged
        /// </summary>
        public double LoggingLowerSpeedThreshold
        {
            get { return loggingLowerSpeedThreshold; }
            set { loggingLowerSpeedThreshold = value; }
        }
        public int MaxTrackLogFileSize
        {
            get
            {
                return maxTrackLogFileSize;
            }
            set
            {
                maxTrackLogFileSize = value;
            }
        }
        public FileInfo TrackLogFile
        {
            get { return trackLogFileInfo; }
            set
            {
                // Creates any missing parent directories and does nothing if they already exist.
                value.Directory.Create(); // make sure the directory is there

                // The new file is opened before the lock and appends to existing content. If
                // opening throws, the current writer and file stay in place.
                StreamWriter newWriter = value.AppendText();

                // Swap out the writer
                lock (this)
                {
                    CloseStream();
                    writer = newWriter;
                    trackLogFileInfo = value;
                }
            }
        }
        private void CloseStream()
        {
            if (writer == null) return;

            // Locking on writer matches the locks around each write in gps_PositionChanged.
            lock (writer)
            {
                try
                {
                    writer.Flush();
                    writer.Close();
                }
                catch
                {
                    // A flush that fails, for example on a full disk, must not leave the file
                    // open: Close releases it even when its own flush fails again.
                    try
                    {
                        writer.Close();
                    }
                    catch
                    {
                    }
                }
                // Clearing writer makes the handler reject points until a new file is set.
                writer = null;
            }
        }
        public bool TrackLoggingEnabled
        {
            get { return trackLoggingEnabled; }
            set { trackLoggingEnabled = value; }
        }
        /// <summary>
        /// Error events are raised here.
        /// </summary>
        public event EventHandler<TrackLoggerLogErrorEventArgs> LogError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { logError += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { logError -= value; }
        }
        /// <summary>
        /// This is called from inside the synchronized handler, so subscribers run on the GPS
        /// event's thread while the lock on this is held. With no subscribers the message is
        /// dropped.
        /// </summary>
        private void OnLogError(object message)
        {
            if (logError == null) return;
            logError(this, new TrackLoggerLogErrorEventArgs(message));
        }
        public bool LogNmeaRMC
        {
            get { return logNmeaRMC; }
            set { logNmeaRMC = value; }
        }
        public bool LogNmeaGGA
        {
            get { return logNmeaGGA; }
            set { logNmeaGGA = value; }
        }
        #region IDisposable Members

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Dispose()
        {
            // Unsubscribing before closing stops new handler calls. Because this method and the
            // handler share the lock on this, a handler call in progress finishes before the
            // stream closes.
            GC.SuppressFinalize(this);
            DisconnectGps();
            CloseStream();
        }

        #endregion
    }
}
