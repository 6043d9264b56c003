/*
 * Runs the whole program in-process through its main form and checks behaviour end to end. App
 * subclasses FormMain: it sets the power registry values once, and it answers every message box
 * with a polling timer on the UI thread while recording each box's caption and text. A test starts
 * an App, usually from cleared settings, and feeds it GPS fixes by pointing the receiver's port
 * configuration at a recorded file. It then clicks named controls or sends keys, pumping the
 * message loop until a condition holds or a time limit passes. Every test ends with Stop, which
 * closes the form and removes the trace listeners each FormMain adds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cydania.Diagnostics;
using Cydania.Gps;
using Cydania.GUI.WindowsMobile;
using Cydania.iLap;
using Cydania.iLap.WindowsMobile.Controls;
using Cydania.iLap.WindowsMobile.Controls.Light;
using Cydania.LapTimer;
using iLap;
using iLap.WindowsMobile;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Xunit;
using ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation;

namespace iLap.Tests
{
    /// <summary>
    /// The program as Program.Main builds it, with a timer that answers its message boxes.
    /// </summary>
    class App : FormMain
    {
        /// <summary>
        /// Holds one "caption: message" entry per message box the answerer closed, in the order
        /// they appeared.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        private System.Windows.Forms.Timer answerer;

        static App()
        {
            // The device's registry values that PowerManagement reads.
            string timeouts = @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts";
            // A static constructor runs once, before the first App, so the values exist before any
            // FormMain reads them.
            Registry.SetValue(timeouts, "BattSuspendTimeout", 180, RegistryValueKind.DWord);
            Registry.SetValue(timeouts, "ACSuspendTimeout", 0, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Removes the program's settings and its application data (lap log, current track). The
        /// values go, not the keys: Mono would later write a key still open into a deleted folder.
        /// </summary>
        public static void ClearSettings()
        {
            // Both hives are emptied because settings may sit under either; a missing key is
            // skipped.
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
                using (RegistryKey key = root.OpenSubKey(@"Software\Cydania", true))
                    if (key != null)
                        Empty(key);
            // The directory is deleted with all its contents; when it does not exist nothing
            // happens.
            DirectoryInfo data = new iLap.WindowsMobile.Settings().ApplicationDataDirectory;
            if (data.Exists)
                data.Delete(true);
        }

        static void Empty(RegistryKey key)
        {
            foreach (string name in key.GetValueNames())
                key.DeleteValue(name);
            // Recurses depth first, clearing values at every level while leaving each key itself
            // in place.
            foreach (string name in key.GetSubKeyNames())
                using (RegistryKey subKey = key.OpenSubKey(name, true))
                    Empty(subKey);
        }

        public App()
        {
            // Every message box this App meets is answered OK, which includes accepting the
            // licence.
            answerer = Answerer(Dialogs, () => DialogResult.OK);
        }

        /// <summary>
        /// A timer on this thread that notes each message box shown and closes it with the answer.
        /// </summary>
        public static System.Windows.Forms.Timer Answerer(List<string> dialogs, Func<DialogResult> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // A Windows Forms timer ticks on the thread that created it, and a modal box runs its
            // own message loop, so the tick fires while ShowDialog is still waiting.
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The list is copied first because setting DialogResult closes the box, which
                // changes OpenForms during the loop.
                foreach (FrmMsgBox box in Application.OpenForms.OfType<FrmMsgBox>().Where(f => f.Visible).ToList())
                {
                    dialogs.Add(box.Caption + ": " + box.Message);
                    box.DialogResult = answer();
                }
            };
            timer.Start();
            return timer;
        }

        public GpsReceiver Gps { get { return (GpsReceiver)GetService(typeof(IGpsReceiver)); } }
        public IScreen Active { get { return ActiveScreen; } }

        public void Replay(string recording)
        {
            SerialPortConfig config = new SerialPortConfig();
            config.PortName = recording;
            // Both are set on the receiver itself; the port name is the recording's path rather
            // than a device name.
            Gps.SimulationRate = 5;
            Gps.PortConfiguration = config;
        }

        public void Click(string name)
        {
            Click(this, name);
            // The 100 ms pump lets work the click posted run before the caller checks the result.
            Pump(() => false, 100);
        }

        public static void Click(Control root, string name)
        {
            // Find searches nested controls too; First throws when no control of that name is
            // visible, and hidden screens with the same button names are skipped.
            Control control = root.Controls.Find(name, true).First(c => c.Visible);
            // OnClick is protected, so it is reached by reflection; it raises Click exactly as a
            // tap would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Delivers the key as Windows Forms does: WM_KEYDOWN and WM_KEYUP through the focused
        /// control's PreProcessMessage, then to the control itself when that does not take it.
        /// </summary>
        public void Key(Keys key)
        {
            Control focused = this;
            // Follows ActiveControl down through nested containers to the innermost control that
            // holds focus.
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            foreach (int message in new[] { 0x100, 0x101 })
            {
                // The key code goes in WParam, and LParam stays zero.
                Message m = Message.Create(focused.Handle, message, (IntPtr)(int)key, IntPtr.Zero);
                if (!focused.PreProcessMessage(ref m))
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focused, new object[] { m });
            }
            Pump(() => false, 100);
        }

        public static bool Pump(Func<bool> until, int milliseconds)
        {
            // Example: with 300 ms and a condition that never holds, the loop runs roughly 30
            // rounds of DoEvents and a 10 ms sleep, then returns false.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The condition is checked once more, so a state reached in the last round still
            // counts as success.
            return until();
        }

        public void Stop()
        {
            answerer.Stop();
            // The guard lets Stop run twice, once inside a test and again from its finally block.
            if (!IsDisposed)
            {
                Close();
                Dispose();
            }
            // Each FormMain adds a debug log listener, as a program start does once.
            foreach (DailyLogFileTraceListener listener in System.Diagnostics.Trace.Listeners.OfType<DailyLogFileTraceListener>().ToList())
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
                listener.Close();
            }
        }
    }

    public class FormMainTests
    {
        /// <summary>
        /// Starts the program from clear settings, or, for a restart, with those it has kept.
        /// </summary>
        static App Start(string recording, bool restart = false)
        {
            // A restart keeps the registry values and application data that the previous run left.
            if (!restart)
                App.ClearSettings();
            App app = new App();
            if (recording != null)
                app.Replay(recording);
            app.Show();
            // 300 ms of pumping lets the startup dialogs and the first screen appear before the
            // test acts.
            App.Pump(() => false, 300);
            return app;
        }

        [Fact]
        public void FirstStartAsksForTheLicence()
        {
            // Cleared settings mean the licence has never been accepted.
            App.ClearSettings();
            // Program.Main, on a thread of its own as in a process of its own, returns once the
            // refused licence has closed the program.
            List<string> dialogs = new List<string>();
            Exception thrown = null;
            Thread program = new Thread(() =>
            {
                // The answerer must be made on the program's own thread, so that its timer ticks
                // in that thread's message loop; Cancel refuses the licence.
                System.Windows.Forms.Timer answerer = App.Answerer(dialogs, () => DialogResult.Cancel);
                try
                {
                    // The entry point is called with a null argument array, which only works for a
                    // Main that takes no parameters.
                    typeof(FormMain).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    thrown = e.InnerException;
                }
                answerer.Stop();
            });
            // Windows Forms needs a single-threaded apartment on the thread that runs the message
            // loop.
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            Assert.True(program.Join(10000));
            Assert.Null(thrown);
            // Single also proves that no other box appeared before the program closed.
            Assert.StartsWith("Accept?", dialogs.Single());

            App app = Start(null, restart: true);
            try
            {
                Assert.IsType<MainMenuScreen>(app.Active);
                // The licence refused on the first run is still unaccepted, so it is asked again,
                // and App's OK now accepts it.
                Assert.StartsWith("Accept?", app.Dialogs.Single());
                app.Stop();
                app = Start(null, restart: true);
                // Once accepted, the acceptance persists, so the next restart shows no box at all.
                Assert.Empty(app.Dialogs);
                Assert.IsType<MainMenuScreen>(app.Active);
                Assert.True(app.Visible);
            }
            finally
            {
                app.Stop();
            }
        }

        static DateTime BuildDate
        {
            get { return new iLap.WindowsMobile.Settings().ApplicationBuildDate; }
        }

        /// <summary>
        /// The fixes carry noon of the given day, and these tests rely on that date, not the
        /// machine clock, deciding the trial's state.
        /// </summary>
        static string Dated(DateTime day)
        {
            return Recording.Write(Recording.Sentences(300, day.Date.AddHours(12)));
        }

        [Fact]
        public void ExpiredTrialRefusesTheLapTimer()
        {
            // The trial tests need a valid position before the lap timer is tried, hence the wait
            // for a fix.
            App app = Start(Dated(BuildDate.AddDays(100)));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                app.Click("buttonLapTimer");
                // 100 days after the build date is past the trial, so the lap timer is refused and
                // the menu stays on screen.
                Assert.Contains(app.Dialogs, d => d.StartsWith("Trial Period Expired"));
                Assert.IsType<MainMenuScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void TrialWarnsInItsLastDays()
        {
            App app = Start(Dated(BuildDate.AddDays(70)));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                app.Click("buttonLapTimer");
                // At 70 days after the build date, " 17 days" left matches an 87-day trial counted
                // from the build date; after the warning the lap timer still opens.
                Assert.Contains(app.Dialogs, d => d.StartsWith("Trial Expires Soon") && d.Contains(" 17 days"));
                Assert.IsType<Cydania.iLap.WindowsMobile.Controls.Light.LTSessionScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void TrialPeriodRules()
        {
            TrialPeriod trial = new TrialPeriod();
            trial.Duration = TimeSpan.FromDays(87);
            trial.PrewarningDuration = TimeSpan.FromDays(25);
            trial.Start = new DateTime(2026, 1, 1, 15, 0, 0);
            // The current time is 86 days and 8 hours after the start. A plain Start plus Duration
            // minus CurrentDate would leave 16 hours and 0 whole days, so expecting 1 pins
            // TrialPeriod's own way of counting days.
            trial.CurrentDate = new DateTime(2026, 3, 28, 23, 0, 0);
            Assert.False(trial.HasExpired);
            Assert.True(trial.IsPrewarningActive);
            Assert.Equal(1, trial.TimeRemaining.Days);
            trial.CurrentDate = trial.End;
            Assert.True(trial.HasExpired);
            // 26 days before the end lies one day outside the 25-day prewarning window.
            trial.CurrentDate = trial.End.AddDays(-26);
            Assert.False(trial.IsPrewarningActive);
        }

        [Fact]
        public void ScreensOpenFromTheMenusAndGoBack()
        {
            App app = Start(null);
            try
            {
                app.Click("buttonSettings");
                Assert.IsType<SettingsScreen>(app.Active);
                app.Click("buttonGps");
                Assert.IsType<GpsSettingsScreen>(app.Active);
                string recording = Dated(DateTime.UtcNow);
                // The port box is given the recording's path, and leaving the screen must store it
                // in the settings key.
                app.Controls.Find("cmbPort", true)[0].Text = recording;
                app.Click("buttonExit");
                Assert.IsType<SettingsScreen>(app.Active);
                Assert.Equal(recording, SerialPortConfig.CreateFrom(new iLap.WindowsMobile.Settings().SerialPortConfigKey).PortName);
                app.Click("btnGeneralSettings");
                Assert.IsType<GeneralSettingsScreen>(app.Active);
                app.Click("buttonExit");
                app.Click("btnTrackLogSettings");
                Assert.IsType<TrackLogSettingsScreen>(app.Active);
                app.Click("buttonExit");
                app.Click("buttonExit");
                Assert.IsType<MainMenuScreen>(app.Active);
                app.Click("buttonAbout");
                Assert.IsType<AboutScreen>(app.Active);
                // This key code, sent to the About screen, returns to the main menu.
                app.Key((Keys)0xC4);
                Assert.IsType<MainMenuScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }

            // The restart keeps that stored port, so the receiver reaches a fix from the recording
            // without further setup.
            app = Start(null, restart: true);
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                Assert.EndsWith(".nmea", app.Gps.PortConfiguration.PortName);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void ArrowKeysMoveBetweenMenuButtons()
        {
            App app = Start(null);
            try
            {
                Control lapTimer = app.Controls.Find("buttonLapTimer", true)[0];
                Control about = app.Controls.Find("buttonAbout", true)[0];
                // Right must move focus from the left button to the right one, and Return must act
                // on the focused button.
                lapTimer.Focus();
                app.Key(Keys.Right);
                Assert.True(about.Focused);
                app.Key(Keys.Return);
                Assert.IsType<AboutScreen>(app.Active);
                app.Key((Keys)0xC4);
                Assert.IsType<MainMenuScreen>(app.Active);
                about.Focus();
                app.Key(Keys.Left);
                Assert.True(lapTimer.Focused);
            }
            finally
            {
                app.Stop();
            }
        }

        static string Label(Control parent, string name)
        {
            return ((ShadowedLabel)parent.Controls.Find(name, true)[0]).LabelText;
        }

        static ILapTimer LapTimer(App app)
        {
            return (ILapTimer)app.GetService(typeof(ILapTimer));
        }

        /// <summary>
        /// Times three laps of a recording on the lap-time screen, over a start gate and a split gate.
        /// </summary>
        static ILapManager LogLaps(App app)
        {
            // The two gates are placed at different points of the recording's path, so each lap is
            // split once.
            ILapManager laps = (ILapManager)app.GetService(typeof(ILapManager));
            LapTimer(app).AddGate("Start", Recording.At(0, Recording.Start));
            LapTimer(app).AddGate("T1", Recording.At(Math.PI, Recording.Start));
            app.NavigateTo("HorizontalLapTime");
            app.Replay(Recording.Write(Recording.Sentences(75, Recording.Start)));
            app.Gps.BeginStartReception();
            // Waits until three laps are counted and the receiver has disconnected at the end of
            // the file, giving up after 10 s.
            Assert.True(App.Pump(() => laps.NumberOfLaps == 3 && app.Gps.Status == GpsStatus.Disconnected, 10000));
            return laps;
        }

        [Fact]
        public void ArrowKeysBrowseLapsAndSplits()
        {
            App app = Start(null);
            try
            {
                LogLaps(app);
                Control screen = (Control)app.Active;
                Assert.Equal("3/3", Label(screen, "lblNrOfLaps"));

                app.Key(Keys.Up);
                // Up steps back to the previous lap, and the gate shown becomes that lap's finish.
                Assert.Equal("2/3", Label(screen, "lblNrOfLaps"));
                Assert.StartsWith("00:20.", Label(screen, "lblCurrentLapTime"));
                Assert.Equal("Finish", Label(screen, "lblGateName"));
                // Left steps back within the same lap to the split gate, and the lap counter stays
                // put.
                app.Key(Keys.Left);
                Assert.Equal("T1", Label(screen, "lblGateName"));
                Assert.Equal("2/3", Label(screen, "lblNrOfLaps"));

                // The clock stops with the closed program.
                ShadowedLabel clock = (ShadowedLabel)screen.Controls.Find("lblCurrentTime", true)[0];
                app.Stop();
                string stopped = clock.LabelText;
                // The loop keeps pumping, so any timer still alive after Stop would have updated
                // the label within 1.2 s.
                App.Pump(() => false, 1200);
                Assert.Equal(stopped, clock.LabelText);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void NewSessionConfirmsClearingLapsAndSavingTheTrack()
        {
            App app = Start(null);
            try
            {
                ILapManager laps = LogLaps(app);
                app.Click("buttonExit");
                app.Click("buttonLapTimer");
                app.Click("btnNewSession");
                Assert.Equal("Clear Old Session?", Label((Control)app.Active, "lblTitle"));
                // Answering No keeps the session and its three laps.
                app.Click("btnNo");
                Assert.IsType<LTSessionScreen>(app.Active);
                Assert.Equal(3, laps.NumberOfLaps);

                app.Click("btnNewSession");
                // Yes clears the laps; because the gates were added directly and never saved, the
                // program then offers to save the track.
                app.Click("btnYes");
                // The gates placed for the laps were never saved.
                Assert.Equal("Save Current Track?", Label((Control)app.Active, "lblTitle"));
                app.Click("btnNo");
                Assert.IsType<LTEditGatesScreen>(app.Active);
                Assert.Equal(0, laps.NumberOfLaps);
                // Declining the save still clears the gates and leads to the gate editor.
                Assert.Equal(0, LapTimer(app).NumberOfGates);

                LapTimer(app).AddGate("Start", Recording.At(0, Recording.Start));
                // Returning to the lap timer with a fresh gate and starting a new session without
                // laps goes straight to the save question.
                app.NavigateTo("LapTimer");
                app.Click("btnNewSession");
                Assert.Equal("Save Current Track?", Label((Control)app.Active, "lblTitle"));
                app.Click("btnYes");
                Assert.IsType<SaveTrackScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void EditGatesPlacesGatesAtTheCurrentPosition()
        {
            App app = Start(Dated(DateTime.UtcNow));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                app.Click("buttonLapTimer");
                app.Click("btnNewSession");
                Control screen = (Control)app.Active;
                Assert.IsType<LTEditGatesScreen>(screen);
                Assert.Equal("None", Label(screen, "lblNrOfGates"));

                GPSPosition here = app.Gps.Position;
                app.Click("btnAddGate");
                // Same checks identity: the gate keeps the very position object the receiver
                // reported, not a copy.
                Assert.Same(here, LapTimer(app).GetGate(0).Position);
                Assert.Equal(here.Heading, LapTimer(app).GetGate(0).Heading, 9);
                app.Click("btnAddGate");
                Assert.Equal(new[] { "Start", "T1" }, LapTimer(app).Gates.Select(g => g.Name));
                // Gates are named Start, then T1, T2 and so on, and the label already names the
                // gate the next click will add.
                Assert.Equal("Next Gate: T2", Label(screen, "lblNextGate"));
                app.Click("btnRemoveGate");
                Assert.Equal("Start", LapTimer(app).Gates.Single().Name);
                // Removing takes the last gate added, leaving only Start.
                Assert.Equal("1", Label(screen, "lblNrOfGates"));
                app.Click("btnDone");
                Assert.IsType<HorizontalLapTimeScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void LandscapeIsKeptAndTheKeyboardToggles()
        {
            // A different orientation is set before start so that the program's own change to
            // landscape can be seen.
            SystemSettings.ScreenOrientation = ScreenOrientation.Angle270;
            App app = Start(null);
            try
            {
                Assert.Equal(ScreenOrientation.Angle90, SystemSettings.ScreenOrientation);
                // The keyboard panel is a private field of FormMain, read by reflection.
                InputPanel keyboard = (InputPanel)typeof(FormMain).GetField("inputPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
                app.Click("buttonSettings");
                app.Click("buttonGps");
                app.Click("btnSoftKbd");
                Assert.True(keyboard.Enabled);
                app.Click("btnSoftKbd");
                Assert.False(keyboard.Enabled);
            }
            finally
            {
                app.Stop();
            }
            // Closing the program must put back the orientation it found at start.
            Assert.Equal(ScreenOrientation.Angle270, SystemSettings.ScreenOrientation);
        }

        [Fact]
        public void DebugLogHoldsTheStartAndTracedErrors()
        {
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "iLap", "logs",
                DateTime.Today.ToString("yyyy-MM-dd") + " - iLap.log");
            Func<string> text = () =>
            {
                // The listener still holds the file open for writing, so it is read with ReadWrite
                // sharing.
                using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            };
            App app = Start(null);
            try
            {
                // The default port, COM1, does not exist here.
                Assert.True(App.Pump(() => text().Contains("GPS reception on COM1 failed."), 5000));
            }
            finally
            {
                app.Stop();
            }
            Assert.Matches(@"\]: INFO - ========== Application Startup ==========", text());
            Assert.Matches(@"\]: ERROR - GPS reception on COM1 failed\.: System\.", text());
            // The shutdown line is written only as the program closes, so it is checked after
            // Stop.
            Assert.Contains("INFO - ========== Application Shutdown ==========", text());
        }

        [Fact]
        public void GpsButtonShowsTheReceiversStatus()
        {
            List<string> lines = Recording.Sentences(300, DateTime.UtcNow);
            // This sentence is put ahead of the recorded fixes so the receiver holds its data when
            // the status dialog reads it.
            lines.Insert(0, "$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39");
            App app = Start(Recording.Write(lines));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                string shown = null, expected = null;
                System.Windows.Forms.Timer reader = new System.Windows.Forms.Timer { Interval = 50 };
                reader.Tick += delegate
                {
                    GpsStatusScreen dialog = Application.OpenForms.OfType<GpsStatusScreen>().FirstOrDefault(f => f.Visible);
                    // The guard makes the timer read the dialog only once, on the first tick that
                    // finds it visible.
                    if (dialog == null || shown != null)
                        return;
                    shown = string.Join("|", Enumerable.Range(0, 5).Select(i => Label(dialog, "lblValue" + i)));
                    GPSPosition position = app.Gps.Position;
                    // The expected text is built at the same moment, from the position the
                    // receiver holds while the dialog shows it.
                    expected = "Connected|ThreeDimensional|8|2.5|" + position.Latitude.TotalDegrees.ToString("F6") + " " + position.Longitude.TotalDegrees.ToString("F6");
                    App.Click(dialog, "btnOK");
                };
                reader.Start();
                // The dialog is modal: the click returns once its OK has closed it.
                app.Click("buttonGpsStatus");
                reader.Stop();
                Assert.Equal(expected, shown);
                Assert.Empty(Application.OpenForms.OfType<GpsStatusScreen>());
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void TrackLoggerWritesFastFixesUpToTheSizeLimit()
        {
            // A fresh GUID folder keeps the log apart from earlier runs; it does not exist yet.
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "track.nmea");
            App.ClearSettings();
            iLap.WindowsMobile.Settings settings = new iLap.WindowsMobile.Settings();
            settings.TrackLogFile = new FileInfo(log);
            settings.TrackLoggingEnabled = true;
            // Settings are written after clearing and before start, and the restart flag keeps
            // Start from clearing them again.
            settings.LoggingLowerSpeedThreshold = 5;
            settings.MaxTrackLogFileSize = 1;
            List<string> lines = new List<string>();
            for (int t = 0; t < 80; t++)
            {
                GPSPosition p = Recording.At(t * 0.3, Recording.Start.AddSeconds(t));
                // The first five fixes move slowly and the remaining 75 fast.
                p.Speed = t < 5 ? 7 : 29;
                lines.Add(new Cydania.Gps.Nmea.NmeaGPGGA(p).ToString());
                lines.Add(new Cydania.Gps.Nmea.NmeaGPSRMC(p).ToString());
            }

            App app = Start(Recording.Write(lines), restart: true);
            try
            {
                // The wait needs two message boxes, the licence and the logging error, and the end
                // of the recording.
                Assert.True(App.Pump(() => app.Dialogs.Count > 1 && app.Gps.Status == GpsStatus.Disconnected, 10000));
                // The extra pump lets the logger finish writing before the file is read.
                App.Pump(() => false, 300);
            }
            finally
            {
                app.Stop();
            }

            // The licence is asked because settings were cleared; the second box is raised by the
            // logger itself.
            Assert.Equal(new[] { "Accept?", "Track Logging Error" }, app.Dialogs.Select(d => d.Split(':')[0]));
            string[] logged = File.ReadAllLines(log);
            int fixes = logged.Count(l => l.StartsWith("$GPRMC"));
            // The upper bound of 74, one below the 75 fast fixes, requires the size limit to have
            // cut the log short.
            Assert.InRange(fixes, 2, 74);
            Assert.Equal(fixes, logged.Count(l => l.StartsWith("$GPGGA")));
            // Field 7 of an RMC sentence is the speed over ground, so every logged fix must come
            // from the fast stretch and none of the five slow ones.
            Assert.All(logged.Where(l => l.StartsWith("$GPRMC")), l => Assert.Equal("29.00", l.Split(',')[7]));
        }
    }
}
