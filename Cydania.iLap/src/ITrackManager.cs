using System;

using Cydania.Geometry;

namespace Cydania.iLap {
    /// <summary>
    /// Defines the interface for a track manager.
    /// </summary>
    public interface ITrackManager {

        #region Properties

        /// <summary>
        /// Gets the current track
        /// </summary>
        Track CurrentTrack { get; }

        /// <summary>
        /// Gets an array of user track names
        /// </summary>
        string[] UserTrackNames { get; }

        /// <summary>
        /// Gets the number of user tracks
        /// </summary>
        int NrOfUserTracks { get; }

        /// <summary>
        /// Gets wether the track needs to be saved
        /// </summary>
        bool NeedsSave { get; }

        #endregion


        #region Methods

        /// <summary>
        /// Clears the track.
        /// </summary>
        void ClearTrack();

        /// <summary>
        /// Saves the current track with the speciefied name.
        /// </summary>
        void SaveCurrentTrack(string name);

        /// <summary>
        /// Determines wether the track with the specified name exists.
        /// </summary>
        bool TrackExists(string name);

        /// <summary>
        /// Opens the track with the specified name.
        /// </summary>
        void OpenTrack(string name);

        #endregion


        #region Events

        /// <summary>
        /// Occurs when NeedsSave has changed
        /// </summary>
        event EventHandler NeedsSaveChanged;

        #endregion

    }
}
