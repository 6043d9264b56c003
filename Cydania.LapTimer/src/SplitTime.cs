using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Cydania.LapTimer
{
    /// <summary>
    /// Timing for one gate pass within a run: time since the run start, time since the previous
    /// pass, and the pass speed.
    /// </summary>
    public class SplitTime
    {
        Gate gate;
        DateTime passed;
        TimeSpan time;
        TimeSpan split;
        
        Double speed;

        public SplitTime(Gate gate, DateTime passed, TimeSpan time, TimeSpan split)
        {
            this.gate = gate;
            this.time = time;
            this.split = split;
            this.passed = passed;

            // Speed is copied at construction from the gate's latest pass, so it reflects the pass
            // that produced this split.
            if (gate != null)
                this.speed = gate.LastPass.Speed;
        }
        
        #region Gate Event
        public Gate Gate
        {
            get
            {
                return gate;
            }
            set
            {
                gate = value;
            }
        }
        #endregion

        #region Time Event
        public TimeSpan Accumulated
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
        #endregion

        #region Split Event
        public TimeSpan Split
        {
            get
            {
                return split;
            }
            set
            {
                split = value;
            }
        }
        #endregion

        #region Speed Event
        public Double Speed
        {
            get
            {
                return speed;
            }
        }
        #endregion

        #region Passed Event
        public DateTime Passed
        {
            get
            {
                return passed;
            }
            set
            {
                passed = value;
            }
        }
        #endregion
    }
}
