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
using Cydania.iLap.WindowsMobile.Controls;
using iLap;
using iLap.WindowsMobile;
using Microsoft.Win32;
using Xunit;

namespace iLap.Tests
{
    /// <summary>
    /// The program as Program.Main builds it, with a timer that answers its message boxes.
    /// </summary>
    class App : FormMain
    {
        public readonly List<string> Dialogs = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        private System.Windows.Forms.Timer answerer;

        static App()
        {
            // The device's registry values that PowerManagement reads.
            string timeouts = @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts";
            Registry.SetValue(timeouts, "BattSuspendTimeout", 180, RegistryValueKind.DWord);
            Registry.SetValue(timeouts, "ACSuspendTimeout", 0, RegistryValueKind.DWord);
        }

        public static void ClearSettings()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Cydania", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Cydania", false);
        }

        public App()
        {
            answerer = Answerer(Dialogs, () => Answer);
        }

        /// <summary>
        /// A timer on this thread that notes each message box shown and closes it with the answer.
        /// </summary>
        public static System.Windows.Forms.Timer Answerer(List<string> dialogs, Func<DialogResult> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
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
            Gps.SimulationRate = 5;
            Gps.PortConfiguration = config;
        }

        public void Click(string name)
        {
            Control control = Controls.Find(name, true).First(c => c.Visible);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            Pump(() => false, 100);
        }

        /// <summary>
        /// Delivers the key as Windows Forms does: WM_KEYDOWN and WM_KEYUP through the focused
        /// control's PreProcessMessage, then to the control itself when that does not take it.
        /// </summary>
        public void Key(Keys key)
        {
            Control focused = this;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            foreach (int message in new[] { 0x100, 0x101 })
            {
                Message m = Message.Create(focused.Handle, message, (IntPtr)(int)key, IntPtr.Zero);
                if (!focused.PreProcessMessage(ref m))
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focused, new object[] { m });
            }
            Pump(() => false, 100);
        }

        public static bool Pump(Func<bool> until, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        public void Stop()
        {
            answerer.Stop();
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
        static App Start(DialogResult licenceAnswer, string recording)
        {
            App app = new App();
            app.Answer = licenceAnswer;
            if (recording != null)
                app.Replay(recording);
            app.Show();
            App.Pump(() => false, 300);
            app.Answer = DialogResult.OK;
            return app;
        }

        [Fact]
        public void FirstStartAsksForTheLicence()
        {
            App.ClearSettings();
            // Program.Main, on a thread of its own as in a process of its own, returns once the
            // refused licence has closed the program.
            List<string> dialogs = new List<string>();
            Exception thrown = null;
            Thread program = new Thread(() =>
            {
                System.Windows.Forms.Timer answerer = App.Answerer(dialogs, () => DialogResult.Cancel);
                try
                {
                    typeof(FormMain).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    thrown = e.InnerException;
                }
                answerer.Stop();
            });
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            Assert.True(program.Join(10000));
            Assert.Null(thrown);
            Assert.StartsWith("Accept?", dialogs.Single());

            App app = Start(DialogResult.OK, null);
            try
            {
                Assert.IsType<MainMenuScreen>(app.Active);
                Assert.StartsWith("Accept?", app.Dialogs.Single());
                app.Stop();
                app = Start(DialogResult.OK, null);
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

        static string Dated(DateTime day)
        {
            return Recording.Write(Recording.Sentences(300, day.Date.AddHours(12)));
        }

        [Fact]
        public void ExpiredTrialRefusesTheLapTimer()
        {
            App app = Start(DialogResult.OK, Dated(BuildDate.AddDays(100)));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                app.Click("buttonLapTimer");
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
            App app = Start(DialogResult.OK, Dated(BuildDate.AddDays(70)));
            try
            {
                Assert.True(App.Pump(() => app.Gps.HasValidPosition, 5000));
                app.Click("buttonLapTimer");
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
            trial.CurrentDate = new DateTime(2026, 3, 28, 23, 0, 0);
            Assert.False(trial.HasExpired);
            Assert.True(trial.IsPrewarningActive);
            Assert.Equal(1, trial.TimeRemaining.Days);
            trial.CurrentDate = trial.End;
            Assert.True(trial.HasExpired);
            trial.CurrentDate = trial.End.AddDays(-26);
            Assert.False(trial.IsPrewarningActive);
        }

        [Fact]
        public void ScreensOpenFromTheMenusAndGoBack()
        {
            App app = Start(DialogResult.OK, null);
            try
            {
                app.Click("buttonSettings");
                Assert.IsType<SettingsScreen>(app.Active);
                app.Click("buttonGps");
                Assert.IsType<GpsSettingsScreen>(app.Active);
                string recording = Dated(DateTime.UtcNow);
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
                app.Key((Keys)0xC4);
                Assert.IsType<MainMenuScreen>(app.Active);
            }
            finally
            {
                app.Stop();
            }

            app = Start(DialogResult.OK, null);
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

        static string Label(Control parent, string name)
        {
            return ((ShadowedLabel)parent.Controls.Find(name, true)[0]).LabelText;
        }

        [Fact]
        public void ArrowKeysBrowseLapsAndSplits()
        {
            App app = Start(DialogResult.OK, null);
            try
            {
                Cydania.LapTimer.ILapTimer timer = (Cydania.LapTimer.ILapTimer)app.GetService(typeof(Cydania.LapTimer.ILapTimer));
                Cydania.iLap.ILapManager laps = (Cydania.iLap.ILapManager)app.GetService(typeof(Cydania.iLap.ILapManager));
                laps.ClearLaps();
                timer.ClearGates();
                timer.AddGate("Start", Recording.At(0, Recording.Start));
                timer.AddGate("T1", Recording.At(Math.PI, Recording.Start));
                app.NavigateTo("HorizontalLapTime");
                Control screen = (Control)app.Active;
                app.Replay(Recording.Write(Recording.Sentences(75, Recording.Start)));
                app.Gps.BeginStartReception();
                Assert.True(App.Pump(() => laps.NumberOfLaps == 3 && app.Gps.Status == GpsStatus.Disconnected, 10000));
                Assert.Equal("3/3", Label(screen, "lblNrOfLaps"));

                app.Key(Keys.Up);
                Assert.Equal("2/3", Label(screen, "lblNrOfLaps"));
                Assert.StartsWith("00:20.", Label(screen, "lblCurrentLapTime"));
                Assert.Equal("Finish", Label(screen, "lblGateName"));
                app.Key(Keys.Left);
                Assert.Equal("T1", Label(screen, "lblGateName"));
                Assert.Equal("2/3", Label(screen, "lblNrOfLaps"));
            }
            finally
            {
                app.Stop();
            }
        }

        [Fact]
        public void DebugLogHoldsTheStartAndTracedErrors()
        {
            App.ClearSettings();
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "iLap", "logs",
                DateTime.Today.ToString("yyyy-MM-dd") + " - iLap.log");
            Func<string> text = () =>
            {
                using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            };
            App app = Start(DialogResult.OK, null);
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
            Assert.Contains("INFO - ========== Application Shutdown ==========", text());
        }

        [Fact]
        public void TrackLoggerWritesFastFixesUpToTheSizeLimit()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "track.nmea");
            iLap.WindowsMobile.Settings settings = new iLap.WindowsMobile.Settings();
            settings.TrackLogFile = new FileInfo(log);
            settings.TrackLoggingEnabled = true;
            settings.LoggingLowerSpeedThreshold = 5;
            settings.MaxTrackLogFileSize = 1;
            List<string> lines = new List<string>();
            for (int t = 0; t < 80; t++)
            {
                GPSPosition p = Recording.At(t * 0.3, Recording.Start.AddSeconds(t));
                p.Speed = t < 5 ? 7 : 29;
                lines.Add(new Cydania.Gps.Nmea.NmeaGPGGA(p).ToString());
                lines.Add(new Cydania.Gps.Nmea.NmeaGPSRMC(p).ToString());
            }

            App app = Start(DialogResult.OK, Recording.Write(lines));
            try
            {
                Assert.True(App.Pump(() => app.Dialogs.Count > 0 && app.Gps.Status == GpsStatus.Disconnected, 10000));
                App.Pump(() => false, 300);
            }
            finally
            {
                app.Stop();
            }

            Assert.Equal("Track Logging Error", app.Dialogs.Single().Split(':')[0]);
            string[] logged = File.ReadAllLines(log);
            int fixes = logged.Count(l => l.StartsWith("$GPRMC"));
            Assert.InRange(fixes, 2, 74);
            Assert.Equal(fixes, logged.Count(l => l.StartsWith("$GPGGA")));
            Assert.All(logged.Where(l => l.StartsWith("$GPRMC")), l => Assert.Equal("29.00", l.Split(',')[7]));
        }
    }
}
