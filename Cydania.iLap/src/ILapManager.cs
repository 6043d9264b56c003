using System;

namespace Cydania.iLap {
    /// <summary>
    /// Delegate definition for the LapManager's LapCompleted event.
    /// </summary>
    /// <param name="lapManager">The ILapManager object that is firing the event.</param>
    /// <param name="lap">The Lap object representing the new lap.</param>
    public delegate void LapCompletedEventHandler(ILapManager lapManager, Lap lap);

    /// <summary>
    /// Delegate definition for the LapManager's LapStarted event.
    /// </summary>
    /// <param name="lapManager">The ILapManager object that is firing the event.</param>
    /// <param name="lap">The Lap object representing the new lap.</param>
    public delegate void LapStartedEventHandler(ILapManager lapManager, Lap lap);

    /// <summary>
    /// Delegate definition for the LapManager's LapsCleared event.
    /// </summary>
    public delegate void LapManagerEventHandler(ILapManager lapManager);

    /// <summary>
    /// Delegate for the SplitPassed event; split holds the name, speed and times of the split gate
    /// that was passed.
    /// </summary>
    public delegate void SplitPassedEventHandler(ILapManager lapManager, Split split);

    /// <summary>
    /// Interface that defines the necessary methods and events for a lap manager / lap logger to work with iLap.
    /// </summary>
    public interface ILapManager {
        // events
        /// <summary>
        /// This event is raised whenever a lap is completed.
        /// </summary>
        event LapCompletedEventHandler LapCompleted;

        /// <summary>
        /// This event is raised whenever a lap is started.
        /// </summary>
        event LapStartedEventHandler LapStarted;

        /// <summary>
        /// This event is triggered whenever a user requests that the lap log be cleared.
        /// </summary>
        event LapManagerEventHandler LapsCleared;

        /// <summary>
        /// This event is raised whenever a split is passed.
        /// </summary>
        event SplitPassedEventHandler SplitPassed;

        // actions
        /// <summary>
        /// Clear all the laps.
        /// </summary>
        void ClearLaps();

        // properties
        /// <summary>
        /// Get the number of laps currently recorded.
        /// </summary>
        int NumberOfLaps { get; }

        /// <summary>
        /// Get the Lap object that represents the fastest recorded lap time.
        /// </summary>
        Lap FastestLap { get; }

        // events
        /// <summary>
        /// This event is raised whenever the number of recorded laps changes.
        /// </summary>
        event LapManagerEventHandler NumberOfLapsChanged;

        /// <summary>
        /// This event is raised whenever the FastestLap property changes.
        /// </summary>
        event LapManagerEventHandler FastestLapChanged;

        /// <summary>
        /// Get the Lap object at a specific lap number (zero based).
        /// </summary>
        Lap this[int index] { get;  }
    }
}
