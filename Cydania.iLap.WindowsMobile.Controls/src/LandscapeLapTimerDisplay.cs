/*
 * Drives a 320×180 landscape dashboard that shows the current lap or elapsed time in large digits,
 * with the wall clock, a lap counter, a gate name, a rounded speed and a signed time gap. Callers
 * push values through the public properties, and each setter formats its value straight into a
 * ShadowedLabel. A 500 ms timer refreshes the clock, blinks the timing indicator while
 * TimerRunning is true, and replaces the big time with a running elapsed time once any hold from a
 * set time has passed. Setting LapTime or ElapsedTime starts that hold and, if FlashOnTimeUpdate
 * is set, a 400 ms color blink counted down in blinksLeft.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;
using Cydania.Gps;
using System.Threading;
using Cydania.iLap.WindowsMobile.Controls;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public class LandscapeLapTimerDisplay : UserControl
    {
        /// <summary>
        /// Lock shared by the 500 ms tick handler and the TimerRunning setter, so the running flag
        /// and the indicator color change together.
        /// </summary>
        private object TimingIndicatorRunningSynchronizer = new object();
        /// <summary>
        /// Lock taken by ResetDisplay, LapTime and ElapsedTime around the lap-time labels and the
        /// elapsedTimeStart, lastTimeSet and displayLocked fields.
        /// </summary>
        private object TimeDisplaySynchronizer = new object();

        /// <summary>
        /// Passed to FormatLapTime to print a zero span as digits instead of dashes; only
        /// TimeDifference uses it.
        /// </summary>
        private const bool cAllowZeroTime = true;
        private const bool cDoNotAllowZeroTime = false;
        private static Color IndicatorActiveColor = Color.FromArgb(250, 206, 1);
        private static Color IndicatorInactiveColor = Color.FromArgb(120, 120, 120);
        /// <summary>
        /// Blinks per time update; FlashDisplay(int) doubles this into color steps.
        /// </summary>
        private int nrOfBlinks = 3;
        /// <summary>
        /// Color steps still to run. An odd count paints the active color and an even count the
        /// inactive one, and the blink stops when it reaches zero.
        /// </summary>
        private int blinksLeft = 0;
        /// <summary>
        /// Origin of the running elapsed time, reset by LapTime and by starting the timer but not
        /// by ElapsedTime.
        /// </summary>
        DateTime elapsedTimeStart = DateTime.Now;
        /// <summary>
        /// Moment of the last LapTime or ElapsedTime set, measured against TimeDisplayLockSpan to
        /// end the hold.
        /// </summary>
        DateTime lastTimeSet = DateTime.Now;

        /// <summary>
        /// Set by LapTime and ElapsedTime and cleared only when the timer starts, so once set every
        /// later tick checks the hold span.
        /// </summary>
        bool displayLocked = false;

        /// <summary>
        /// Backing field for TimingIndicatorActive; true while lblTimingInProgress shows the active
        /// color.
        /// </summary>
        bool timingIndicatorActive = false;

        #region Protected Members

        protected double speed;
        protected TimeSpan lapTime = TimeSpan.Zero;
        protected int nrOfLaps;
        protected int currentLapNumber;
        protected bool timerRunning;
        protected bool flashOnTimeUpdate = true;
        /// <summary>
        /// TimeSpan.MaxValue means no gap. It starts equal to that value, so setting MaxValue first
        /// changes nothing on screen.
        /// </summary>
        protected TimeSpan timeDifference = TimeSpan.MaxValue;
        protected TimeSpan timeDisplayLockSpan = new TimeSpan(0,0,5);
        /// <summary>
        /// When false, the tick never touches the big time label, and only set times appear there.
        /// </summary>
        protected bool displayRunningElapsedTime = true;

        #endregion

        public LandscapeLapTimerDisplay()
        {
            InitializeComponent();
            // Replaces the designer's placeholder texts. The clock is filled in at once rather
            // than after the first 500 ms tick.
            ResetDisplay();
            UpdateCurrentTime();
            // Starts the 500 ms tick. The blink timer is not enabled here and stays off until a
            // time is set with flashing on.
            timerCurrentTimeUpdate.Enabled = true;
        }

        /// <summary>
        /// Runs on the UI thread every 500 ms: clock first, then running time, then the indicator
        /// toggle.
        /// </summary>
        private void timerCurrentTimeUpdate_Tick(object sender, EventArgs e)
        {
            UpdateCurrentTime();
            UpdateRunningElapsedTime();
            lock (TimingIndicatorRunningSynchronizer)
            {
                // Toggling on each 500 ms tick gives a one-second blink cycle only while the timer
                // runs.
                if (this.TimerRunning)
                {
                    this.TimingIndicatorActive = !TimingIndicatorActive;
                }
            }
        }

        /// <summary>
        /// Shows whole seconds since elapsedTimeStart and marks the label "ET". Example: started
        /// 83.7 s ago gives 1:23.700, the 700 ms are dropped, and the label reads "01:23.00".
        /// </summary>
        private void UpdateRunningElapsedTime()
        {
            // Read once so the hold check and the elapsed value use the same instant.
            DateTime now = DateTime.Now;

            if (!DisplayRunningElapsedTime)
                return;

            if (!TimerRunning)
                return;

            if (displayLocked)
            {
                // After a lap or elapsed time is set, the running time is held off for
                // TimeDisplayLockSpan (5 s by default) so the set value stays readable.
                if (now - lastTimeSet < TimeDisplayLockSpan)
                    return;
            }

            // FormatLapTime drops hours, so 1:02:03 shows "02:03.00". In the first second after a
            // start, the truncated value is zero and shows as dashes.
            TimeSpan elapsedTime = now - this.elapsedTimeStart;
            // Whole seconds only, so the running display always ends in ".00" and doesn't flicker
            // between 500 ms ticks.
            elapsedTime = elapsedTime.Subtract(new TimeSpan(0, 0, 0, 0, elapsedTime.Milliseconds));
            this.lblCurrentLapTime.LabelText = FormatLapTime(elapsedTime);
            
            lblSplitType.LabelText = "ET";
        }

        /// <summary>
        /// Each 400 ms tick runs one color step; FlashDisplay disables the timer after the last
        /// one.
        /// </summary>
        private void timerBlinkIndicator_Tick(object sender, EventArgs e)
        {
            FlashDisplay();
        }

        /// <summary>
        /// 24-hour clock, refreshed on every tick.
        /// </summary>
        private void UpdateCurrentTime()
        {
            this.lblCurrentTime.LabelText = DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Shows the stored lapTime, with zero shown as dashes.
        /// </summary>
        private void UpdateLapTime()
        {
            this.lblCurrentLapTime.LabelText = FormatLapTime(this.LapTime);
        }
        /// <summary>
        /// Formats as mm:ss.hh from the Minutes, Seconds and Milliseconds components. A zero span
        /// shows dashes unless allowZeroTime is set, so an unset lap time and a real zero gap stay
        /// distinguishable.
        /// </summary>
        private string FormatLapTime(TimeSpan t, bool allowZeroTime)
        {
            if ((t == TimeSpan.Zero) && (!allowZeroTime))
            {
                return "--:--.--";
            }
            else
            {
                // Components of a negative span are negative, so magnitudes are taken here and the
                // sign is shown by lblSign. Example: -1.25 s gives "00:01.25".
                int seconds = Math.Abs(t.Seconds);
                int minutes = Math.Abs(t.Minutes);
                // Math.Round rounds half to even, so 5 ms gives 0 and 15 ms gives 2.
                int hundredths = Math.Abs((int)Math.Round(t.Milliseconds / 10.0d));

                // Rounding can reach 100 hundredths. Example: 1:59.996 gives 996 ms, which rounds
                // to 100, so this shows 2:00.00 rather than 1:59.100.
                if (hundredths >= 100)
                {
                    hundredths -= 100;
                    seconds += 1;

                    if (seconds == 60)
                    {
                        seconds = 0;
                        minutes++;
                    }
                }

                return minutes.ToString("d2") + ":" + seconds.ToString("d2") + "." + hundredths.ToString("d2");
            }
        }
        /// <summary>
        /// Default overload, used for the big time; a zero span prints "--:--.--".
        /// </summary>
        private string FormatLapTime(TimeSpan t)
        {
            return FormatLapTime(t, cDoNotAllowZeroTime);
        }

        /// <summary>
        /// Called by both the NumberOfLaps and CurrentLapNumber setters, so either can be set
        /// first. Example: lap 3 of 10 gives "3/10".
        /// </summary>
        private void UpdateLapCount()
        {
            lblNrOfLaps.LabelText = CurrentLapNumber.ToString() + "/" + NumberOfLaps.ToString();
        }

        /// <summary>
        /// Restores placeholders only. It leaves the clock, sign, speed unit, colors, timers and
        /// stored values such as lapTime and TimeDifference unchanged.
        /// </summary>
        public void ResetDisplay()
        {
            lock (TimeDisplaySynchronizer)
            {
                this.lblCurrentLapTime.LabelText = "--:--.--";
                this.lblFastestLapTime.LabelText = "--:--.--";
                this.lblFastestLapMeanSpeed.LabelText = "--- ";
                this.lblGateName.LabelText = "-";
                this.lblNrOfLaps.LabelText = "-";
                this.lblSplitType.LabelText = "";
            }
        }

        /// <summary>
        /// Runs one blink step: it colors the big time label from the parity of blinksLeft, then
        /// counts down.
        /// </summary>
        private void FlashDisplay()
        {
            // Stopped before recoloring so no tick fires mid-step. It is restarted only while
            // steps remain.
            this.timerBlinkIndicator.Enabled = false;

            if (blinksLeft % 2 != 0)
            {
                this.lblCurrentLapTime.ForeColor = IndicatorActiveColor;
            }
            else
            {
                this.lblCurrentLapTime.ForeColor = IndicatorInactiveColor;
            }

            // Forces an immediate repaint so each step shows even while other work is pending.
            this.lblCurrentLapTime.Refresh();
            this.blinksLeft -= 1;

            // At zero the timer stays disabled, so the blink ends on whatever color the last step
            // set.
            if (this.blinksLeft <= 0)
                return;

            this.timerBlinkIndicator.Enabled = true;
        }

        /// <summary>
        /// Overwrites blinksLeft, so a new time set during a blink restarts the count instead of
        /// adding to it.
        /// </summary>
        private void FlashDisplay(int times)
        {
            // Two steps per blink. With 3 blinks the steps count 6 down to 1, 400 ms apart. The
            // first step is inactive and the last is active, so the label ends in the active
            // color.
            this.blinksLeft = times * 2;
            FlashDisplay();
        }

        /// <summary>
        /// Changes only the color of lblTimingInProgress; the tick and TimerRunning drive it.
        /// </summary>
        private bool TimingIndicatorActive
        {
            get
            {
                return timingIndicatorActive;
            }
            set
            {
                // Skips repainting when the state is unchanged.
                if (value == timingIndicatorActive)
                    return;

                this.timingIndicatorActive = value;

                if (timingIndicatorActive)
                {
                    lblTimingInProgress.ForeColor = IndicatorActiveColor;
                }
                else
                {
                    lblTimingInProgress.ForeColor = IndicatorInactiveColor;
                }
            }
        }

        #region Public properties

        /// <summary>
        /// Shares lapTime with ElapsedTime, so either getter returns whichever value was set last.
        /// </summary>
        public TimeSpan LapTime
        {
            get
            {
                return lapTime;
            }
            set
            {
                this.lapTime = value;
                lock (TimeDisplaySynchronizer)
                {
                    // Restarts the running elapsed time from this moment, so it counts the new
                    // lap. ElapsedTime does not do this.
                    elapsedTimeStart = DateTime.Now;
                    lastTimeSet = elapsedTimeStart;
                    displayLocked = true;
                    lblSplitType.LabelText = "LT";
                    this.UpdateLapTime();
                    if (FlashOnTimeUpdate)
                    {
                        FlashDisplay(this.nrOfBlinks);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike LapTime, this keeps elapsedTimeStart, so after the hold the running time
        /// continues from the earlier start.
        /// </summary>
        public TimeSpan ElapsedTime
        {
            get
            {
                return lapTime;
            }
            set
            {
                this.lapTime = value;

                lock (TimeDisplaySynchronizer)
                {
                    this.displayLocked = true;
                    this.lastTimeSet = DateTime.Now;
                    lblSplitType.LabelText = "ET";
                    this.UpdateLapTime();
                    if (FlashOnTimeUpdate)
                    {
                        FlashDisplay(this.nrOfBlinks);
                    }
                }
            }
        }

        /// <summary>
        /// Stored only as label text; ResetDisplay sets it to "-".
        /// </summary>
        public string GateName
        {
            get
            {
                return lblGateName.LabelText;
            }
            set
            {
                lblGateName.LabelText = value;
            }
        }

        /// <summary>
        /// Math.Round rounds half to even, so 87.5 shows "88 " and 88.5 also shows "88 ".
        /// </summary>
        public double Speed
        {
            get
            {
                return speed;
            }
            set
            {
                this.speed = value;
                // Speed is shown rounded to a whole number, with the same trailing space as the
                // placeholder set in ResetDisplay.
                lblFastestLapMeanSpeed.LabelText = ((int)Math.Round(this.speed)).ToString() + " ";
            }
        }

        public int NumberOfLaps
        {
            get
            {
                return nrOfLaps;
            }
            set
            {
                this.nrOfLaps = value;
                this.UpdateLapCount();
            }
        }


        public int CurrentLapNumber
        {
            get
            {
                return currentLapNumber;
            }
            set
            {
                this.currentLapNumber = value;
                this.UpdateLapCount();
            }
        }

        /// <summary>
        /// Ignores a repeat of the current value. When stopped, the indicator goes gray and
        /// UpdateRunningElapsedTime returns early, so the last time shown stays on screen.
        /// </summary>
        public bool TimerRunning
        {
            get
            {
                return timerRunning;
            }
            set
            {
                if (value == timerRunning)
                    return;

                lock (TimingIndicatorRunningSynchronizer)
                {
                    this.timerRunning = value;

                    if (!timerRunning)
                    {
                        lblTimingInProgress.ForeColor = IndicatorInactiveColor;
                    }
                    else
                    {
                        // Starting the timer counts from now and clears any hold left by an
                        // earlier set time.
                        elapsedTimeStart = DateTime.Now;
                        lastTimeSet = elapsedTimeStart;
                        displayLocked = false;
                    }
                }
                
            }
        }

        /// <summary>
        /// When false, times set through LapTime and ElapsedTime appear at once in the current
        /// color with no blink.
        /// </summary>
        public bool FlashOnTimeUpdate
        {
            get
            {
                return flashOnTimeUpdate;
            }
            set
            {
                flashOnTimeUpdate = value;
            }
        }

        /// <summary>
        /// Redraws only when the value changes. Example: -83.4 s shows "-" and "01:23.40". Because
        /// zero is handled first, TotalHours &gt;= 0 here means a positive gap.
        /// </summary>
        public TimeSpan TimeDifference
        {
            get
            {
                return timeDifference;
            }
            set
            {
                if (value != this.timeDifference)
                {
                    this.timeDifference = value;

                    // TimeSpan.MaxValue marks that there is no gap to show. In that case lblSign
                    // is left as it was.
                    if (this.timeDifference != TimeSpan.MaxValue)
                    {
                        this.lblFastestLapTime.LabelText =
                            this.FormatLapTime(this.timeDifference, cAllowZeroTime);

                        // A gap of exactly zero shows "±" and "00:00.00" because zero is allowed
                        // here.
                        if (this.timeDifference != TimeSpan.Zero)
                        {
                            if (this.timeDifference.TotalHours >= 0.0)
                            {
                                lblSign.LabelText = "+";
                            }
                            else
                            {
                                lblSign.LabelText = "-";
                            }
                        }
                        else
                        {
                            lblSign.LabelText = "±";
                        }
                    }
                    else
                    {
                        this.lblFastestLapTime.LabelText = "--:--.--";
                    }
                }
            }
        }

        public string SpeedUnit
        {
            get
            {
                return lblSpeedUnit.LabelText;
            }
            set
            {
                this.lblSpeedUnit.LabelText = value;
            }
        }

        /// <summary>
        /// Checked on every tick while displayLocked is set. A zero or negative span ends the hold
        /// at the next tick.
        /// </summary>
        public TimeSpan TimeDisplayLockSpan
        {
            get
            {
                return timeDisplayLockSpan;
            }
            set
            {
                timeDisplayLockSpan = value;
            }
        }

        public bool DisplayRunningElapsedTime
        {
            get
            {
                return displayRunningElapsedTime;
            }
            set
            {
                displayRunningElapsedTime = value;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns both timers, which are created with this container, so disposing it stops and
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ShadowedLabel lblTimingInProgress;
        private ShadowedLabel lblSplitType;
        private ShadowedLabel lblCurrentLapTime;
        private ShadowedLabel lblCurrentTime;
        private ShadowedLabel lblGateName;
        private ShadowedLabel lblFastestLapMeanSpeed;
        private ShadowedLabel lblFastestLapTime;
        private ShadowedLabel lblNrOfLaps;
        private System.Windows.Forms.Timer timerCurrentTimeUpdate;
        private System.Windows.Forms.Timer timerBlinkIndicator;
        private DisplayPanel displayPanel1;
        private ShadowedLabel lblSign;
        private ShadowedLabel lblSpeedUnit;
        private System.Windows.Forms.Panel panelSpeed;

        /// <summary>
        /// Disposes the component container along with the timers, then lets the base class release
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Its placeholder texts are replaced by ResetDisplay in the
        /// constructor. The timers are created disabled, with intervals of 500 ms for the clock and
        /// 400 ms for the blink steps.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerCurrentTimeUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerBlinkIndicator = new System.Windows.Forms.Timer(this.components);
            this.lblTimingInProgress = new ShadowedLabel();
            this.lblSplitType = new ShadowedLabel();
            this.lblCurrentLapTime = new ShadowedLabel();
            this.lblCurrentTime = new ShadowedLabel();
            this.lblNrOfLaps = new ShadowedLabel();
            this.lblGateName = new ShadowedLabel();
            this.lblFastestLapMeanSpeed = new ShadowedLabel();
            this.lblFastestLapTime = new ShadowedLabel();
            this.lblSign = new ShadowedLabel();
            this.lblSpeedUnit = new ShadowedLabel();
            this.panelSpeed = new System.Windows.Forms.Panel();
            this.displayPanel1 = new DisplayPanel();
            this.panelSpeed.SuspendLayout();
            this.SuspendLayout();

            this.timerCurrentTimeUpdate.Interval = 500;
            this.timerCurrentTimeUpdate.Tick += new System.EventHandler(this.timerCurrentTimeUpdate_Tick);

            this.timerBlinkIndicator.Interval = 400;
            this.timerBlinkIndicator.Tick += new System.EventHandler(this.timerBlinkIndicator_Tick);

            this.lblTimingInProgress.AutoSize = false;
            this.lblTimingInProgress.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblTimingInProgress.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblTimingInProgress.ForeColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblTimingInProgress.LabelText = "TIM";
            this.lblTimingInProgress.Location = new System.Drawing.Point(15, 48);
            this.lblTimingInProgress.Name = "lblTimingInProgress";
            this.lblTimingInProgress.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblTimingInProgress.ShadowDistance = 2F;
            this.lblTimingInProgress.Size = new System.Drawing.Size(37, 22);
            this.lblTimingInProgress.TabIndex = 21;
            this.lblTimingInProgress.TextAlign = ControlContentAlignment.BottomCenter;

            this.lblSplitType.AutoSize = false;
            this.lblSplitType.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblSplitType.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSplitType.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblSplitType.LabelText = "LT";
            this.lblSplitType.Location = new System.Drawing.Point(267, 48);
            this.lblSplitType.Name = "lblSplitType";
            this.lblSplitType.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblSplitType.ShadowDistance = 2F;
            this.lblSplitType.Size = new System.Drawing.Size(37, 22);
            this.lblSplitType.TabIndex = 20;
            this.lblSplitType.TextAlign = ControlContentAlignment.BottomRight;

            this.lblCurrentLapTime.AutoSize = false;
            this.lblCurrentLapTime.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblCurrentLapTime.Font = new System.Drawing.Font("Tahoma", 54F, System.Drawing.FontStyle.Regular);
            this.lblCurrentLapTime.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblCurrentLapTime.LabelText = "00:00.00";
            this.lblCurrentLapTime.Location = new System.Drawing.Point(16, 74);
            this.lblCurrentLapTime.Name = "lblCurrentLapTime";
            this.lblCurrentLapTime.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblCurrentLapTime.ShadowDistance = 2F;
            this.lblCurrentLapTime.Size = new System.Drawing.Size(293, 62);
            this.lblCurrentLapTime.TabIndex = 12;
            this.lblCurrentLapTime.TabStop = false;
            this.lblCurrentLapTime.TextAlign = ControlContentAlignment.MiddleLeft;

            this.lblCurrentTime.AutoSize = false;
            this.lblCurrentTime.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblCurrentTime.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.lblCurrentTime.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblCurrentTime.LabelText = "--:--:--";
            this.lblCurrentTime.Location = new System.Drawing.Point(5, 143);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblCurrentTime.ShadowDistance = 2F;
            this.lblCurrentTime.Size = new System.Drawing.Size(163, 32);
            this.lblCurrentTime.TabIndex = 14;
            this.lblCurrentTime.TabStop = false;
            this.lblCurrentTime.TextAlign = ControlContentAlignment.BottomCenter;

            this.lblNrOfLaps.AutoSize = false;
            this.lblNrOfLaps.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblNrOfLaps.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.lblNrOfLaps.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblNrOfLaps.LabelText = "0";
            this.lblNrOfLaps.Location = new System.Drawing.Point(153, 142);
            this.lblNrOfLaps.Name = "lblNrOfLaps";
            this.lblNrOfLaps.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblNrOfLaps.ShadowDistance = 2F;
            this.lblNrOfLaps.Size = new System.Drawing.Size(163, 36);
            this.lblNrOfLaps.TabIndex = 16;
            this.lblNrOfLaps.TabStop = false;
            this.lblNrOfLaps.TextAlign = ControlContentAlignment.BottomRight;

            this.lblGateName.AutoSize = false;
            this.lblGateName.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblGateName.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.lblGateName.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblGateName.LabelText = "Finish";
            this.lblGateName.Location = new System.Drawing.Point(116, 4);
            this.lblGateName.Name = "lblGateName";
            this.lblGateName.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblGateName.ShadowDistance = 2F;
            this.lblGateName.Size = new System.Drawing.Size(94, 40);
            this.lblGateName.TabIndex = 19;
            this.lblGateName.TabStop = false;
            this.lblGateName.TextAlign = ControlContentAlignment.BottomLeft;

            this.lblFastestLapMeanSpeed.AutoSize = false;
            this.lblFastestLapMeanSpeed.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblFastestLapMeanSpeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFastestLapMeanSpeed.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.lblFastestLapMeanSpeed.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblFastestLapMeanSpeed.LabelText = "000";
            this.lblFastestLapMeanSpeed.Location = new System.Drawing.Point(0, 0);
            this.lblFastestLapMeanSpeed.Name = "lblFastestLapMeanSpeed";
            this.lblFastestLapMeanSpeed.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblFastestLapMeanSpeed.ShadowDistance = 2F;
            this.lblFastestLapMeanSpeed.Size = new System.Drawing.Size(52, 34);
            this.lblFastestLapMeanSpeed.TabIndex = 13;
            this.lblFastestLapMeanSpeed.TabStop = false;
            this.lblFastestLapMeanSpeed.TextAlign = ControlContentAlignment.TopRight;

            this.lblFastestLapTime.AutoSize = false;
            this.lblFastestLapTime.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblFastestLapTime.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblFastestLapTime.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblFastestLapTime.LabelText = "00:00.00";
            this.lblFastestLapTime.Location = new System.Drawing.Point(20, 12);
            this.lblFastestLapTime.Name = "lblFastestLapTime";
            this.lblFastestLapTime.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblFastestLapTime.ShadowDistance = 2F;
            this.lblFastestLapTime.Size = new System.Drawing.Size(89, 23);
            this.lblFastestLapTime.TabIndex = 15;
            this.lblFastestLapTime.TabStop = false;
            this.lblFastestLapTime.TextAlign = ControlContentAlignment.BottomCenter;

            this.lblSign.AutoSize = false;
            this.lblSign.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblSign.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblSign.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblSign.LabelText = "+";
            this.lblSign.Location = new System.Drawing.Point(6, 12);
            this.lblSign.Name = "lblSign";
            this.lblSign.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblSign.ShadowDistance = 2F;
            this.lblSign.Size = new System.Drawing.Size(12, 23);
            this.lblSign.TabIndex = 22;
            this.lblSign.TabStop = false;
            this.lblSign.TextAlign = ControlContentAlignment.BottomLeft;

            this.lblSpeedUnit.AutoSize = true;
            this.lblSpeedUnit.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblSpeedUnit.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSpeedUnit.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblSpeedUnit.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblSpeedUnit.LabelText = "km/h";
            this.lblSpeedUnit.Location = new System.Drawing.Point(52, 0);
            this.lblSpeedUnit.Name = "lblSpeedUnit";
            this.lblSpeedUnit.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblSpeedUnit.ShadowDistance = 2F;
            this.lblSpeedUnit.Size = new System.Drawing.Size(58, 29);
            this.lblSpeedUnit.TabIndex = 17;
            this.lblSpeedUnit.TextAlign = ControlContentAlignment.TopRight;

            this.panelSpeed.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.panelSpeed.Controls.Add(this.lblFastestLapMeanSpeed);
            this.panelSpeed.Controls.Add(this.lblSpeedUnit);
            this.panelSpeed.Location = new System.Drawing.Point(206, 6);
            this.panelSpeed.Name = "panelSpeed";
            this.panelSpeed.Size = new System.Drawing.Size(110, 34);

            this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.displayPanel1.Location = new System.Drawing.Point(7, 41);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new System.Drawing.Size(309, 104);
            this.displayPanel1.TabIndex = 18;
            this.displayPanel1.TabStop = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.Controls.Add(this.panelSpeed);
            this.Controls.Add(this.lblSign);
            this.Controls.Add(this.lblTimingInProgress);
            this.Controls.Add(this.lblSplitType);
            this.Controls.Add(this.lblCurrentLapTime);
            this.Controls.Add(this.displayPanel1);
            this.Controls.Add(this.lblFastestLapTime);
            this.Controls.Add(this.lblGateName);
            this.Controls.Add(this.lblCurrentTime);
            this.Controls.Add(this.lblNrOfLaps);
            this.Name = "LandscapeLapTimerDisplay";
            this.Size = new System.Drawing.Size(320, 180);
            this.panelSpeed.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
