/*
 * Turns lap timer events into Lap objects, keeps them in memory, appends each one as XML to a log
 * file and raises lap, split and fastest-lap events. BeginLogging finds the ILapTimer service
 * through the component's Site and subscribes to it. RunStarted then raises LapStarted,
 * SplitTimeChanged raises SplitPassed for split gates only, and RunCompleted builds a Lap, stores
 * and appends it, raises LapCompleted and proposes it as fastest lap. LoadLapLog rebuilds the list
 * from the file, and ClearLaps empties both. LogFileInfo must be set before BeginLogging, since
 * the writer is opened from it only at that point or in ClearLaps.
 */
using System;
using System.ComponentModel;
using System.IO;

using Cydania.Geometry;
using Cydania.LapTimer;

namespace Cydania.iLap {
    public class LapLogger : System.ComponentModel.Component, ILapManager {
        #region Constructors
        public LapLogger() {
            InitializeComponent();
            // The handler delegates must exist before ConnectLapTimer runs, so that the same
            // instances can later be removed.
            CreateEventHandlers();
        }

        /// <summary>
        /// Adding to the container normally gives the component its Site, which BeginLogging needs
        /// to look up the lap timer.
        /// </summary>
        public LapLogger(IContainer container) {
            container.Add(this);

            InitializeComponent();
            CreateEventHandlers();
        }
        #endregion


        #region Component Designer generated code
         
        private IContainer components;
     
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion


        #region Properties
        /// <summary>
        /// Changing the file only raises LogFileInfoChanged; an already open writer keeps writing
        /// to the old file until OpenLogFile runs again.
        /// </summary>
        public FileInfo LogFileInfo {
            get { return logFileInfo; }
            set {
                if (value == logFileInfo) {
                    return;
                }

                logFileInfo = value;
                OnLogFileInfoChanged();
            }
        }

        public event EventHandler LogFileInfoChanged;

        protected virtual void OnLogFileInfoChanged() {
            if (LogFileInfoChanged != null) {
                LogFileInfoChanged(this, EventArgs.Empty);
            }
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// Returns without doing anything when unsited or in design mode. A second call with the
        /// same timer leaves the subscriptions as they are and only reopens the log file.
        /// </summary>
        public void BeginLogging() {
            if (this.Site == null || this.Site.DesignMode) {
                return;
            }

            // try to locate a laptimer service in our containment
            this.LapTimerService = this.Site.GetService(typeof (ILapTimer)) as ILapTimer;
            if (this.LapTimerService == null) {
                throw new InvalidOperationException("Can't find LapTimer service");
            }

            OpenLogFile();
        }

        private void OpenLogFile() {
            if (this.LogFileInfo != null) {
                // A writer still open from an earlier call is closed before the file is opened again.
                CloseLogFile();
                if (!this.LogFileInfo.Directory.Exists) {
                    this.LogFileInfo.Directory.Create();
                }
                // AppendText keeps laps already in the file, so new laps follow those that
                // LoadLapLog can read back.
                this.logFileWriter = this.LogFileInfo.AppendText();
            }
        }

        private void CloseLogFile() {
            if (this.logFileWriter != null) {
                this.logFileWriter.Flush();
                this.logFileWriter.Close();
                this.logFileWriter = null;
            }
        }

        /// <summary>
        /// Called only after CloseLogFile in ClearLaps, so the file is not held open while it is
        /// deleted.
        /// </summary>
        private void ClearLogFile() {
            if (this.LogFileInfo == null) {
                return;
            }

            this.LogFileInfo.Delete();
        }
        #endregion


        #region Service Reference Handling code
        private void CreateEventHandlers() {
            this.lapTimerRunCompletedHandler = new EventHandler(lapTimer_RunCompleted);
            this.lapTimerRunStartedHandler = new EventHandler(lapTimer_RunStarted);
            this.lapTimerSplitTimeChangedHandler = new EventHandler(lapTimer_SplitTimeChanged);
        }

        /// <summary>
        /// Swapping the timer unsubscribes from the old one before subscribing to the new one, so
        /// events never arrive from both.
        /// </summary>
        private ILapTimer LapTimerService {
            get { return lapTimer; }
            set {
                if (value == lapTimer) {
                    return;
                }

                if (lapTimer != null) {
                    DisconnectLapTimer();
                }

                lapTimer = value;

                if (lapTimer != null) {
                    ConnectLapTimer();
                }
            }
        }

        private void ConnectLapTimer() {
            lapTimer.RunCompleted += lapTimerRunCompletedHandler;
            lapTimer.RunStarted += lapTimerRunStartedHandler;
            lapTimer.SplitTimeChanged += lapTimerSplitTimeChangedHandler;
        }

        private void DisconnectLapTimer() {
            lapTimer.RunCompleted -= lapTimerRunCompletedHandler;
            lapTimer.RunStarted -= lapTimerRunStartedHandler;
            lapTimer.SplitTimeChanged -= lapTimerSplitTimeChangedHandler;
        }

        private void lapTimer_RunCompleted(object sender, System.EventArgs evt) {
            ILapTimer t = sender as ILapTimer;

            if (t == null || t.LastCompletedRun == null) {
                return;
            }

            Lap l = LapFromCircuitRun(t.LastCompletedRun);
            // Numbered before LogLap adds it, so the first lap gets 1 and lap n is stored at index
            // n - 1.
            l.Number = this.laps.Count + 1;

            // log the lap, if it fails just keep going
            try {
                // A failure here still lets LapCompleted and the fastest-lap check run for this
                // lap.
                this.LogLap(l);
            }
            catch {}

            this.OnLapCompleted(l);

            // Runs after LapCompleted, so subscribers see the lap before any FastestLapChanged it
            // causes.
            this.ProposeFastestLap(l);
        }

        private void lapTimer_RunStarted(object sender, System.EventArgs evt) {
            ILapTimer t = sender as ILapTimer;

            if (t == null || t.CurrentRun == null) {
                return;
            }

            Lap l = new Lap();
            // Computed the same way as in RunCompleted, so a started lap carries the number it
            // gets on completion if no other lap is logged in between.
            l.Number = this.laps.Count + 1;
            l.Start = SplitTimeToSplit(t.SplitTime);

            OnLapStarted(l);
        }

        private void lapTimer_SplitTimeChanged(object sender, System.EventArgs evt) {
            ILapTimer t = sender as ILapTimer;

            if (t == null || t.SplitTime == null) {
                return;
            }

            // Passes through gates of any other type do not raise SplitPassed here.
            if (t.SplitTime.Gate.GateType != GateType.Split) {
                return;
            }

            OnSplitPassed(SplitTimeToSplit(t.SplitTime));
        }

        private void LogLap(Lap lap) {
            this.laps.Add(lap);

            AddLapToPersistentStorage(lap);

            // Raised outside any catch here, but when reached from lapTimer_RunCompleted a
            // subscriber exception is swallowed by the try around LogLap.
            OnNumberOfLapsChanged();
        }

        /// <summary>
        /// Example: start at 10:00:00, splits at 10:00:30 and 10:01:10, finish at 10:01:40 give
        /// split elapsed times of 30 s and 70 s, section times of 30 s and 40 s, and a finish
        /// section time of 30 s.
        /// </summary>
        private static Lap LapFromCircuitRun(CircuitRun circuitRun) {
            Lap l = new Lap();

            // start
            l.Start = new Split();
            l.Start.Passed = circuitRun.Start.Passed;
            l.Start.Speed = circuitRun.Start.Speed;
            l.Start.Name = "Start";

            // finish
            l.Finish = new Split();
            l.Finish.Passed = circuitRun.Finish.Passed;
            l.Finish.Speed = circuitRun.Finish.Speed;
            l.Finish.Name = "Finish";
            // Read only after both Start and Finish are filled in.
            l.Finish.ElapsedTime = l.LapTime;

            DateTime lastTime = l.Start.Passed;

            // splits
            foreach (SplitTime st in circuitRun.Splits) {
                if (st.Gate.GateType == GateType.Split) {
                    Split s = SplitTimeToSplit(st);
                    // Overwrites the Accumulated and Split values copied by SplitTimeToSplit,
                    // measuring from this lap's start and from the previous split gate instead.
                    s.ElapsedTime = s.Passed - l.Start.Passed;
                    s.SectionTime = s.Passed - lastTime;
                    lastTime = s.Passed;
                    l.Splits.Add(s);
                }
            }

            l.Finish.SectionTime = l.Finish.Passed - lastTime;

            return l;
        }

        private static Split SplitTimeToSplit(SplitTime st) {
            Split s = new Split();

            s.ElapsedTime = st.Accumulated;
            s.SectionTime = st.Split;
            s.Name = st.Gate.Name;
            s.Speed = st.Speed;
            s.Passed = st.Passed;

            return s;
        }

        /// <summary>
        /// No writer means logging has not begun or the file was not set; the lap then stays in
        /// memory only.
        /// </summary>
        private void AddLapToPersistentStorage(Lap lap) {
            if (this.logFileWriter == null) {
                return;
            }

            try {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                // CloseOutput is false, so closing the XmlWriter leaves logFileWriter open for
                // later laps.
                settings.CloseOutput = false;
                // Without a declaration the file is just a run of Lap fragments, which LoadLapLog
                // splits line by line; indenting puts the closing tag on its own line for that
                // reader.
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(this.logFileWriter, settings);

                Lap.Serializer.Serialize(writer, lap);
                writer.Flush();
                writer.Close();
                this.logFileWriter.WriteLine();
                this.logFileWriter.Flush();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Replaces the in-memory list rather than merging with it. If deserializing throws, the
        /// list stays as it was, but FastestLap may already hold a lap read before the failure.
        /// </summary>
        public void LoadLapLog() {
            if (this.LogFileInfo == null || !this.LogFileInfo.Exists) {
                return;
            }

            LapList loadedLaps = new LapList();
            int lapNr = 1;
            // The fastest lap is proposed afresh from the laps read.
            this.FastestLap = null;

            using (StreamReader reader = this.LogFileInfo.OpenText()) {
                try {
                    while (!reader.EndOfStream) {
                        MemoryStream memStream = new MemoryStream();
                        StreamWriter writer = new StreamWriter(memStream);

                        // read one lap
                        string line;
                        // Collects lines until an empty line, end of file or a line starting with
                        // the closing Lap tag; ReadLine returns null at end of file, which
                        // IsNullOrEmpty also stops on.
                        do {
                            line = reader.ReadLine();
                            if (!String.IsNullOrEmpty(line)) {
                                writer.WriteLine(line);
                            }
                        }  while (!String.IsNullOrEmpty(line) && !line.StartsWith("</Lap>"));
                        writer.Flush();
                        memStream.Seek(0, SeekOrigin.Begin);

                        Lap lap = Lap.Deserialize(new StreamReader(memStream));
                        lap.Number = lapNr;
                        ++lapNr;

                        loadedLaps.Add(lap);
                        ProposeFastestLap(lap);
                        writer.Close();
                    }

                    // NumberOfLapsChanged is raised here, but LapsCleared is not.
                    this.laps = loadedLaps;
                    OnNumberOfLapsChanged();
                }
                finally {
                    reader.Close();
                }
            }
        }

        
        /// <summary>
        /// Returns true only when the lap replaced the fastest one. The comparison is strict, so a
        /// tie keeps the earlier lap.
        /// </summary>
        private bool ProposeFastestLap(Lap lap) {
            // we only accept laps that have lap times (outlap travels will skip this)
            if (lap.LapTime == TimeSpan.Zero) {
                return false;
            }

            // check if this is a new best lap
            if (this.FastestLap == null || lap.LapTime < this.fastestLap.LapTime) {
                this.FastestLap = lap;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The timer is unsubscribed and the log file closed only on an explicit Dispose, not from
        /// a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            if (disposing) {
                OnDisposing();
            }
            base.Dispose(disposing);
        }

        private void OnDisposing() {
            // disconnect the lap timer
            if (this.lapTimer != null) {
                DisconnectLapTimer();
                this.lapTimer = null;
            }

            CloseLogFile();
        }
        #endregion


        #region ILapManager Members

        public event LapCompletedEventHandler LapCompleted;

        /// <summary>
        /// Subscriber exceptions are swallowed; a throwing subscriber still stops the handlers
        /// after it in the same invocation list.
        /// </summary>
        protected virtual void OnLapCompleted(Lap lap) {
            if (this.LapCompleted != null) {
                try {
                    this.LapCompleted(this, lap);
                }
                catch {
                }
            }
        }

        public event LapStartedEventHandler LapStarted;

        protected virtual void OnLapStarted(Lap lap) {
            if (this.LapStarted != null) {
                try {
                    this.LapStarted(this, lap);
                }
                catch {
                }
            }
        }

        public event LapManagerEventHandler LapsCleared;

        protected virtual void OnLapsCleared() {
            if (this.LapsCleared != null) {
                try {
                    this.LapsCleared(this);
                }
                catch {
                }
            }
        }

        public event SplitPassedEventHandler SplitPassed;

        protected virtual void OnSplitPassed(Split split) {
            if (this.SplitPassed != null) {
                try {
                    this.SplitPassed(this, split);
                }
                catch {
                }
            }
        }

        public int NumberOfLaps {
            get { return this.laps.Count; }
        }

        public event LapManagerEventHandler NumberOfLapsChanged;

        /// <summary>
        /// Unlike the lap events, exceptions from subscribers pass to the caller.
        /// </summary>
        protected virtual void OnNumberOfLapsChanged() {
            if (this.NumberOfLapsChanged != null) {
                this.NumberOfLapsChanged(this);
            }
        }

        public Lap FastestLap {
            get { return this.fastestLap; }
            private set {
                if (value == this.fastestLap) {
                    return;
                }

                this.fastestLap = value;
                OnFastestLapChanged();
            }
        }

        public event LapManagerEventHandler FastestLapChanged;

        protected virtual void OnFastestLapChanged() {
            if (this.FastestLapChanged != null) {
                this.FastestLapChanged(this);
            }
        }

        /// <summary>
        /// The writer is closed before the file is deleted, then reopened, which creates a new
        /// empty file if LogFileInfo is set. FastestLap is reset last, so FastestLapChanged comes
        /// after LapsCleared and NumberOfLapsChanged.
        /// </summary>
        public void ClearLaps() {
            this.laps.Clear();
            CloseLogFile();
            ClearLogFile();
            OpenLogFile();
            OnLapsCleared();
            OnNumberOfLapsChanged();
            this.FastestLap = null;
        }

        /// <summary>
        /// Zero based, while lap numbers start at 1, so this[0] is lap 1.
        /// </summary>
        public Lap this[int index] {
            get { return this.laps[index]; }
        }

        #endregion


        #region Private variables
        /// <summary>
        /// Starts empty and is replaced as a whole by LoadLapLog.
        /// </summary>
        private LapList laps = new LapList();
        private ILapTimer lapTimer;
        private EventHandler lapTimerRunCompletedHandler;
        private EventHandler lapTimerRunStartedHandler;
        private EventHandler lapTimerSplitTimeChangedHandler;
        private TextWriter logFileWriter;
        /// <summary>
        /// Assigning this field directly skips LogFileInfoChanged.
        /// </summary>
        protected FileInfo logFileInfo;
        private Lap fastestLap;
        #endregion
    }
}
