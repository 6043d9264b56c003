/*
 * Describes the lap-timer surface: gate setup, session control, run history and change events. The
 * receiver and sprint mode are not part of it, so code that holds only this interface can neither
 * replace the GPS source nor switch race mode.
 */
using System;
using System.Collections.Generic;
using Cydania.Gps;

namespace Cydania.LapTimer
{
    public interface ILapTimer
    {
        event EventHandler CurrentRunChanged;
        event EventHandler GateAdded;
        event EventHandler GateRemoved;
        event EventHandler GpsChanged;
        event EventHandler GpsConnectedChanged;
        event EventHandler InSessionChanged;
        event EventHandler LastCompletedRunChanged;

        CircuitRun CurrentRun { get; }
        IEnumerable<Gate> Gates { get; }
        /// <summary>
        /// In GpsLapTimer, this width applies only to gates created afterwards by name or position.
        /// </summary>
        int GateWidth { get; set; }
        bool HasStartAndFinish { get; }
        bool InSession { get; }
        CircuitRun LastCompletedRun { get; }
        int NumberOfGates { get; }
        int NumberOfRuns { get; }
        event EventHandler RunCompleted;
        IEnumerable<CircuitRun> Runs { get; }
        event EventHandler RunsCleared;
        event EventHandler RunStarted;
        SplitTime SplitTime { get; }
        event EventHandler SplitTimeChanged;

        void AddGate(Gate gate);
        void AddGate(string name, GPSPosition p);
        void AddGate(string name);
        /// <summary>
        /// GetGate takes an ordinal and RemoveGate takes an index; in GpsLapTimer both are
        /// positions in the gate list.
        /// </summary>
        Gate GetGate(int ordinal);
        Gate RemoveGate(int index);
        void ClearGates();
        void ClearRuns();
        void EndSession();
        void StartSession();
    }
}
