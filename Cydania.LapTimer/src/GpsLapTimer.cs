/*
 * Turns a stream of GPS fixes into timed runs over a set of gates. Each new fix from the receiver
 * is paired with the previous one and handed to every gate. A gate's LastPassChanged event then
 * routes the pass into the current CircuitRun, and a run that completes is stored and replaced by
 * a new one seeded with the same pass. A session lasts exactly while a current run exists:
 * StartSession creates one and EndSession clears it. Each change of state is announced through its
 * own event.
 */
using System;
using System.Collections.Generic;
using Cydania.Gps;
using Cydania.Geometry;
using Cydania.Cartography;

namespace Cydania.LapTimer
{
    public class GpsLapTimer:IDisposable, ILapTimer
    {
        private GateList gates;
        private IGpsReceiver gps;
        /// <summary>
        /// The handlers are created once and kept in fields so that the identical delegates can
        /// later be removed from the receiver, the gates and the runs.
        /// </summary>
        private EventHandler PositionChangedHandler;
        private EventHandler StatusChangedHandler;
        private EventHandler GatePassedHandler;
        private EventHandler SplitTimeChangedHandler;
        private EventHandler RunStartedHandler;
        /// <summary>
        /// Between position events this holds only the latest fix, so the next fix can be paired
        /// with it.
        /// </summary>
        private Queue<GPSPosition> positions;
        private List<CircuitRun> runs;
        /// <summary>
        /// Non-null exactly while in session; InSession is derived from it.
        /// </summary>
        private CircuitRun currentRun;
        protected bool inSession;
        /// <summary>
        /// Passed to each gate that AddGate(name, p) creates; changing it leaves existing gates as
        /// they are.
        /// </summary>
        private int gateWidth = 25;

        #region Constructors
        public GpsLapTimer()
        {
            positions = new Queue<GPSPosition>();
            gates = new GateList();
            runs = new List<CircuitRun>();

            SplitTimeChangedHandler = new EventHandler(currentRun_SplitTimeChanged);
            RunStartedHandler = new EventHandler(currentRun_RunStarted);
            PositionChangedHandler = new EventHandler(gps_PositionChanged);
            StatusChangedHandler = new EventHandler(gps_StatusChanged);
            GatePassedHandler = new EventHandler(gate_LastPassChangedHandler);
        }

        /// <summary>
        /// Subscribes to the receiver at once, whereas the parameterless constructor leaves gps
        /// null until the Gps property is set.
        /// </summary>
        public GpsLapTimer(IGpsReceiver gps)
            : this()
        {
            this.gps = gps;
            gps.PositionChanged += PositionChangedHandler;
            gps.StatusChanged += StatusChangedHandler;

        }
        #endregion

        /// <summary>
        /// Runs are appended in completion order, so the last entry is what LastCompletedRun
        /// returns.
        /// </summary>
        private void AddCompletedRun(CircuitRun run)
        {
            runs.Add(run);

            OnLastCompletedRunChanged();
        }

        private void currentRun_SplitTimeChanged(object sender, EventArgs e)
        {
            OnSplitTimeChanged();
        }

        private void currentRun_RunStarted(object sender, EventArgs e)
        {
            OnRunStarted();
        }

        /// <summary>
        /// Raised by a gate after its last pass changes; passes that arrive outside a session are
        /// ignored.
        /// </summary>
        private void gate_LastPassChangedHandler(object sender, EventArgs e)
        {
            if (!InSession)
                return;
            Gate gate = sender as Gate;

            currentRun.GatePassed(gate, gate.LastPass.TimeStamp);

            if (currentRun.IsCompleted)
            {
                // The finished run is detached first so that it no longer forwards split or start
                // events once stored.
                currentRun.SplitTimeChanged -= SplitTimeChangedHandler;
                currentRun.RunStarted -= RunStartedHandler;
                AddCompletedRun(currentRun);
                OnRunCompleted();
                // The replacement is numbered after the stored runs (e.g. run 4 after three
                // completed runs). It is fed the same gate and timestamp, so the crossing that
                // ended one run also begins the next.
                currentRun = new CircuitRun();
                currentRun.RunNumber = runs.Count + 1;
                currentRun.SplitTimeChanged += SplitTimeChangedHandler;
                currentRun.RunStarted += RunStartedHandler;
                currentRun.GatePassed(gate, gate.LastPass.TimeStamp);
                // The field is set directly rather than through CurrentRun, so CurrentRunChanged
                // fires but InSessionChanged does not; the session continues.
                OnCurrentRunChanged();
            }
        }

        private void gps_PositionChanged(object sender, EventArgs e)
        {
            if (!InSession)
                return;

            if (!gps.HasValidPosition)
                return;


            // Example of the pairing: fix A leaves the queue as [A] and returns; fix B gives the
            // pair (A, B) and leaves [B]; fix C gives (B, C).
            positions.Enqueue(gps.Position);

            if (positions.Count < 2)
                return;

            GPSPosition p1, p2;
            // The older fix is removed and the newer one is only peeked at, so it stays queued as
            // the start of the next pair.
            p1 = positions.Dequeue();
            p2 = positions.Peek();
            foreach (Gate gate in gates)
            {
                gate.PassCheck(p1, p2);
            }

       
        }

        private void gps_StatusChanged(object sender, EventArgs e)
        {
            // Every status change raises the event, so listeners see the receiver both reach and
            // leave Connected; GpsConnected reports true only while it is Connected.
            OnGpsConnectedChanged();
        }

        #region Gate management public methods
        /// <summary>
        /// Places a gate at the receiver's present fix. It needs no open session and a valid
        /// position; otherwise it throws InvalidOperationException.
        /// </summary>
        public void AddGate(string name)
        {
            if (InSession)
                throw new InvalidOperationException();
            if (!gps.HasValidPosition)
                throw new InvalidOperationException("GPS Has no valid position.");

            AddGate(name, gps.Position);
        }

        public void AddGate(string name, GPSPosition p)
        {
            if (InSession)
                throw new InvalidOperationException();
            // The first gate becomes StartFinish and later ones become Split. The ordinal is the
            // index the gate is about to take, e.g. 2 when two gates already exist.
            Gate gate = new Gate(name, p, GateWidth,(gates.Count == 0 ? GateType.StartFinish : GateType.Split), gates.Count);
            gate.LastPassChanged += GatePassedHandler;
            gates.Add(gate);


            // In sprint mode the first gate is relabelled Start and the newest Finish on each
            // addition; an earlier Finish becomes a split.
            if (IsSprintRace & gates.Count >= 2)
            {
                // Example: with gates A and B, A becomes Start and B Finish; adding C turns B into
                // Split and C into Finish.
                if (gates.Count > 2)
                    gates[gates.Count - 2].GateType = GateType.Split;
                gates[0].GateType  = GateType.Start;
                gates[gates.Count - 1].GateType = GateType.Finish;
            }
           
            OnGateAdded();
        }

        /// <summary>
        /// The given gate keeps the type, width and ordinal it was built with; only the pass
        /// handler is attached.
        /// </summary>
        public void AddGate(Gate gate)
        {
            gate.LastPassChanged += GatePassedHandler;
            gates.Add(gate);
            OnGateAdded();
        }

        /// <summary>
        /// The handler is removed before the gate leaves the list, so the removed gate no longer
        /// feeds runs through this timer.
        /// </summary>
        public Gate RemoveGate(int index)
        {
            Gate gate = gates[index];
            gate.LastPassChanged -= GatePassedHandler;
            gates.RemoveAt(index);
            OnGateRemoved();
            return gate;
        }

        public Gate GetGate(int ordinal)
        {
            // Valid ordinals run from 0 to NumberOfGates - 1; anything else throws
            // ArgumentOutOfRangeException.
            if (ordinal > (gates.Count - 1) || ordinal < 0)
                throw new ArgumentOutOfRangeException();
            return gates[ordinal];
        }

        /// <summary>
        /// True as soon as one gate exists, whatever the types of the gates.
        /// </summary>
        public bool HasStartAndFinish{get{return gates.Count>0;}}
       
        public int GateWidth
        {
            get { return gateWidth; }
            set
            {
                gateWidth = value;
            }
        }


        public IEnumerable<Gate> Gates
        {
            get { return gates; }
        }

        public int NumberOfGates { get { return gates.Count; } }

        public void ClearGates()
        {
            if (InSession)
                throw new InvalidOperationException("ClearGates not possible while LapTimer is in session");
            // Each gate is detached from the pass handler before the list is emptied.
            foreach (Gate gate in gates)
            {
                gate.LastPassChanged -= GatePassedHandler;
            }
            gates.Clear();
            OnGateRemoved();
        }

        public void ClearRuns()
        {
            if (InSession)
                throw new InvalidOperationException("Removing Runs isn't possible while LapTimer is in session");
            runs.Clear();
            OnRunsCleared();
        }
        #endregion

        #region Run management
        public IEnumerable<CircuitRun> Runs { get { return runs; } }

        public int NumberOfRuns { get { return runs.Count; } }
        #endregion

        #region Session management

        public void StartSession()
        {
            // An open session is ended first, which may store its partial run, and the new run's
            // number counts that run. Example: with two stored runs and a running partial run of
            // two splits, the partial run is stored as the third and the new run is numbered 4.
            if (InSession)
                EndSession();
            CircuitRun run = new CircuitRun();
            run.RunNumber = runs.Count + 1;
            run.SplitTimeChanged += SplitTimeChangedHandler;
            run.RunStarted += RunStartedHandler;
            // Since no run is current at this point, the property raises both CurrentRunChanged
            // and InSessionChanged.
            CurrentRun = run;
        }

        public void EndSession()
        {
            // A run still in progress is kept only if it recorded more than one split; otherwise
            // its times are discarded.
            if (currentRun != null && currentRun.IsRunning && currentRun.NumberOfSplits>1)
                AddCompletedRun(currentRun);
            // The last fix of this session must not pair with the first fix of the next one.
            positions.Clear();
            // With no session open, this assignment is a no-op, so only the queue is cleared.
            CurrentRun = null;
        }

        public bool InSession
        {
            get { return (currentRun != null); }
        }

        public event EventHandler InSessionChanged;
        protected virtual void OnInSessionChanged()
        {
            if (InSessionChanged != null)
                InSessionChanged(this, EventArgs.Empty);
        }
        #endregion

        public bool GpsConnected
        {
            get {
                // Without a receiver, the timer reports itself as not connected.
                if (gps == null)
                    return false;
                return (gps.Status == GpsStatus.Connected); }
        }

        public event EventHandler GpsConnectedChanged;
        protected virtual void OnGpsConnectedChanged()
        {
            if (GpsConnectedChanged != null)
                GpsConnectedChanged(this, EventArgs.Empty);
        }

        public IGpsReceiver Gps
        {
            get { return gps; }
            set 
            { 
                // Assigning the same receiver does nothing. Assigning null detaches the current
                // receiver without attaching another.
                if(value == this.gps)return;
                //Unhookking gps events if exist
                if (gps!= null)
                {
                    gps.PositionChanged -= PositionChangedHandler;
                    gps.StatusChanged -= StatusChangedHandler;
                }
                gps = value;

                //Hook up events gps
                if (gps!= null)
                {
                    gps.PositionChanged += PositionChangedHandler;
                    gps.StatusChanged += StatusChangedHandler;
                }
                OnGpsChanged();
            }
        }

        public event EventHandler GpsChanged;
        protected virtual void OnGpsChanged()
        {
            if (GpsChanged != null)
                GpsChanged(this, EventArgs.Empty);
        }


        public CircuitRun LastCompletedRun
        {
            get {
                // Null until a run has completed.
                if (runs.Count > 0)
                    return runs[runs.Count - 1];
                return null;
            }
        }
       
       
        public event EventHandler LastCompletedRunChanged;
        protected virtual void OnLastCompletedRunChanged()
        {
            if (LastCompletedRunChanged != null)
                LastCompletedRunChanged(this, EventArgs.Empty);
        }



        public CircuitRun CurrentRun
        {
            get { return currentRun; }
            private set 
            {
                if (value == currentRun)
                    return;               
                // A run set where there was none, or none where there was one, starts or ends the
                // session.
                bool sessionChanged = (currentRun == null || value == null);
                currentRun = value;
                OnCurrentRunChanged();
                if (sessionChanged)
                    OnInSessionChanged();
            }
        }

        public event EventHandler CurrentRunChanged;
        protected virtual void OnCurrentRunChanged()
        {
            if (CurrentRunChanged != null)
                CurrentRunChanged(this, EventArgs.Empty);
        }

        private bool sprintRace;

        public bool IsSprintRace
        {
            get { return sprintRace; }
            set
            {
                if (value == sprintRace)
                    return;

                sprintRace = value;

                // With zero or one gate nothing is relabelled; otherwise the first gate becomes
                // Start or StartFinish, the last Finish or Split, and the rest Split.
                if (gates.Count > 1)
                {
                    // Example with three gates: turning sprint on gives Start, Split, Finish;
                    // turning it off gives StartFinish, Split, Split.
                    for (int i = 0; i < gates.Count; i++)
                    {
                        if (i == 0)
                           gates[0].GateType = (sprintRace? GateType.Start : GateType.StartFinish);
                        else if (i == (gates.Count - 1))
                            gates[i].GateType = (sprintRace ? GateType.Finish : GateType.Split);
                        else
                            gates[i].GateType = GateType.Split;

                    }
                }
            }
        }

        public SplitTime SplitTime
        {
            // Reads through the current run, which exists only while in session.
            get { return currentRun.SplitTime; }
        }

        public event EventHandler SplitTimeChanged;
        protected virtual void OnSplitTimeChanged()
        {
            if (SplitTimeChanged != null)
                SplitTimeChanged(this, EventArgs.Empty);
        }

        public event EventHandler RunStarted;
        protected virtual void OnRunStarted()
        {
            if (RunStarted != null)
                RunStarted(this, EventArgs.Empty);
        }

        public event EventHandler RunCompleted;
        private void OnRunCompleted()
        {
            if (RunCompleted != null)
                RunCompleted(this, EventArgs.Empty);
        }

        public event EventHandler GateAdded;
        protected virtual void OnGateAdded()
        {
            if (GateAdded != null)
                GateAdded(this, EventArgs.Empty);
        }

        public event EventHandler GateRemoved;
        protected virtual void OnGateRemoved()
        {
            if (GateRemoved != null)
                GateRemoved(this, EventArgs.Empty);
        }

        public event EventHandler RunsCleared;
        protected virtual void OnRunsCleared()
        {
            if (RunsCleared != null)
                RunsCleared(this, EventArgs.Empty);
        }
    

        #region IDisposable Members

        public void Dispose()
        {
            // Once the receiver is detached and dropped, GpsConnected reports false and no further
            // fixes arrive.
            if (gps != null)
            {
                gps.PositionChanged -= PositionChangedHandler;
                gps.StatusChanged -= StatusChangedHandler;
            }
            gps = null;
        }

        #endregion
    }
}
