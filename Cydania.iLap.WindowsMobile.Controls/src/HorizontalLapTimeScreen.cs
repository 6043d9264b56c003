/*
 * Shows lap timing in landscape as a screen. It takes its lap timer, lap manager, title bar, unit
 * conversion and settings services from its site. It then follows the lap manager's events live,
 * or lets the arrow keys browse earlier laps and splits through a LapNavigator. Setting Site
 * unhooks the old services, fetches new ones, builds the navigator and the knots-to-user-unit
 * conversion, and hooks events again. Activate expects a site that has supplied these services: it
 * selects the last lap's finish, fills the display and starts a timer session, and Deactivate ends
 * that session. The browsing flag decides whether the display flashes and whether start-gate
 * splits may overwrite the shown times.
 */
using Cydania.iLap.WindowsMobile;
using Cydania.LapTimer;
using Cydania.UnitConverter;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// Landscape screen whose live state comes from site services, and whose browse position is
    /// held by the navigator and the browsing flag.
    /// </summary>
    public class HorizontalLapTimeScreen : UserControl, IScreen
    {
        private IContainer components;
        private LandscapeLapTimerDisplay lapTimerDisplay;
        private TitleBar titleBar1;

        /// <summary>
        /// All service fields are filled only by the Site setter and stay null until the control is
        /// sited.
        /// </summary>
        private IScreenController screenController;
        private ILapTimer lapTimer;
        private ILapManager lapManager;
        /// <summary>
        /// Built fresh from the lap manager on each siting, and closed and dropped when the screen
        /// leaves a site.
        /// </summary>
        private LapNavigator lapNavigator;
        private ITitleBar titleBar;
        private IUnitConversionSystem conversionSystem;
        /// <summary>
        /// Converts speeds from knots into the unit named by settings.SpeedUnit; it stays null
        /// without a conversion system or settings, and speeds are then shown unconverted.
        /// </summary>
        private IUnitConversion knotsToUserSpeedUnitConversion;
        private ISettings settings;

        /// <summary>
        /// The delegates are created once, so that subscribing and unsubscribing use the same
        /// instances.
        /// </summary>
        private LapStartedEventHandler lapManagerLapStartedHandler;
        private SplitPassedEventHandler lapManagerSplitPassedHandler;
        private LapCompletedEventHandler lapManagerLapCompletedHandler;
        private LapManagerEventHandler lapManagerLapsClearedHandler;
        private LapNavigator.CurrentSplitChangedEventHandler lapNavigatorCurrentSplitChangedHandler;
        private SettingChangedHandler settingsChangedHandler;

        /// <summary>
        /// True while the user steps through recorded laps or splits. False while the screen
        /// follows live timing.
        /// </summary>
        protected bool isBrowsing;

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the service subscriptions are released
            // through the Site setter.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HorizontalLapTimeScreen));
            this.lapTimerDisplay = new Cydania.iLap.WindowsMobile.Controls.LandscapeLapTimerDisplay();
            this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
            this.SuspendLayout();
            // 
            // lapTimerDisplay
            // 
            this.lapTimerDisplay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.lapTimerDisplay.CurrentLapNumber = 0;
            this.lapTimerDisplay.ElapsedTime = System.TimeSpan.Parse("00:00:00");
            this.lapTimerDisplay.FlashOnTimeUpdate = true;
            this.lapTimerDisplay.GateName = "-";
            this.lapTimerDisplay.LapTime = System.TimeSpan.Parse("00:00:00");
            this.lapTimerDisplay.Location = new System.Drawing.Point(0, 30);
            this.lapTimerDisplay.Name = "lapTimerDisplay";
            this.lapTimerDisplay.NumberOfLaps = 0;
            this.lapTimerDisplay.Size = new System.Drawing.Size(320, 180);
            this.lapTimerDisplay.Speed = 0;
            this.lapTimerDisplay.SpeedUnit = "km/h";
            this.lapTimerDisplay.TabIndex = 14;
            this.lapTimerDisplay.TimeDifference = System.TimeSpan.Parse("10675199.02:48:05.4775807");
            this.lapTimerDisplay.TimerRunning = false;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(320, 30);
            this.titleBar1.TabIndex = 15;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // HorizontalLapTimeScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.lapTimerDisplay);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "HorizontalLapTimeScreen";
            this.Size = new System.Drawing.Size(320, 210);
            this.Click += new System.EventHandler(this.HorizontalLapTimeScreen_Click);
            this.ResumeLayout(false);

        }

        public HorizontalLapTimeScreen()
        {
            InitializeComponent();
            CreateEventHandlers();
        }

        /// <summary>
        /// Must run before ConnectEvents, or null delegates would be subscribed.
        /// </summary>
        private void CreateEventHandlers()
        {
            lapManagerLapStartedHandler = new LapStartedEventHandler(lapManager_LapStarted);
            lapManagerSplitPassedHandler = new SplitPassedEventHandler(lapManager_SplitPassed);
            lapManagerLapCompletedHandler = new LapCompletedEventHandler(lapManager_LapCompleted);
            lapManagerLapsClearedHandler = new LapManagerEventHandler(lapManager_LapsCleared);
            lapNavigatorCurrentSplitChangedHandler = new LapNavigator.CurrentSplitChangedEventHandler(lapNavigator_CurrentSplitChanged);
            settingsChangedHandler = new SettingChangedHandler(settings_Changed);    
        }

        /// <summary>
        /// Each service is checked for null, because a site may offer only some of them.
        /// </summary>
        private void ConnectEvents()
        {
            if (lapManager != null)
            {
                lapManager.LapStarted += lapManagerLapStartedHandler;
                lapManager.LapCompleted += lapManagerLapCompletedHandler;
                lapManager.LapsCleared += lapManagerLapsClearedHandler;
                lapManager.SplitPassed += lapManagerSplitPassedHandler;
            }
            if (lapNavigator != null)
            {
                lapNavigator.CurrentSplitChanged += lapNavigatorCurrentSplitChangedHandler;
            }
            if (settings != null)
            {
                settings.SettingChanged += settingsChangedHandler;
            }
        }

        /// <summary>
        /// Also closes the navigator and clears the field, so after this call the screen has no
        /// navigator until the Site setter builds a new one.
        /// </summary>
        private void DisconnectEvents()
        {
            if (lapManager != null)
            {
                lapManager.LapStarted -= lapManagerLapStartedHandler;
                lapManager.LapCompleted -= lapManagerLapCompletedHandler;
                lapManager.LapsCleared -= lapManagerLapsClearedHandler;
                lapManager.SplitPassed -= lapManagerSplitPassedHandler;
            }
            if (lapNavigator != null)
            {
                lapNavigator.Close();
                lapNavigator.CurrentSplitChanged -= lapNavigatorCurrentSplitChangedHandler;
                lapNavigator = null;
            }
            if (settings != null)
            {
                settings.SettingChanged -= settingsChangedHandler;
            }
        }

      
        /// <summary>
        /// Browsing turns off the display's flash on time updates, so only live updates flash.
        /// </summary>
        public bool IsBrowsing
        {
            get { return isBrowsing; }
            set
            {
                isBrowsing = value;
                lapTimerDisplay.FlashOnTimeUpdate = !isBrowsing;
            }
        }

        /// <summary>
        /// The lap number comes from the navigator's position, while the total comes from the lap
        /// manager. Both show 0 when the navigator has no current lap.
        /// </summary>
        private void UpdateNrOfLaps()
        {
            if (lapNavigator.CurrentLap != null)
            {
                lapTimerDisplay.CurrentLapNumber = lapNavigator.CurrentLap.Number;
                lapTimerDisplay.NumberOfLaps = lapManager.NumberOfLaps;
            }
            else
            {
                lapTimerDisplay.CurrentLapNumber = 0;
                lapTimerDisplay.NumberOfLaps = 0;
            }
        }

        /// <summary>
        /// Speeds arrive in knots and pass through decimal for the conversion. For example, with a
        /// km/h setting, 10 knots would show as about 18.5.
        /// </summary>
        private void UpdateSpeed(double speed)
        {
            if (knotsToUserSpeedUnitConversion != null)
            {
                lapTimerDisplay.Speed = (double)knotsToUserSpeedUnitConversion.Convert((decimal)speed);
            }
            else
            {
                lapTimerDisplay.Speed = speed;
            }
        }

        /// <summary>
        /// On the first step into browsing, the split moves to the finish so that lap times are
        /// compared. IsBrowsing is set before the index changes, so any CurrentSplitChanged raised
        /// by that change is handled as browsing.
        /// </summary>
        private void ShowNextLap()
        {
            if (!IsBrowsing)
            {
                lapNavigator.SplitIndex = lapNavigator.FinishSplitIndex;
            }
            IsBrowsing = true;
            lapNavigator.LapIndex = lapNavigator.LapIndex + 1;
        }

        private void ShowPreviousLap()
        {
            if (!IsBrowsing)
            {
                lapNavigator.SplitIndex = lapNavigator.FinishSplitIndex;
            }
            IsBrowsing = true;
            lapNavigator.LapIndex = lapNavigator.LapIndex - 1;
        }

        /// <summary>
        /// Leaving live mode starts one split before the finish, so with FinishSplitIndex 4 the
        /// split becomes 3. Once browsing, it steps back one split at a time.
        /// </summary>
        private void ShowPreviousSplit()
        {
            if (!IsBrowsing)
            {
                IsBrowsing = true;
                lapNavigator.SplitIndex = lapNavigator.FinishSplitIndex - 1;
            }
            else
            {
                lapNavigator.SplitIndex = lapNavigator.SplitIndex - 1;
            }
        }

        /// <summary>
        /// No finish adjustment here, so the split steps forward from wherever the navigator is.
        /// </summary>
        private void ShowNextSplit()
        {
            IsBrowsing = true;
            lapNavigator.SplitIndex = lapNavigator.SplitIndex + 1;
        }

        #region IScreen Members

        /// <summary>
        /// Up and Down move between laps, and Right and Left move between splits. Any other key is
        /// ignored.
        /// </summary>
        public void OnKeyDownEx(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    ShowPreviousLap();
                    break;

                case Keys.Down:
                    ShowNextLap();
                    break;

                case Keys.Right:
                    ShowNextSplit();
                    break;

                case Keys.Left:
                    ShowPreviousSplit();
                    break;
            }
        }

        #endregion

        #region IScreen Members

        /// <summary>
        /// The navigator, lap manager and settings are used without null checks, so this expects a
        /// site that supplied them.
        /// </summary>
        public void Activate()
        {
            lapTimerDisplay.TimerRunning = false;
            IsBrowsing = true;
            if (titleBar != null)
            {
                titleBar.CloseButtonVisible = true;
                titleBar.CloseButtonEnabled = true;
            }
            // Select last lap
            lapNavigator.LapIndex = lapNavigator.LastLapIndex;
            lapNavigator.SplitIndex = lapNavigator.FinishSplitIndex;

            // The lap manager is indexed from zero, so with 3 laps this shows lap index 2, the
            // most recent one.
            if (lapManager.NumberOfLaps > 0)
            {
                Lap lap = lapManager[lapManager.NumberOfLaps - 1];
                lapTimerDisplay.LapTime = lap.LapTime;
                lapTimerDisplay.GateName = lap.Finish.Name;
                UpdateSpeed(lap.Finish.Speed);
            }
            else
            {
                lapTimerDisplay.ResetDisplay();
            }

            UpdateNrOfLaps();
            // The delay setting is read as whole seconds, so a value of 5 gives a 5-second lock
            // span.
            lapTimerDisplay.TimeDisplayLockSpan = new TimeSpan(0, 0, settings.RunningElapsedTimeDelay);
            lapTimerDisplay.DisplayRunningElapsedTime = settings.DisplayRunningElapsedTime;            
            lapTimer.StartSession();
        }

        /// <summary>
        /// Always agrees to leave after stopping the timer display and ending the timer session.
        /// </summary>
        public bool Deactivate()
        {
            lapTimerDisplay.TimerRunning = false;
            lapTimer.EndSession();
            return true;
        }

        public bool OnOKClicked()
        {
            return true;
        }

        /// <summary>
        /// Navigates to the "Main" screen itself, then returns false.
        /// </summary>
        public bool OnCloseClicked()
        {
            screenController.NavigateTo("Main");
            return false;
        }

        /// <summary>
        /// Always landscape, whatever the device's current orientation.
        /// </summary>
        public ScreenOrientation Orientation
        {
            get { return ScreenOrientation.Landscape; }
        }

        public IScreenController ScreenController
        {
            get
            {
                return screenController;
            }
            set
            {
                screenController = value;
            }
        }

        #endregion

        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                // Returning early on the same site prevents the services and navigator from being
                // rebuilt and the events from being hooked twice.
                if (base.Site == value)
                {
                    return;
                }
                
                base.Site = value;

                // Unsubscribe from the old services before the fields are replaced, also when the
                // screen leaves its site. After that the old instances can no longer be reached to
                // unhook.
                DisconnectEvents();

                if (this.Site != null)
                {
                    lapTimer = this.Site.GetService(typeof(ILapTimer)) as ILapTimer;
                    lapManager = this.Site.GetService(typeof(ILapManager)) as ILapManager;
                    titleBar = this.Site.GetService(typeof(ITitleBar)) as ITitleBar;
                    conversionSystem = this.Site.GetService(typeof(IUnitConversionSystem)) as IUnitConversionSystem;
                    settings = this.Site.GetService(typeof(ISettings)) as ISettings;
                    
                    if (lapManager != null)
                    {
                        // A new navigator is needed because DisconnectEvents closed and dropped
                        // the previous one.
                        lapNavigator = new LapNavigator(lapManager);
                    }
                    // Speed conversion needs both services. Without them, speeds are labelled
                    // "kts" and shown as received.
                    if (conversionSystem != null && settings != null)
                    {
                        lapTimerDisplay.SpeedUnit = settings.SpeedUnit; 
                        IMeasurementUnit knots = conversionSystem.GetUnit("kts");
                        IMeasurementUnit speedUnit = conversionSystem.GetUnit(settings.SpeedUnit);
                        this.knotsToUserSpeedUnitConversion = conversionSystem.GetUnitConversion(knots, speedUnit);
                    }
                    else
                    {
                        lapTimerDisplay.SpeedUnit = "kts";
                    }

                    if (settings != null)
                    {
                        lapTimerDisplay.DisplayRunningElapsedTime = settings.DisplayRunningElapsedTime;
                    }

                    ConnectEvents();
                }
            }
        }

        #region Lap and timing event handlers        

        void lapManager_LapsCleared(ILapManager lm)
        {
            lapTimerDisplay.ResetDisplay();
        }

        /// <summary>
        /// A null split leaves the display untouched, including the refresh.
        /// </summary>
        private void lapNavigator_CurrentSplitChanged(LapNavigator navigator, Split split)
        {
            if (split == null)
            {
                return;
            }

            // In live mode, a start-gate split leaves the times unchanged. The gate name, lap
            // count and speed are still updated.
            if (!IsStartGate(split) || IsBrowsing)
            {
                // A finish split carries the whole lap time, while other splits show elapsed time
                // within the lap.
                if (navigator.IsFinishSplit(split))
                {
                    lapTimerDisplay.LapTime = split.ElapsedTime;
                }
                else
                {
                    lapTimerDisplay.ElapsedTime = split.ElapsedTime;
                }

                lapTimerDisplay.TimeDifference = GetTimeDifference(split);
            }

            lapTimerDisplay.GateName = split.Name;
            
            UpdateNrOfLaps();
            UpdateSpeed(split.Speed);

            Refresh();
        }

        /// <summary>
        /// Compares against the split with the same name in the fastest lap. For example, 1:05.2
        /// against 1:04.0 gives +1.2 s. TimeSpan.MaxValue stands for no fastest lap or no matching
        /// split.
        /// </summary>
        private TimeSpan GetTimeDifference(Split split)
        {
            if (lapManager.FastestLap == null)
            {
                return TimeSpan.MaxValue;
            }

            Split fastestLapSplit = lapManager.FastestLap.FindSplit(split.Name);
            if (fastestLapSplit == null)
            {
                return TimeSpan.MaxValue;
            }

            return split.ElapsedTime - fastestLapSplit.ElapsedTime;
        }

        /// <summary>
        /// A start gate is recognised only by an elapsed time of exactly zero.
        /// </summary>
        private bool IsStartGate(Split split)
        {
            return split.ElapsedTime.Equals(TimeSpan.Zero);
        }

        /// <summary>
        /// Any live timing event ends browsing, so the display returns to following live data.
        /// </summary>
        private void lapManager_LapCompleted(ILapManager lm, Lap lap)
        {
            IsBrowsing = false;
        }

        void lapManager_SplitPassed(ILapManager lm, Split split)
        {
            IsBrowsing = false;
        }

        /// <summary>
        /// The lap start also marks the timer as running, which Activate and Deactivate turn off.
        /// </summary>
        private void lapManager_LapStarted(ILapManager lm, Lap lap)
        {
            IsBrowsing = false;
            lapTimerDisplay.TimerRunning = true;
            UpdateSpeed(lap.Start.Speed);
            lapTimerDisplay.GateName = "Start";
        }

        /// <summary>
        /// Settings are matched by name, and any other setting name is ignored.
        /// </summary>
        private void settings_Changed(ISettings settings, string setting)
        {
            if (setting == "DisplayRunningElapsedTime")
            {
                lapTimerDisplay.DisplayRunningElapsedTime = settings.DisplayRunningElapsedTime;
            }
            else if (setting == "RunningElapsedTimeDelay")
            {
                lapTimerDisplay.TimeDisplayLockSpan = new TimeSpan(0, 0, settings.RunningElapsedTimeDelay);
            }
        }
        #endregion

        private void HorizontalLapTimeScreen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Navigates to the screen registered as "Main" with the screen controller.
        /// </summary>
        private void GoToMainScreen()
        {
            screenController.NavigateTo("Main");
        }

        private void lblCurrentLapTime_Click(object sender, EventArgs e)
        {
            GoToMainScreen();
        }
    }
}
