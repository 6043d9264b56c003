/*
 * Holds one timed passage in a run: the gate, when it was passed, the time since the run began,
 * the time since the previous pass, and the gate's speed at that moment.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Cydania.LapTimer
{
    public class SplitTime
    {
        Gate gate;
        DateTime passed;
        TimeSpan accumulated;
        TimeSpan split;
        
        Double speed;

        public SplitTime(Gate gate, DateTime passed, TimeSpan accumulated, TimeSpan split)
        {
            this.gate = gate;
            this.accumulated = accumulated;
            this.split = split;
            this.passed = passed;

            // A null gate, as in CircuitRun's placeholder, leaves speed at 0; any other gate must
            // already have a LastPass. Speed is copied once here, so later passes of the same gate
            // do not change it.
            if (gate != null)
                this.speed = gate.LastPass.Speed;
        }
        
        #region Gate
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

        #region Accumulated
        public TimeSpan Accumulated
        {
            get
            {
                return accumulated;
            }
            set
            {
                accumulated = value;
            }
        }
        #endregion

        #region Split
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

        #region Speed
        /// <summary>
        /// Has no setter, so assigning Gate later does not update it.
        /// </summary>
        public Double Speed
        {
            get
            {
                return speed;
            }
        }
        #endregion

        #region Passed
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
