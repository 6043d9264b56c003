using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Cydania.LapTimer;

namespace Cydania.iLap {
    /// <summary>
    /// Keeps the current track in step with the lap timer's gates, and saves and opens user
    /// tracks as XML files in TrackDirectory, one per track, named after it. Once
    /// OpenPersistentTrack has named a file, every change of the current track is written there.
    /// </summary>
    public class TrackManager : ITrackManager {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Track));
        private const string TrackFileExtension = ".xml";

        private ILapTimer lapTimer;
        private Track currentTrack;
        private bool needsSave;
        private DirectoryInfo trackDirectory;
        private FileInfo persistentTrackFile;
        // Set while the manager itself replaces the lap timer's gates, so that is not taken as an
        // edit of the track.
        private bool replacingGates;

        public TrackManager(ILapTimer lapTimer) {
            this.lapTimer = lapTimer;
            this.currentTrack = NewTrack();
            lapTimer.GateAdded += new EventHandler(lapTimer_GatesChanged);
            lapTimer.GateRemoved += new EventHandler(lapTimer_GatesChanged);
        }

        #region Properties
        public DirectoryInfo TrackDirectory {
            get { return trackDirectory; }
            set { trackDirectory = value; }
        }

        public Track CurrentTrack {
            get { return currentTrack; }
        }

        public string[] UserTrackNames {
            get {
                List<string> names = new List<string>();
                if (trackDirectory != null && Directory.Exists(trackDirectory.FullName)) {
                    foreach (string file in Directory.GetFiles(trackDirectory.FullName, "*" + TrackFileExtension)) {
                        names.Add(Path.GetFileNameWithoutExtension(file));
                    }
                }
                names.Sort();
                return names.ToArray();
            }
        }

        public int NrOfUserTracks {
            get { return UserTrackNames.Length; }
        }

        public bool NeedsSave {
            get { return needsSave; }
            set {
                if (value == needsSave) {
                    return;
                }
                needsSave = value;
                OnNeedsSaveChanged();
            }
        }

        public event EventHandler NeedsSaveChanged;

        protected virtual void OnNeedsSaveChanged() {
            if (NeedsSaveChanged != null) {
                NeedsSaveChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Methods
        public void ClearTrack() {
            ReplaceGates(new List<Gate>());
            currentTrack = NewTrack();
            NeedsSave = false;
            WritePersistentTrack();
        }

        /// <summary>
        /// Names the current track and writes it; failures are thrown to the caller.
        /// </summary>
        public void SaveCurrentTrack(string name) {
            currentTrack.Name = name;
            Directory.CreateDirectory(trackDirectory.FullName);
            WriteTrack(currentTrack, TrackFile(name));
            NeedsSave = false;
            WritePersistentTrack();
        }

        public bool TrackExists(string name) {
            return trackDirectory != null && File.Exists(TrackFile(name));
        }

        /// <summary>
        /// Replaces the lap timer's gates by the track's; a missing or unreadable track throws.
        /// </summary>
        public void OpenTrack(string name) {
            Open(ReadTrack(TrackFile(name)));
            NeedsSave = false;
            WritePersistentTrack();
        }

        /// <summary>
        /// Opens the track kept in the file, if there is one, and from then on writes every change
        /// of the current track to it.
        /// </summary>
        public void OpenPersistentTrack(FileInfo file) {
            persistentTrackFile = file;
            if (File.Exists(file.FullName)) {
                Open(ReadTrack(file.FullName));
            }
        }
        #endregion

        private static Track NewTrack() {
            Track track = new Track();
            track.GateSets.Add(new GateSet());
            return track;
        }

        private string TrackFile(string name) {
            return Path.Combine(trackDirectory.FullName, name + TrackFileExtension);
        }

        private void Open(Track track) {
            if (track.GateSets.Count == 0) {
                track.GateSets.Add(new GateSet());
            }
            ReplaceGates(new List<Gate>(track.GateSets[0].Gates));
            currentTrack = track;
            SynchronizeGates();
        }

        private void ReplaceGates(List<Gate> gates) {
            replacingGates = true;
            try {
                lapTimer.ClearGates();
                foreach (Gate gate in gates) {
                    lapTimer.AddGate(gate);
                }
            }
            finally {
                replacingGates = false;
            }
        }

        private void SynchronizeGates() {
            GateList gates = currentTrack.GateSets[0].Gates;
            gates.Clear();
            gates.AddRange(lapTimer.Gates);
        }

        private void lapTimer_GatesChanged(object sender, EventArgs e) {
            if (replacingGates) {
                return;
            }
            SynchronizeGates();
            NeedsSave = true;
            WritePersistentTrack();
        }

        private void WritePersistentTrack() {
            if (persistentTrackFile == null) {
                return;
            }
            try {
                Directory.CreateDirectory(Path.GetDirectoryName(persistentTrackFile.FullName));
                WriteTrack(currentTrack, persistentTrackFile.FullName);
            }
            catch (IOException) {
                // The file is written again on the next change of the track.
            }
            catch (UnauthorizedAccessException) {
            }
        }

        private static void WriteTrack(Track track, string file) {
            using (StreamWriter writer = new StreamWriter(file, false)) {
                serializer.Serialize(writer, track);
            }
        }

        private static Track ReadTrack(string file) {
            using (StreamReader reader = new StreamReader(file)) {
                return (Track)serializer.Deserialize(reader);
            }
        }
    }
}
