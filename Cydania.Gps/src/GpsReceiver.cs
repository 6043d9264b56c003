/*
 * Runs one background thread per reception. The thread opens a serial port or a recorded file,
 * reads lines, checks each NMEA checksum and parses RMC, GGA and GSA sentences. Parsing happens on
 * that thread. The parsed values are applied, and change events raised, through RunOnTarget, so
 * the fields behind the public properties are written from one thread. GGA values are cached and
 * folded into the next position built from an RMC sentence. EndReception sets a flag the loop
 * polls and waits for the thread, whose finally block clears the received state and reports
 * Disconnected.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Cydania.Diagnostics;
using Cydania.Gps.Nmea;

namespace Cydania.Gps
{
    /// <summary>
    /// Reads NMEA sentences, one a line, from a serial port on a background thread, or replays a
    /// recording when PortConfiguration.PortName names an existing file. Values change and events
    /// are raised on the InvokationTarget's thread, or on the reading thread when it is null.
    /// </summary>
    public class GpsReceiver : Component, IGpsReceiver
    {
        /// <summary>
        /// Read once per RunOnTarget call, so it can be changed while reception runs.
        /// </summary>
        private Control invokationTarget;
        private SerialPortConfig portConfiguration = new SerialPortConfig();
        /// <summary>
        /// With the default of 1000 ms a recording replays one sentence a second.
        /// </summary>
        private int simulationRate = 1000;
        /// <summary>
        /// Written by the reading thread and read from other threads, hence volatile.
        /// </summary>
        private volatile GpsStatus status = GpsStatus.Disconnected;
        /// <summary>
        /// Set from BeginStartReception until the reading thread's finally block clears it. While
        /// it is set, another start is refused.
        /// </summary>
        private Thread readerThread;
        /// <summary>
        /// Set by EndReception and checked by the reading loop once per line, or at least once per
        /// read timeout on a serial port.
        /// </summary>
        private volatile bool stopRequested;

        /// <summary>
        /// Null until the first RMC sentence, and null again after reception ends.
        /// </summary>
        private GPSPosition position;
        private GpsFixType fix = GpsFixType.None;
        private float dilutionOfPrecision;
        private int numberOfLockedSatellites;
        /// <summary>
        /// Altitude, geoid altitude and HDOP hold the latest GGA values and are copied into each
        /// new position. They are NaN until a GGA sentence arrives.
        /// </summary>
        private float altitude = float.NaN;
        private float geoidAltitude = float.NaN;
        private double hdop = double.NaN;

        public GpsReceiver()
        {
        }

        public GpsReceiver(IContainer container)
            : this()
        {
            // Lets the container dispose this receiver, and Dispose stops reception.
            container.Add(this);
        }

        #region Configuration
        public Control InvokationTarget
        {
            get { return invokationTarget; }
            set { invokationTarget = value; }
        }

        /// <summary>
        /// A new configuration restarts a running reception with it.
        /// </summary>
        public SerialPortConfig PortConfiguration
        {
            get { return portConfiguration; }
            set
            {
                // Compares references, so a configuration edited in place is not noticed here.
                // Assign a new object to restart reception.
                if (value == portConfiguration)
                    return;
                portConfiguration = value;
                OnPortConfigurationChanged();
                // EndReception waits for the old thread, whose finally block clears readerThread,
                // so BeginStartReception then starts a new thread with the new configuration.
                // Called from the reading thread itself, no join happens, readerThread is still
                // set and no new thread starts.
                if (readerThread != null)
                {
                    EndReception();
                    BeginStartReception();
                }
            }
        }

        public event EventHandler PortConfigurationChanged;
        protected virtual void OnPortConfigurationChanged()
        {
            if (PortConfigurationChanged != null)
                PortConfigurationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Milliseconds between two sentences of a replayed recording.
        /// </summary>
        public int SimulationRate
        {
            get { return simulationRate; }
            set { simulationRate = value; }
        }
        #endregion

        #region Reception
        public GpsStatus Status
        {
            get { return status; }
            set
            {
                // Only Connected and Disconnected act. Other values are ignored, and the getter
                // reports the reading thread's state rather than the value assigned.
                if (value == GpsStatus.Connected)
                    BeginStartReception();
                else if (value == GpsStatus.Disconnected)
                    EndReception();
            }
        }

        public void BeginStartReception()
        {
            // Does nothing while a reading thread exists, including one that is still stopping.
            if (readerThread != null)
                return;
            // Reset before the thread starts, so a flag left by the previous EndReception does not
            // stop the new loop at once.
            stopRequested = false;
            SetStatus(GpsStatus.Connecting);
            readerThread = new Thread(new ParameterizedThreadStart(Receive));
            readerThread.IsBackground = true;
            readerThread.Name = "GpsReceiver";
            // The configuration object is handed to the thread, so the thread keeps using it even
            // if PortConfiguration is replaced later.
            readerThread.Start(portConfiguration);
        }

        public void EndReception()
        {
            Thread thread = readerThread;
            if (thread == null)
                return;
            stopRequested = true;
            // Joining the current thread would never return, for example when a handler running on
            // the reading thread stops reception. Otherwise the caller blocks for up to a 500 ms
            // read timeout or one replay sleep.
            if (thread != Thread.CurrentThread)
                thread.Join();
        }

        private void Receive(object state)
        {
            SerialPortConfig config = (SerialPortConfig)state;
            TextReader recording = null;
            SerialPort port = null;
            try
            {
                // A PortName that names an existing file selects replay. Any other name is opened
                // as a serial port.
                if (File.Exists(config.PortName))
                {
                    recording = File.OpenText(config.PortName);
                }
                else
                {
                    port = new SerialPort(config.PortName, config.BaudRate, config.Parity, config.DataBits, config.StopBits);
                    // Bounds each ReadLine to 500 ms so the loop notices stopRequested while no
                    // data arrives.
                    port.ReadTimeout = 500;
                    port.Open();
                }

                while (!stopRequested)
                {
                    string line;
                    if (recording != null)
                    {
                        line = recording.ReadLine();
                        // The end of the recording ends reception the same way a stop request
                        // does.
                        if (line == null)
                            break;
                    }
                    else
                    {
                        try
                        {
                            line = port.ReadLine();
                        }
                        catch (TimeoutException)
                        {
                            // A timeout is not a failure; it only lets the loop check the stop
                            // flag again.
                            continue;
                        }
                    }
                    // Any line read marks the link as Connected, even one whose checksum later
                    // fails.
                    if (status != GpsStatus.Connected)
                        SetStatus(GpsStatus.Connected);
                    ProcessSentence(line.Trim());
                    // Only a replay is paced. At the default rate of 1000, a recording of 60
                    // sentences takes about a minute.
                    if (recording != null)
                        Thread.Sleep(simulationRate);
                }
                // Reached only on a normal end. After an exception the status goes from Connecting
                // or Connected straight to Disconnected.
                SetStatus(GpsStatus.Disconnecting);
            }
            catch (Exception e)
            {
                // An exception escaping a thread would end the process, so failures to open or
                // read are logged and reception simply ends.
                Trace.Error("GPS reception on " + config.PortName + " failed.", e);
            }
            finally
            {
                if (recording != null)
                    recording.Close();
                if (port != null)
                    port.Close();
                // Cleared first, so that a throwing handler cannot block a later start.
                readerThread = null;
                // Queued to the target like every other change, so handlers see the reset after
                // the last applied sentence.
                RunOnTarget(delegate { ApplyReceptionEnded(); });
                // Set after readerThread is null, so a handler reacting to Disconnected can start
                // reception again.
                SetStatus(GpsStatus.Disconnected);
            }
        }

        private void SetStatus(GpsStatus value)
        {
            // Repeating the current value raises nothing.
            if (value == status)
                return;
            // The field changes at once on the calling thread, while the event may run later on
            // the target thread.
            status = value;
            RunOnTarget(delegate { OnStatusChanged(); });
        }

        private void RunOnTarget(MethodInvoker action)
        {
            Control target = invokationTarget;
            // With no target, or before its window handle exists, the action runs at once on the
            // calling thread, usually the reading thread.
            if (target == null || !target.IsHandleCreated)
            {
                action();
                return;
            }
            try
            {
                // BeginInvoke queues without waiting, so EndReception can join the reading thread
                // from the target's thread without the two threads waiting on each other.
                target.BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // The target is gone while the program closes; nothing is left to tell.
            }
        }
        #endregion

        #region Sentences
        /// <summary>
        /// Hands one sentence on to be applied; one with a wrong checksum or that fails to parse is
        /// skipped.
        /// </summary>
        private void ProcessSentence(string sentence)
        {
            // The sentence arrives trimmed, so trailing spaces or a carriage return do not spoil
            // the hex checksum.
            if (!HasValidChecksum(sentence))
                return;
            try
            {
                // Parsing runs on the reading thread. Only the parsed object is captured in the
                // delegate that is applied on the target thread.
                if (NmeaGPSRMC.IsGPRMCSentence(sentence))
                {
                    NmeaGPSRMC rmc = NmeaGPSRMC.Parse(sentence);
                    RunOnTarget(delegate { ApplyRmc(rmc); });
                }
                else if (NmeaGPGGA.IsGPGGASentence(sentence))
                {
                    NmeaGPGGA gga = NmeaGPGGA.Parse(sentence);
                    RunOnTarget(delegate { ApplyGga(gga); });
                }
                else if (sentence.StartsWith("$GPGSA"))
                {
                    // Splitting on '*' too keeps the checksum out of the last data field.
                    string[] fields = sentence.Split(new char[] { ',', '*' });
                    // Field positions come from NmeaGPGSAField. The numeric fix type is cast
                    // directly to GpsFixType.
                    GpsFixType fixType = (GpsFixType)int.Parse(fields[(int)NmeaGPGSAField.FixType], NumberFormatInfo.InvariantInfo);
                    string pdop = fields[(int)NmeaGPGSAField.PDOP];
                    // An empty PDOP field becomes NaN instead of failing float.Parse.
                    float dop = String.IsNullOrEmpty(pdop) ? float.NaN : float.Parse(pdop, NumberFormatInfo.InvariantInfo);
                    RunOnTarget(delegate { ApplyGsa(fixType, dop); });
                }
            }
            catch (Exception e)
            {
                // A failure of any kind only skips this sentence; reading goes on.
                Trace.Warning("Skipped NMEA sentence '" + sentence + "': " + e.Message);
            }
        }

        private static bool HasValidChecksum(string sentence)
        {
            int star = sentence.LastIndexOf('*');
            if (!sentence.StartsWith("$") || star < 0)
                return false;
            int checksum;
            // The text after '*' is read as hex and compared with Nmea.Nmea.Checksum over the
            // characters between '$' and '*', both excluded. For "$GPAAA*1F", star is 6 and
            // Substring(1, 5) is "GPAAA".
            return int.TryParse(sentence.Substring(star + 1), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out checksum)
                && checksum == Nmea.Nmea.Checksum(sentence.Substring(1, star - 1));
        }

        private void ApplyRmc(NmeaGPSRMC rmc)
        {
            // A fresh object is built for each RMC sentence, so a position already handed out is
            // not modified by this class.
            GPSPosition newPosition = new GPSPosition(rmc.Latitude, rmc.Longitude, rmc.TimeStamp, rmc.Speed, rmc.Heading, rmc.FixIsValid);
            // These values come from the last GGA sentence seen. If none has arrived they are NaN,
            // and the satellite count is 0.
            newPosition.Altitude = altitude;
            newPosition.GeoidAltitude = geoidAltitude;
            newPosition.HorizontalDilutionOfPrecision = hdop;
            newPosition.NumberOfSatellites = numberOfLockedSatellites;
            SetPosition(newPosition);
        }

        private void SetPosition(GPSPosition newPosition)
        {
            // Validity is compared before and after, so HasValidPositionChanged fires only when it
            // flips, and always before PositionChanged.
            bool hadValidPosition = HasValidPosition;
            position = newPosition;
            if (hadValidPosition != HasValidPosition)
            {
                OnHasValidPositionChanged();
            }
            OnPositionChanged();
        }

        /// <summary>
        /// Without reception the receiver knows no position, fix or satellites.
        /// </summary>
        private void ApplyReceptionEnded()
        {
            // SetPosition(null) raises PositionChanged, and also HasValidPositionChanged if the
            // old position was valid.
            if (position != null)
                SetPosition(null);
            if (fix != GpsFixType.None)
            {
                fix = GpsFixType.None;
                OnFixChanged();
            }
            if (numberOfLockedSatellites != 0)
            {
                numberOfLockedSatellites = 0;
                OnNumberOfLockedSatellitesChanged();
            }
        }

        /// <summary>
        /// Only updates the cache. Altitude and HDOP reach Position with the next RMC sentence, and
        /// no PositionChanged is raised here.
        /// </summary>
        private void ApplyGga(NmeaGPGGA gga)
        {
            altitude = gga.AltitudeAboveMeanSeaLevel;
            geoidAltitude = gga.GeoidAltitude;
            hdop = gga.HorizontalDilutionOfPrecision;
            if (numberOfLockedSatellites != gga.NumberOfSatellites)
            {
                numberOfLockedSatellites = gga.NumberOfSatellites;
                OnNumberOfLockedSatellitesChanged();
            }
        }

        private void ApplyGsa(GpsFixType fixType, float dop)
        {
            if (fix != fixType)
            {
                fix = fixType;
                OnFixChanged();
            }
            // float.Equals treats NaN as equal to NaN, so a run of empty PDOP fields raises the
            // event once; with != every NaN would count as a change.
            if (!dilutionOfPrecision.Equals(dop))
            {
                dilutionOfPrecision = dop;
                OnDilutionOfPrecisionChanged();
            }
        }
        #endregion

        #region IGpsReceiver Members
        public bool HasValidPosition
        {
            // A position can exist without a valid fix when its RMC sentence reported the fix as
            // invalid.
            get { return position != null && position.FixIsValid; }
        }

        public bool HasValidHeading
        {
            // A NaN heading counts as no heading, even with a valid position.
            get { return HasValidPosition && !double.IsNaN(position.Heading); }
        }

        public GPSPosition Position
        {
            get { return position; }
        }

        public GpsFixType Fix
        {
            get { return fix; }
        }

        public float DilutionOfPrecision
        {
            get { return dilutionOfPrecision; }
        }

        public int NumberOfLockedSatellites
        {
            get { return numberOfLockedSatellites; }
        }

        public event EventHandler PositionChanged;
        protected virtual void OnPositionChanged()
        {
            if (PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);
        }

        public event EventHandler StatusChanged;
        protected virtual void OnStatusChanged()
        {
            if (StatusChanged != null)
                StatusChanged(this, EventArgs.Empty);
        }

        public event EventHandler HasValidPositionChanged;
        protected virtual void OnHasValidPositionChanged()
        {
            if (HasValidPositionChanged != null)
                HasValidPositionChanged(this, EventArgs.Empty);
        }

        public event EventHandler DilutionOfPrecisionChanged;
        protected virtual void OnDilutionOfPrecisionChanged()
        {
            if (DilutionOfPrecisionChanged != null)
                DilutionOfPrecisionChanged(this, EventArgs.Empty);
        }

        public event EventHandler FixChanged;
        protected virtual void OnFixChanged()
        {
            if (FixChanged != null)
                FixChanged(this, EventArgs.Empty);
        }

        public event EventHandler NumberOfLockedSatellitesChanged;
        protected virtual void OnNumberOfLockedSatellitesChanged()
        {
            if (NumberOfLockedSatellitesChanged != null)
                NumberOfLockedSatellitesChanged(this, EventArgs.Empty);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Stops reception and waits for the reading thread before the base class disposes.
            if (disposing)
                EndReception();
            base.Dispose(disposing);
        }
    }
}
