/*
 * Saves, opens, edits and clears tracks through a TrackManager tied to a GpsLapTimer, with each
 * test on its own temporary directory. The manager mirrors the timer's gates in the first gate set
 * of CurrentTrack and tracks whether they differ from what was last saved. It can also keep a
 * persistent file in step with edits, so a new manager on a new timer gets the same gates back.
 */
using System;
using System.IO;
using System.Linq;
using Cydania.iLap;
using Cydania.LapTimer;
using Xunit;

namespace iLap.Tests
{
    public class TrackManagerTests
    {
        static string TempDir()
        {
            // A new random directory name on each call; it is not created here.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        static TrackManager Manager(GpsLapTimer timer, string dir)
        {
            TrackManager manager = new TrackManager(timer);
            manager.TrackDirectory = new DirectoryInfo(dir);
            return manager;
        }

        static void AddTwoGates(GpsLapTimer timer)
        {
            // Width is set on the timer before the gates are added, and reopened gates must carry
            // 30.
            timer.GateWidth = 30;
            timer.AddGate("Start", Recording.At(0, Recording.Start));
            timer.AddGate("T1", Recording.At(Math.PI, Recording.Start));
        }

        [Fact]
        public void SavedTrackOpensWithSameGates()
        {
            string dir = TempDir();
            GpsLapTimer first = new GpsLapTimer();
            TrackManager manager = Manager(first, dir);
            Assert.Equal(0, manager.NrOfUserTracks);
            AddTwoGates(first);
            manager.SaveCurrentTrack("Oval");
            // Saving twice under the same name overwrites, leaving one file.
            manager.SaveCurrentTrack("Oval");
            Assert.Single(Directory.GetFiles(dir));
            Assert.Equal(new[] { "Oval" }, manager.UserTrackNames);
            Assert.True(manager.TrackExists("Oval"));

            GpsLapTimer second = new GpsLapTimer();
            TrackManager reader = Manager(second, dir);
            reader.OpenTrack("Oval");

            Assert.Equal("Oval", reader.CurrentTrack.Name);
            // After opening, the timer's gates and the track's first gate set are the same
            // sequence.
            Assert.Equal(second.Gates, reader.CurrentTrack.GateSets[0].Gates);
            foreach (var pair in first.Gates.Zip(second.Gates, (a, b) => new { a, b }))
            {
                Assert.Equal(pair.a.Name, pair.b.Name);
                Assert.Equal(pair.a.GateType, pair.b.GateType);
                Assert.Equal(pair.a.Latitude, pair.b.Latitude, 12);
                Assert.Equal(pair.a.Longitude, pair.b.Longitude, 12);
                Assert.Equal(pair.a.Heading, pair.b.Heading, 9);
                Assert.Equal(30, pair.b.Width);
            }
        }

        [Fact]
        public void MissingTrackThrows()
        {
            TrackManager manager = Manager(new GpsLapTimer(), TempDir());
            // Without the directory the error is DirectoryNotFoundException; once it exists, the
            // missing track file gives FileNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => manager.OpenTrack("Nowhere"));
            Directory.CreateDirectory(manager.TrackDirectory.FullName);
            Assert.Throws<FileNotFoundException>(() => manager.OpenTrack("Nowhere"));
        }

        [Fact]
        public void NeedsSaveFollowsEditsSaveAndClear()
        {
            GpsLapTimer timer = new GpsLapTimer();
            TrackManager manager = Manager(timer, TempDir());
            int changes = 0;
            manager.NeedsSaveChanged += delegate { changes++; };
            AddTwoGates(timer);
            Assert.True(manager.NeedsSave);
            manager.SaveCurrentTrack("Oval");
            Assert.False(manager.NeedsSave);
            timer.RemoveGate(1);
            Assert.True(manager.NeedsSave);
            Assert.Single(manager.CurrentTrack.GateSets[0].Gates);
            manager.ClearTrack();
            Assert.False(manager.NeedsSave);
            Assert.Equal(0, timer.NumberOfGates);
            Assert.Empty(manager.CurrentTrack.GateSets[0].Gates);
            // Four transitions: true when gates were added, false on save, true on removal and
            // false on clear; adding the second gate while NeedsSave was already true raised
            // nothing.
            Assert.Equal(4, changes);
        }

        [Fact]
        public void PersistentFileBringsTrackBack()
        {
            FileInfo file = new FileInfo(Path.Combine(TempDir(), "CurrentTrackSession"));
            GpsLapTimer timer = new GpsLapTimer();
            TrackManager manager = Manager(timer, TempDir());
            // Opened before any gates exist; gates added afterwards reach the file without an
            // explicit save.
            manager.OpenPersistentTrack(file);
            AddTwoGates(timer);

            GpsLapTimer restarted = new GpsLapTimer();
            TrackManager again = Manager(restarted, TempDir());
            again.OpenPersistentTrack(file);
            Assert.Equal(new[] { "Start", "T1" }, restarted.Gates.Select(g => g.Name));
            Assert.Equal(2, again.CurrentTrack.GateSets[0].Gates.Count);

            // Clearing also empties the persistent file, so the next manager to open it gets no
            // gates.
            again.ClearTrack();
            again = Manager(new GpsLapTimer(), TempDir());
            again.OpenPersistentTrack(file);
            Assert.Empty(again.CurrentTrack.GateSets[0].Gates);
        }
    }
}
