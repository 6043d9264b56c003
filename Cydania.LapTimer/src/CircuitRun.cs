/*
 * Tracks one timed run through a circuit from gate passes fed to GatePassed. While idle, only a
 * Start or StartFinish gate is acted on, and it begins the run with a zero split. While running,
 * every pass is recorded: Split gates add a split, and a Finish or StartFinish gate adds the final
 * split and ends the run. Each split is published through the SplitTime property, which raises
 * SplitTimeChanged, and RunStarted and RunCompleted bracket the run. Each gate handed in must
 * already have a LastPass, because building a SplitTime reads its speed.
 */
using System;
using System.Collections.Generic;

namespace Cydania.LapTimer
{
    public class CircuitRunList : List<CircuitRun>
    {

    }

    public class CircuitRun
    {
        /// <summary>
        /// Every recorded pass in order; the first entry is the starting pass that accumulated
        /// times are measured from.
        /// </summary>
        private List<GatePass> gatePasses;
        private SplitTimeList splits;
        private int runNumber;

        /// <summary>
        /// Placeholder with no gate, so SplitTime is never null before the first pass; a null gate
        /// skips the speed lookup in SplitTime's constructor.
        /// </summary>
        protected SplitTime splitTime = new SplitTime(null, DateTime.MinValue, TimeSpan.Zero, TimeSpan.Zero);
        private bool isRunning = false;

        public CircuitRun()
        {
            gatePasses = new List<GatePass>();
            splits = new SplitTimeList();
        }
        
        public Boolean IsRunning
        {
            get
            {
                return isRunning;
            }
        }

        /// <summary>
        /// Judged only from the last recorded pass: there must be a start and at least one more
        /// pass, and the last pass must be at a Finish or StartFinish gate.
        /// </summary>
        public Boolean IsCompleted
        {
            get
            {
                if (gatePasses.Count >= 2)
                {
                    Gate finishGate = gatePasses[gatePasses.Count - 1].Gate;
                    return (finishGate.GateType == GateType.Finish || finishGate.GateType == GateType.StartFinish);                    
                }
                else
                    return false;
            }
        }

        public void GatePassed(Gate gate, DateTime timestamp)
        {
            if (IsRunning)
            {
                gatePasses.Add(new GatePass(gate, timestamp));

                if (gate.GateType == GateType.Finish || gate.GateType == GateType.StartFinish)
                {
                    // Accumulated runs from the first pass, and split runs from the pass just
                    // before this one (Count - 2, since this pass was already added). Start at 0
                    // s, split at 30 s and finish at 70 s give the finish 70 s accumulated and a
                    // 40 s split.
                    this.SplitTime = new SplitTime(gate,
                        timestamp, 
                        timestamp - gatePasses[0].Time,
                        timestamp - gatePasses[gatePasses.Count - 2].Time
                        );
                    splits.Add(SplitTime);

                    // Cleared before RunCompleted fires, so handlers already see the run as
                    // stopped.
                    isRunning = false;

                    OnRunCompleted();
                }
                else if (gate.GateType == GateType.Split)
                {
                    this.SplitTime = new SplitTime(gate,
                        timestamp,
                        timestamp - gatePasses[0].Time,
                        timestamp - gatePasses[gatePasses.Count - 2].Time
                        );
                    splits.Add(SplitTime);
                }
            }
            else if (gate.GateType == GateType.Start || gate.GateType == GateType.StartFinish)
            {
                // Reached only while idle; Split and Finish gates passed while idle are ignored
                // altogether.
                isRunning = true;
                gatePasses.Add(new GatePass(gate, timestamp));

                this.SplitTime = new SplitTime(gate, timestamp, TimeSpan.Zero, TimeSpan.Zero);
                splits.Add(SplitTime);

                OnRunStarted();
            }
        }
        
        #region SplitTime Event
        public SplitTime SplitTime
        {
            get
            {
                return splitTime;
            }
            private set
            {
                // Every pass builds a new SplitTime, so this check never holds back the event for
                // a recorded pass.
                if (value == splitTime)
                    return;

                splitTime = value;
                OnSplitTimeChanged();
            }
        }

        public event EventHandler SplitTimeChanged;

        protected virtual void OnSplitTimeChanged()
        {
            if (SplitTimeChanged != null)
                SplitTimeChanged(this, EventArgs.Empty);
        }
        #endregion

        public IEnumerable<SplitTime> Splits
        {
            get
            {
                return splits;
            }
        }

        public SplitTime Start
        {
            get
            {
                if (splits.Count <= 0)
                    throw new InvalidOperationException();

                return splits[0];
            }
        }

        public SplitTime Finish
        {
            get
            {
                if (!IsCompleted)
                    throw new InvalidOperationException();

                return splits[splits.Count - 1];
            }
        }

        public int NumberOfSplits
        {
            get
            {
                return splits.Count;
            }
        }

        public SplitTime LastSplit
        {
            get
            {
                if (splits.Count == 0)
                    throw new InvalidOperationException();

                return splits[splits.Count - 1];
            }
        }

        public int RunNumber
        {
            get
            {
                return runNumber;
            }
            set
            {
                runNumber = value;
            }
        }

        /// <summary>
        /// Accumulated time of the latest split: the full lap once completed, or the time to the
        /// latest split while running; throws if no pass has started a run.
        /// </summary>
        public TimeSpan LapTime
        {
            get
            {
                return LastSplit.Accumulated;
            }
        }

        public event EventHandler RunCompleted;

        protected virtual void OnRunCompleted()
        {
            if (RunCompleted != null)
                RunCompleted(this, EventArgs.Empty);
        }

        public event EventHandler RunStarted;

        protected virtual void OnRunStarted()
        {
            if (RunStarted != null)
                RunStarted(this, EventArgs.Empty);
        }
    }
}
