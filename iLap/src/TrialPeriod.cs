using System;
using System.ComponentModel;
using Cydania.WindowsMobile;

namespace iLap
{
    /// <summary>
    /// Tracks a trial period: its start, duration, expiry and pre-expiration warning.
    /// </summary>
    public class TrialPeriod : Component
    {
        private IContainer components;

        protected TimeSpan duration = TimeSpan.Zero;
        /// <summary>
        /// The duration of this trial in time
        /// </summary>
        public TimeSpan Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        protected TimeSpan prewarningDuration = TimeSpan.Zero;
        /// <summary>
        /// The amoung of time before the trial is about to expire
        /// that the pre-expiration warning should kick in for.
        /// </summary>
        public TimeSpan PrewarningDuration
        {
            get { return prewarningDuration; }
            set { prewarningDuration = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MaxValue, so until a date is set HasExpired is true and
        /// IsPrewarningActive is false.
        /// </summary>
        protected DateTime currentDate = DateTime.MaxValue;
        /// <summary>
        /// The current date.  This is important so that you will know if the user
        /// changes the date on the system.
        /// </summary>
        public DateTime CurrentDate
        {
            get { return currentDate; }
            // Time of day is dropped, so all trial comparisons are by whole calendar day.
            set { currentDate = new DateTime(value.Year, value.Month, value.Day); }
        }

        protected DateTime start = DateTime.MinValue;
        /// <summary>
        /// The start date for this trial.
        /// </summary>
        public DateTime Start
        {
            get { return start; }
            // Truncated to midnight like CurrentDate. For example, a start at 15:00 on day 1 with
            // a 30-day duration gives End at midnight on day 31.
            set { start = new DateTime(value.Year, value.Month, value.Day); }
        }

        /// <summary>
        /// Return the end of the trial as an absolute date
        /// </summary>
        public DateTime End
        {
            // DateTime.Add throws ArgumentOutOfRangeException if start plus duration goes past
            // DateTime.MaxValue.
            get { return start.Add(duration); }
        }

        /// <summary>
        /// The time remaining for this trial
        /// </summary>
        public TimeSpan TimeRemaining
        {
            get { return End.Subtract(CurrentDate); }
        }

        /// <summary>
        /// True if this trial has expired.
        /// </summary>
        public bool HasExpired
        {
            get
            {
                // Inclusive, so the trial counts as expired on the End date itself.
                return currentDate >= End;
            }
        }

        /// <summary>
        /// True if the preexpiration warning should be shown.
        /// </summary>
        public bool IsPrewarningActive
        {
            get
            {
                // Both bounds are inclusive, so on the End date this and HasExpired are both true.
                // For example, with a 30-day duration and a 7-day prewarning, the warning runs
                // from day 23 through day 30.
                return currentDate >= (End - prewarningDuration)
                    && currentDate <= End;
            }
        }

        public TrialPeriod()
        {
            InitializeComponent();
        }

        public TrialPeriod(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
