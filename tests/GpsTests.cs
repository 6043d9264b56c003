/*
 * Drives a GpsReceiver, and the lap timer and logger built on it, with recorded NMEA sentences
 * replayed through Recording. Each test wires handlers to receiver, timer or logger events before
 * the replay. After the replay it asserts on what those handlers collected, since replay runs to
 * the end of the recording and the receiver then disconnects. The coordinate test parses and
 * reprints NMEA sentences to check that degree-and-minute fields and hemisphere letters survive a
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Cydania.Gps;
using Cydania.Gps.Nmea;
using Cydania.iLap;
using Cydania.LapTimer;
using Xunit;

namespace iLap.Tests
{
    public class GpsReceiverTests
    {
        [Fact]
        public void ReplaysRecordingAndSkipsBadSentences()
        {
            // Five recorded fixes; the lines inserted next sit among them, so the receiver must
            // pass over them without adding or losing a position.
            List<string> lines = Recording.Sentences(5, Recording.Start);
            // A GSA sentence with fix mode 3 and a dilution of 2.5; these reach lastFix as
            // ThreeDimensional and 2.5, but the sentence gives no position of its own.
            lines.Insert(2, "$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39");
            // After the insert above, lines[3] is the third recorded sentence; a copy of it with
            // the last two characters changed to 00 goes in before it and must not yield a
            // position.
            lines.Insert(3, lines[3].Substring(0, lines[3].Length - 2) + "00");
            // A sentence whose fields can't be parsed; it must neither throw nor add a position.
            lines.Insert(4, "$GPRMC,garbage*00");
            List<GPSPosition> positions = new List<GPSPosition>();
            List<GpsStatus> states = new List<GpsStatus>();
            string lastFix = null;
            int validityChanges = 0;
            GpsReceiver gps = new GpsReceiver(new Container());
            gps.PositionChanged += delegate
            {
                // Added before the null check so that the final null position, raised when the
                // receiver disconnects, is recorded too.
                positions.Add(gps.Position);
                if (gps.Position != null)
                    lastFix = string.Join(" ", gps.HasValidHeading, gps.NumberOfLockedSatellites, gps.Fix, gps.DilutionOfPrecision);
            };
            gps.HasValidPositionChanged += delegate { validityChanges++; };
            gps.StatusChanged += delegate { states.Add(gps.Status); };

            Recording.Replay(gps, Recording.Write(lines));

            // Five fixes plus one null at the end of the recording: none of the three inserted
            // lines raised the event.
            Assert.Equal(6, positions.Count);
            // The five real fixes all differ, so no sentence was delivered twice.
            Assert.Equal(5, positions.Take(5).Distinct().Count());
            Assert.Equal("True 8 ThreeDimensional 2.5", lastFix);
            Assert.Equal(520.5f, positions[4].Altitude);
            // Fixes are one second apart, so the fifth one, at index 4, is stamped four seconds
            // after the start.
            Assert.Equal(Recording.Start.AddSeconds(4), positions[4].TimeStamp);
            // Replay takes the receiver through the full connect and disconnect cycle, with each
            // step raising StatusChanged once.
            Assert.Equal(new[] { GpsStatus.Connecting, GpsStatus.Connected, GpsStatus.Disconnecting, GpsStatus.Disconnected }, states.ToArray());

            // Once the recording has ended no fix is left.
            Assert.Null(positions[5]);
            Assert.False(gps.HasValidPosition);
            Assert.Equal(GpsFixType.None, gps.Fix);
            Assert.Equal(0, gps.NumberOfLockedSatellites);
            // Validity changed once to true on the first fix and once back to false on disconnect;
            // the fixes in between raised no change.
            Assert.Equal(2, validityChanges);
        }

        [Fact]
        public void MissingPortEndsDisconnectedAndAllowsANewStart()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            List<GpsStatus> states = new List<GpsStatus>();
            int fixes = 0;
            gps.StatusChanged += delegate { states.Add(gps.Status); };
            gps.PositionChanged += delegate { if (gps.Position != null) fixes++; };
            SerialPortConfig config = new SerialPortConfig();
            // A port name that can't be opened, so reception fails straight after the connect
            // attempt.
            config.PortName = "/dev/no-such-gps-port";
            gps.PortConfiguration = config;
            // Setting Status to Connected starts reception; the receiver reports Connecting first,
            // then falls to Disconnected when the port can't be opened.
            gps.Status = GpsStatus.Connected;
            Recording.WaitForDisconnect(gps);
            Assert.Equal(new[] { GpsStatus.Connecting, GpsStatus.Disconnected }, states.ToArray());

            // The failed reception leaves no reader behind, so the next start replays a recording.
            Recording.Replay(gps, Recording.Write(Recording.Sentences(2, Recording.Start)));
            // Both recorded fixes arrive, so the failed start did not keep the receiver from
            // starting again.
            Assert.Equal(2, fixes);
        }

        [Fact]
        public void CoordinatesSurviveNmeaRoundTrip()
        {
            // 4807.038,N is 48 degrees and 7.038 minutes north, and 01131.000,E is 11 degrees 31
            // minutes east; TotalDegrees turns the minutes into fractions of a degree.
            NmeaGPSRMC rmc = NmeaGPSRMC.Parse("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A");
            Assert.Equal(48 + 7.038 / 60, rmc.Latitude.TotalDegrees, 9);
            Assert.Equal(11 + 31.0 / 60, rmc.Longitude.TotalDegrees, 9);
            // Reprinting and parsing again must give the same degrees to nine places and keep the
            // hhmmss time and ddmmyy date.
            NmeaGPSRMC again = NmeaGPSRMC.Parse(rmc.ToString());
            Assert.Equal(rmc.Latitude.TotalDegrees, again.Latitude.TotalDegrees, 9);
            Assert.Equal(rmc.Longitude.TotalDegrees, again.Longitude.TotalDegrees, 9);
            Assert.Equal(new DateTime(1994, 3, 23, 12, 35, 19), again.TimeStamp);

            // The S and W letters make both values negative: 3351.500,S is -(33 + 51.5 / 60)
            // degrees, and this survives the inner parse, ToString and outer parse.
            NmeaGPSRMC southWest = NmeaGPSRMC.Parse(NmeaGPSRMC.Parse("$GPRMC,010203,A,3351.500,S,15112.250,W,1.0,,010120,,*00").ToString());
            Assert.Equal(-(33 + 51.5 / 60), southWest.Latitude.TotalDegrees, 9);
            Assert.Equal(-(151 + 12.25 / 60), southWest.Longitude.TotalDegrees, 9);
            // A sentence built from a position with a negative latitude must write the S
            // hemisphere field.
            Assert.Contains(",S,", new NmeaGPSRMC(new GPSPosition(southWest.Latitude, southWest.Longitude, DateTime.Today, 0, double.NaN, true)).ToString());

            // GPSPosition has its own text form, which must round-trip the longitude to twelve
            // places.
            GPSPosition parsed = GPSPosition.Parse(new GPSPosition(southWest.Latitude, southWest.Longitude, DateTime.Today, 0, 0, true).ToString());
            Assert.Equal(southWest.Longitude.TotalDegrees, parsed.Longitude.TotalDegrees, 12);

            // Between 0 and -1 degrees the whole degrees are 0: the letter follows the sign.
            GPSPosition nearZero = new GPSPosition(GPSCoordinate.FromDegrees(-0.5), GPSCoordinate.FromDegrees(-0.704), DateTime.Today, 0, 0, true);
            // -0.704 degrees is 0 whole degrees and 0.704 × 60 = 42.24 minutes; with no negative
            // whole part to carry the sign, the hemisphere letter alone must carry it, in both RMC
            // and GGA.
            NmeaGPSRMC rmcNearZero = NmeaGPSRMC.Parse(new NmeaGPSRMC(nearZero).ToString());
            NmeaGPGGA ggaNearZero = NmeaGPGGA.Parse(new NmeaGPGGA(nearZero).ToString());
            Assert.Equal(-0.5, rmcNearZero.Latitude.TotalDegrees, 9);
            Assert.Equal(-0.704, rmcNearZero.Longitude.TotalDegrees, 9);
            Assert.Equal(-0.5, ggaNearZero.Latitude.TotalDegrees, 9);
            Assert.Equal(-0.704, ggaNearZero.Longitude.TotalDegrees, 9);
        }
    }

    public class LapTimerTests
    {
        /// <summary>
        /// Builds a timer on the receiver with the first gate named Start and the rest T1, T2 and
        /// so on, in the order given; those names come back in the split and log assertions.
        /// </summary>
        static GpsLapTimer Timer(GpsReceiver gps, params GPSPosition[] gates)
        {
            GpsLapTimer timer = new GpsLapTimer(gps);
            for (int i = 0; i < gates.Length; i++)
            {
                timer.AddGate(i == 0 ? "Start" : "T" + i, gates[i]);
            }
            return timer;
        }

        [Fact]
        public void CrossingsCompleteInterpolatedLaps()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            // One gate at angle 0 of the recorded circuit, so each lap crosses it once.
            GpsLapTimer timer = Timer(gps, Recording.At(0, Recording.Start));
            Gate gate = timer.GetGate(0);
            List<bool> passed = new List<bool>();
            gate.HasBeenPassedChanged += delegate { passed.Add(gate.HasBeenPassed); };
            List<TimeSpan> finishes = new List<TimeSpan>();
            timer.SplitTimeChanged += delegate
            {
                // Zero accumulated values are skipped, so only finishing times are kept; the last
                // assertion expects them to equal the run lap times in order.
                if (timer.SplitTime.Accumulated != TimeSpan.Zero)
                    finishes.Add(timer.SplitTime.Accumulated);
            };
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(75, Recording.Start)));

            // 75 one-second fixes give three complete runs, each one lap long.
            Assert.Equal(3, timer.NumberOfRuns);
            foreach (CircuitRun run in timer.Runs)
            {
                Assert.Equal(Recording.LapSeconds, run.LapTime.TotalSeconds, 1);
            }
            // Fixes fall on whole seconds, so a non-zero millisecond part shows the crossing time
            // was interpolated between two fixes.
            Assert.NotEqual(0, timer.LastCompletedRun.Start.Passed.Millisecond);
            // The gate's passed flag changed only once, to true, across all laps.
            Assert.Equal(new[] { true }, passed);
            Assert.Equal(timer.Runs.Select(r => r.LapTime), finishes);
        }

        [Fact]
        public void EndedSessionLeavesNothingToTheNext()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            GpsLapTimer timer = Timer(gps, Recording.At(0, Recording.Start));
            List<string> events = new List<string>();
            timer.InSessionChanged += delegate { events.Add("InSession " + timer.InSession); };
            timer.CurrentRunChanged += delegate { events.Add("Run " + (timer.CurrentRun != null)); };
            List<bool> connected = new List<bool>();
            timer.GpsConnectedChanged += delegate { connected.Add(timer.GpsConnected); };
            timer.StartSession();
            // The session ends just before the gate and the next starts just after it.
            Recording.Replay(gps, Recording.Write(Recording.Sentences(3, Recording.Start)));
            // Ending the session drops the current run and then leaves the session, which the
            // events list records in that order.
            timer.EndSession();
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(7, Recording.Start).Skip(8)));

            // No crossing happened in the second session, so its new run exists but is not
            // running.
            Assert.False(timer.CurrentRun.IsRunning);
            // Starting a session creates the run before InSession turns true, and ending one
            // clears the run before InSession turns false.
            Assert.Equal(new[] { "Run True", "InSession True", "Run False", "InSession False", "Run True", "InSession True" }, events);
            Assert.Contains(true, connected);
            // The receiver disconnects at the end of each replay, and the timer passes that on.
            Assert.False(connected.Last());
        }

        [Fact]
        public void SplitGateGivesSplit()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            // A second gate at angle pi, half way round, becomes a split gate.
            GpsLapTimer timer = Timer(gps, Recording.At(0, Recording.Start), Recording.At(Math.PI, Recording.Start));
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(50, Recording.Start)));

            CircuitRun run = timer.LastCompletedRun;
            Assert.Equal(3, run.NumberOfSplits);
            // Of the run's three split times, index 1 belongs to the T1 split gate.
            SplitTime split = run.Splits.ElementAt(1);
            Assert.Equal(GateType.Split, split.Gate.GateType);
            // Half way round takes half a lap time.
            Assert.Equal(Recording.LapSeconds / 2, split.Accumulated.TotalSeconds, 1);
        }

        [Fact]
        public void SprintRunsFromStartToFinish()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            GpsLapTimer timer = Timer(gps, Recording.At(0, Recording.Start), Recording.At(Math.PI, Recording.Start));
            // Set before the session, so the second gate is the finish and each run goes from the
            // start gate to it.
            timer.IsSprintRace = true;
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(50, Recording.Start)));

            Assert.Equal(GateType.Finish, timer.GetGate(1).GateType);
            Assert.Equal(2, timer.NumberOfRuns);
            // Each sprint covers half the circuit, so it takes half a lap time.
            Assert.Equal(Recording.LapSeconds / 2, timer.LastCompletedRun.LapTime.TotalSeconds, 1);

            timer.EndSession();
            timer.AddGate("T2", Recording.At(Math.PI / 2, Recording.Start));
            // With a third gate added, only the last gate is the finish and the middle one becomes
            // a split.
            Assert.Equal(new[] { GateType.Start, GateType.Split, GateType.Finish }, timer.Gates.Select(g => g.GateType).ToArray());
            // Leaving sprint mode makes the first gate a combined start and finish and every other
            // gate a split.
            timer.IsSprintRace = false;
            Assert.Equal(new[] { GateType.StartFinish, GateType.Split, GateType.Split }, timer.Gates.Select(g => g.GateType).ToArray());
        }

        [Fact]
        public void GateDirectionDecidesWhichCrossingsCount()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            GPSPosition gate = Recording.At(0, Recording.Start);
            // With heading 180 the recorded car crosses against the gate's direction, so no run
            // starts.
            gate.Heading = 180;
            GpsLapTimer timer = Timer(gps, gate);
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(50, Recording.Start)));

            Assert.Equal(0, timer.NumberOfRuns);
            Assert.False(timer.CurrentRun.IsRunning);

            // A gate moved to a new position and heading is crossed there.
            timer.EndSession();
            // A fresh position from Recording.At replaces the one with heading 180, and with it
            // crossings count again.
            timer.GetGate(0).Position = Recording.At(0, Recording.Start);
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(50, Recording.Start)));
            Assert.Equal(2, timer.NumberOfRuns);

            // The car heads 17 degrees right of east and the gate 10 degrees left of it: the two
            // directions lie on either side of the zero angle.
            gate = Recording.At(-Math.PI / 2 - 0.3, Recording.Start);
            gate.Heading = 80;
            timer = Timer(gps, gate);
            timer.StartSession();
            Recording.Replay(gps, Recording.Write(Recording.Sentences(50, Recording.Start)));
            // The crossing still counts although the two headings lie on either side of zero
            // degrees.
            Assert.Equal(1, timer.NumberOfRuns);
        }
    }

    public class LapLoggerTests
    {
        [Fact]
        public void CompletedRunsBecomeLoggedLaps()
        {
            GpsReceiver gps = new GpsReceiver(new Container());
            GpsLapTimer timer = new GpsLapTimer(gps);
            timer.AddGate("Start", Recording.At(0, Recording.Start));
            timer.AddGate("T1", Recording.At(Math.PI, Recording.Start));
            // A fresh directory under the temp path, so the logger begins with no earlier laps.
            FileInfo log = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "laps.xml"));
            LapLogger logger = new LapLogger(new Container());
            logger.LogFileInfo = log;
            ServiceSite site = new ServiceSite();
            // The logger finds the timer through its site's ILapTimer service, not through a
            // constructor argument.
            site.Services[typeof(ILapTimer)] = timer;
            logger.Site = site;
            logger.BeginLogging();
            // Logging begun again keeps one writer on the log.
            logger.BeginLogging();
            // Built before any lap is logged, this navigator follows the log as laps are added.
            LapNavigator live = new LapNavigator(logger);
            timer.StartSession();
            // The recording ends after the split gate of a fourth lap.
            Recording.Replay(gps, Recording.Write(Recording.Sentences(80, Recording.Start)));
            // Disposing ends logging; the reload below shows the laps were left in the file.
            logger.Dispose();

            // The live navigator sits on the unfinished fourth lap's first split, T1.
            Assert.Equal("T1", live.CurrentSplit.Name);
            Assert.Equal(0, live.SplitIndex);
            Assert.Equal(3, logger.NumberOfLaps);
            // Laps are numbered from 1, while the indexer starts at 0.
            Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => logger[i].Number));
            Assert.Equal(Enumerable.Range(0, 3).Min(i => logger[i].LapTime), logger.FastestLap.LapTime);
            Assert.Equal("T1", logger[0].Splits[0].Name);

            LapLogger reloaded = new LapLogger();
            reloaded.LogFileInfo = log;
            // A logger without a timer can still read a log written earlier.
            reloaded.LoadLapLog();
            Assert.Equal(3, reloaded.NumberOfLaps);
            Assert.Equal(logger.FastestLap.LapTime, reloaded.FastestLap.LapTime);
            Assert.Equal(logger[2].Finish.Passed, reloaded[2].Finish.Passed);

            LapNavigator navigator = new LapNavigator(reloaded);
            // A new navigator starts on the last lap.
            Assert.Same(reloaded[2], navigator.CurrentLap);
            // Out-of-range split indexes are clamped: -1 selects the lap's start and 5 its finish.
            navigator.SplitIndex = -1;
            Assert.Same(reloaded[2].Start, navigator.CurrentSplit);
            navigator.SplitIndex = 5;
            Assert.Same(reloaded[2].Finish, navigator.CurrentSplit);
            // A lap index below zero goes to the first lap, and the split index, still past the
            // end, keeps selecting that lap's finish.
            navigator.LapIndex = -3;
            Assert.Same(reloaded[0], navigator.CurrentLap);
            Assert.Same(reloaded[0].Finish, navigator.CurrentSplit);
        }
    }
}
