/*
 * Hosts the whole application in one borderless, maximized window that swaps full-screen screen
 * controls inside a panel and keeps a back stack for navigation. The constructor builds the lap
 * timer, track manager, unit conversion and NMEA track logger around the designer-made GPS
 * receiver and registers them by interface type; the form then acts as the component site, so
 * child screens resolve those services through GetService. OnLoad forces landscape, keeps the
 * device awake, registers every screen, restores the saved track and lap log, asks for licence
 * acceptance, starts a worker thread for track-log error messages and starts GPS reception.
 * OnClosing undoes these steps in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.Status;

using Cydania.Gps;
using Cydania.iLap;
using Cydania.iLap.WindowsMobile.Controls;
using Cydania.Diagnostics;
using Cydania.LapTimer;
using Cydania.WindowsMobile;
using Cydania.GUI.WindowsMobile;
using Cydania.UnitConverter;
using Cydania.UnitConverter.Metrical;
using Cydania.WindowsMobile.PIA;
using System.Globalization;
using System.Threading;

using Trace = Cydania.Diagnostics.Trace;
using ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation;
using Menu = Cydania.GUI.WindowsMobile.Menu;

namespace iLap.WindowsMobile
{
  public partial class FormMain : Form, IScreenController, ISite, IContainer, ITitleBar, IMenuManager
  {
    public FormMain ()
    {
      // The call is compiled away in builds without DEBUG, because of the Conditional attribute on
      // SetUpDebugLogging.
      SetUpDebugLogging ();

      backlightDevice = new PowerManagedDevice ("BKL1:");
      displayOrientationState = new SystemState(SystemProperty.DisplayRotation, true);

      // Settings and its change handler exist before InitializeComponent, so the wiring below can
      // read setting values right after the designer components exist.
      dialogNavTargets = new Dictionary<DialogResult, string> ();

      trackLogErrorMessage = "";
      trackLogErrorEvent = new AutoResetEvent (false);

      // ActiveScreen, NavigateTo and NavigateBack work on these collections, so they must exist
      // before OnLoad adds the first screen.
      screens = new ScreenRepository ();
      navigationHistory = new Stack<IScreen> ();
      services = new Dictionary<Type, object> ();
      settings = new Settings ();
      settings.SettingChanged += new SettingChangedHandler (settings_SettingChanged);

      InitializeComponent ();

      // GpsLapTimer needs the gpsReceiver that InitializeComponent creates, so it cannot be built
      // earlier.
      lapTimer = new GpsLapTimer (gpsReceiver);
      lapTimer.GateWidth = settings.GateWidth;

      trackManager = new TrackManager (lapTimer);
      trackManager.TrackDirectory = settings.TrackDirectory;

      metricalBaseUnitConversionSystem = new MetricalBaseUnitConversionSystem ();

      trackLogger = new NMEAFileLogger (gpsReceiver);
      // The setting is stored in m/s; the logger compares it with GPS speed in knots.
      trackLogger.LoggingLowerSpeedThreshold = (double)metricalBaseUnitConversionSystem.GetUnitConversion (
        metricalBaseUnitConversionSystem.GetUnit ("m/s"),
        metricalBaseUnitConversionSystem.GetUnit ("kts")).Convert ((decimal)settings.LoggingLowerSpeedThreshold);
      // These track logger values are read from settings only here; settings_SettingChanged later
      // pushes on only the two NMEA sentence flags.
      trackLogger.MaxTrackLogFileSize = settings.MaxTrackLogFileSize;
      trackLogger.TrackLoggingEnabled = settings.TrackLoggingEnabled;
      trackLogger.LogNmeaRMC = settings.LogNmeaRMC;
      trackLogger.LogNmeaGGA = settings.LogNmeaGGA;

      // Dictionary.Add throws on a duplicate key, so each interface type can be registered once;
      // GetService looks types up exactly as written, with no base-type or interface matching.
      services.Add (typeof (ILapTimer), lapTimer);
      services.Add (typeof (ITrackManager), trackManager);
      services.Add (typeof (IGpsReceiver), gpsReceiver);
      services.Add (typeof (ITitleBar), this);
      services.Add (typeof (ISettings), settings);
      services.Add (typeof (IMenuManager), this);
      services.Add (typeof (Cydania.iLap.WindowsMobile.Controls.IStatusBar), new StatusBarManager (statusBar));
      services.Add (typeof (ILapManager), lapLogger);
      services.Add (typeof (IUnitConversionSystem), metricalBaseUnitConversionSystem);
      services.Add (typeof (ITrackLogger), trackLogger);

      // Replaces the fixed COM1, 4800 baud configuration that InitializeComponent assigned with
      // the one kept in settings.
      gpsReceiver.PortConfiguration = settings.RestoreSerialPortConfig ();

      // The designer leaves CurrentDate at DateTime(0); the real date and the trial start are set
      // here, before OnLoad logs HasExpired.
      trialPeriod.CurrentDate = DateTime.Now;
      trialPeriod.Start = settings.ApplicationBuildDate;
    }

    /// <summary>
    /// Keeps live components in step with the three settings that can change while the program
    /// runs; any other setting name is ignored here.
    /// </summary>
    private void settings_SettingChanged (ISettings changedSettings, string setting)
    {
      if (setting == "GateWidth")
      {
        lapTimer.GateWidth = changedSettings.GateWidth;
      }
      else if (setting == "LogNmeaRMC")
      {
        trackLogger.LogNmeaRMC = changedSettings.LogNmeaRMC;
      }
      else if (setting == "LogNmeaGGA")
      {
        trackLogger.LogNmeaGGA = changedSettings.LogNmeaGGA;
      }
    }

    /// <summary>
    /// Sends Debug output to daily log files under the user's Personal folder, one file name per
    /// %TIME% pattern, with every message category passed by Filter=ALL.
    /// </summary>
    [Conditional ("DEBUG")]
    private void SetUpDebugLogging ()
    {
      // Personal is \My Documents on the device.
      DailyLogFileTraceListener traceListener = new DailyLogFileTraceListener (
        "Dir=" + Environment.GetFolderPath (Environment.SpecialFolder.Personal) + "\\iLap\\logs," +
        "Filter=ALL," +
        "File=%TIME% - iLap.log");

      System.Diagnostics.Debug.Listeners.Add (traceListener);
      // Each line reaches the file at once, so the log is complete when the program ends.
      System.Diagnostics.Debug.AutoFlush = true;
    }

    /// <summary>
    /// Failures while ending reception are logged instead of rethrown, so shutdown can go on.
    /// </summary>
    private void CloseGpsReception ()
    {
      Trace.Info ("Closing down GPS reception.");
      try
      {
        gpsReceiver.EndReception ();
      }
      catch (Exception e)
      {
        Trace.Error ("Failed to close down GPS reception.", e);
      }
    }

    /// <summary>
    /// One outer try turns any unhandled startup failure into a message box and a Close. The track
    /// load and the track log opening have their own try blocks, so their failures do not end the
    /// program.
    /// </summary>
    protected override void OnLoad (EventArgs e)
    {
      try
      {
        base.OnLoad (e);

        // Loaded only so its version string can go into the startup log.
        Assembly systemDLL = Assembly.Load ("System");

        Trace.Info ("========== Application Startup ==========");
        Trace.Info ("Application Version     : " + settings.ApplicationVersion.ToString ());
        Trace.Info ("Build Date              : " + settings.ApplicationBuildDate.ToString ("yyyy-MM-dd"));
        Trace.Info ("Current Culture         : " + CultureInfo.CurrentUICulture.EnglishName + "(" + CultureInfo.CurrentUICulture.Name + ")");
        Trace.Info ("System.dll Version      : " + systemDLL.ToString ());
        Trace.Info ("Trial Period Expired    : " + trialPeriod.HasExpired.ToString ());


        // initial settings
        oldScreenOrientation = SystemSettings.ScreenOrientation;
        // The previous orientation is stored first so OnClosing can restore it. The rotation
        // handler is subscribed only after this forced change.
        SystemSettings.ScreenOrientation = ScreenOrientation.Angle90;

        displayOrientationState.Changed += new ChangeEventHandler(displayOrientationState_Changed);
        
        InhibitDeviceSuspend ();

        // D0 is full power; a refusal is only logged, and startup goes on.
        if (!backlightDevice.SetPowerRequirement (PowerManagement.DevicePowerState.D0, false))
        {
          Trace.Warning ("Unable to force backlight to on");
        }

        // When not in design mode the form becomes the site of the status bar and main menu, so
        // their GetService calls reach the services dictionary.
        if (this.Site == null || !this.Site.DesignMode)
        {
          statusBar.Site = this;
          mainMenuScreen.Site = this;
        }

        screens.Add ("Main", mainMenuScreen);
        activeScreen = mainMenuScreen;
        mainMenuScreen.ScreenController = this;

        // The main menu stays disabled while the other screens are built and registered, and is
        // enabled again once the repository is complete.
        mainMenuScreen.Enabled = false;
        mainMenuScreen.LapTimerButtonClicked += new System.ComponentModel.CancelEventHandler(mainMenuScreen_LapTimerButtonClicked);
        mainMenuScreen.Activate ();

        if (menu != null)
        {
          menu.CloseMenu();
        }
        screens.Add("Settings", new SettingsScreen());
        screens.Add("GPSSettings", new GpsSettingsScreen ());
        screens.Add("LapTimer", new Cydania.iLap.WindowsMobile.Controls.Light.LTSessionScreen());
        screens.Add ("EditGates", new LTEditGatesScreen ());
        screens.Add("HorizontalLapTime", new HorizontalLapTimeScreen ());
        screens.Add ("SaveTrack", new SaveTrackScreen ());
        screens.Add ("OpenTrack", new OpenTrackScreen ());
        screens.Add("GeneralSettings", new GeneralSettingsScreen());
        screens.Add("TrackLogSettings", new TrackLogSettingsScreen());

        AboutScreen aboutScreen = new AboutScreen();
        // The trial end date is taken once, when the screen is created.
        aboutScreen.ApplicationExpirationDate = trialPeriod.End;
        screens.Add ("About", aboutScreen);

        mainMenuScreen.Enabled = true;

        // Orientation follows the active screen, which is still the main menu at this point.
        SystemSettings.ScreenOrientation = MSScreenOrientationFromLocal (mainMenuScreen.Orientation);

        // load persistent track
        try
        {
          // The needs-save flag is restored after opening, so the saved flag is the one that
          // holds.
          trackManager.OpenPersistentTrack (settings.CurrentSessionTrackFileInfo);
          trackManager.NeedsSave = settings.PersistentTrackNeedsSave;
        }
        catch (Exception exception)
        {
          Trace.Error ("Unable to open previous session track information: ", exception);
          // ignore
        }
        
        // laplog
        lapLogger.LogFileInfo = settings.CurrentSessionLapLog;
        // The logger gets the form as its site before loading, then logs from the loaded state
        // onward.
        lapLogger.Site = this;
        lapLogger.LoadLapLog ();
        lapLogger.BeginLogging ();

        // Choosing Cancel closes the form and returns at once, so the track log thread is never
        // started and GPS reception never begins.
        if (!settings.IsEULAAccepted)
        {
          if (EulaConfirmationDialog.ShowDialog() == DialogResult.Cancel)
          {
            this.Close();
            return;
          }
          else
          {
            settings.IsEULAAccepted = true;
          }
        }

        try
        {
          // The thread is started before the LogError handler is attached, so it is already
          // waiting on trackLogErrorEvent when the first error is signalled. It is not a
          // background thread; OnClosing aborts it.
          trackLogErrorNotificationThread = new Thread (new ThreadStart (TrackLogErrorNotificationThread));
          trackLogErrorNotificationThread.Name = "TrackLogErrorNotificationThread";
          trackLogErrorNotificationThread.Start ();

          trackLogger.LogError += new EventHandler<TrackLoggerLogErrorEventArgs> (trackLogger_LogError);
          // Setting the file here is what can throw; the message box reports it and startup goes
          // on without a track log.
          trackLogger.TrackLogFile = settings.TrackLogFile;
        }
        catch (Exception exception)
        {
          Trace.Error ("Failed to open track log file", exception);
          FrmMsgBox dlg = new FrmMsgBox ();
          dlg.Caption = "Track Log Error";
          dlg.Message = "Failed to open track log file.\n\n" + exception.Message;
          dlg.CancelButton = false;
          dlg.ShowDialog ();
        }

        // Started last, after every screen and the loggers are ready for position data.
        gpsReceiver.BeginStartReception ();
      }
      catch (Exception exception)
      {
        Trace.Error ("Internal Fatal Error", exception);
        MessageBox.Show ("Application is shutting down because: " + exception.ToString (), "Internal Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        Close ();
      }
    }

    /// <summary>
    /// May run off the UI thread, so it only stores the text and signals; the message box is shown
    /// by the worker thread through BeginInvoke. Several signals before the worker wakes count as
    /// one, because AutoResetEvent does not count sets, and only the last stored message is shown.
    /// </summary>
    private void trackLogger_LogError (object sender, TrackLoggerLogErrorEventArgs e)
    {
      trackLogErrorMessage = e.Message.ToString ();

      trackLogErrorEvent.Set ();
    }

    /// <summary>
    /// Waits for each signalled error and posts TrackLogErrorMessageBoxDisplayer to the UI thread.
    /// BeginInvoke does not block, so the thread goes straight back to waiting. Abort from
    /// OnClosing ends the loop through the caught ThreadAbortException.
    /// </summary>
    private void TrackLogErrorNotificationThread ()
    {
      try
      {
        while (true)
        {
          trackLogErrorEvent.WaitOne ();

          BeginInvoke (new ThreadStart (TrackLogErrorMessageBoxDisplayer));
        }
      }
      catch (ThreadAbortException )
      {
        // thread shutdown as normal
      }
    }

    /// <summary>
    /// Runs on the UI thread and reads the message shared with trackLogger_LogError; the dialog is
    /// disposed after it closes.
    /// </summary>
    private void TrackLogErrorMessageBoxDisplayer ()
    {
        FrmMsgBox dlg = new FrmMsgBox ();
        dlg.Caption = "Track Logging Error";
        dlg.Message = trackLogErrorMessage;
        dlg.CancelButton = false;
        dlg.ShowDialog ();
        dlg.Dispose ();
    }

    /// <summary>
    /// Both reminder flags are cleared first, so each press of the lap timer button can show the
    /// warning or expiry dialog again. Setting Cancel stops the navigation when the trial check has
    /// turned the lap timer off.
    /// </summary>
    void mainMenuScreen_LapTimerButtonClicked (object sender, System.ComponentModel.CancelEventArgs e)
    {
      HaveRemindedAboutTrialEnding = false;
      HaveRemindedAboutTrialExpiration = false;

      UpdateAndCheckTrialPeriod ();

      if (!mainMenuScreen.LapTimerEnabled)
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// GPS time is preferred over the device clock when a valid fix exists. The result of
    /// CheckTrialPeriodIsValid turns the main menu's lap timer on or off, and OnActivated runs this
    /// same check on each activation.
    /// </summary>
    private void UpdateAndCheckTrialPeriod ()
    {
      // update trial period counter
      if (gpsReceiver != null && gpsReceiver.HasValidPosition)
      {
        // use GPS UTC time stamp
        trialPeriod.CurrentDate = gpsReceiver.Position.TimeStamp.ToLocalTime ();
      }
      else
      {
        // use device time stamp
        trialPeriod.CurrentDate = DateTime.Now;
      }

      // check time and warn user if expired
      if (!CheckTrialPeriodIsValid ())
      {
        mainMenuScreen.LapTimerEnabled = false;
      }
      else
      {
        mainMenuScreen.LapTimerEnabled = true;
      }
    }

    /// <summary>
    /// Cases: expired and not yet reminded shows the expiry dialog and returns false; expired and
    /// already reminded skips the prewarning and returns false; prewarning active, not expired and
    /// not reminded shows the prewarning and returns true; otherwise the result is simply not
    /// expired. The flags keep repeated calls from OnActivated from showing the same dialog again.
    /// </summary>
    private bool CheckTrialPeriodIsValid ()
    {
      if (trialPeriod.HasExpired && !HaveRemindedAboutTrialExpiration)
      {
        HaveRemindedAboutTrialExpiration = true;

        TrialExpirationDialog.ShowDialog();
        return false;
      }
      else if (trialPeriod.IsPrewarningActive && !HaveRemindedAboutTrialEnding && !trialPeriod.HasExpired)
      {
        HaveRemindedAboutTrialEnding = true;

        TrialPrewarningDialog.ShowDialog();
        return true;
      }

      return !trialPeriod.HasExpired;
    }

    /// <summary>
    /// The state change can arrive off the UI thread, so the handler reposts itself with
    /// BeginInvoke and returns. Any rotation other than 90 degrees is turned back to landscape.
    /// </summary>
    void displayOrientationState_Changed (object sender, Microsoft.WindowsMobile.Status.ChangeEventArgs args)
    {
      if (InvokeRequired)
      {
        BeginInvoke (new EventHandler<Microsoft.WindowsMobile.Status.ChangeEventArgs> (displayOrientationState_Changed), new object[] { sender, args });
        return;
      }

      int newOrientation = (int)args.NewValue;

      if (newOrientation != 90)
      {
        ChangeToLandscapeOrientation ();
      }
    }

    private void ChangeToLandscapeOrientation ()
    {
      ChangeToScreenOrientation (ScreenOrientation.Angle90);
    }

    /// <summary>
    /// The angle is written as a DWORD in degrees, for example Angle270 becomes 270; any value not
    /// listed falls into the Angle0 case and writes 0. An exception from setting
    /// SystemSettings.ScreenOrientation is swallowed, and the registry value stays written.
    /// </summary>
    private void ChangeToScreenOrientation(ScreenOrientation o)
    {
      int regValue = 0;
      switch(o)
      {
        default:
        case ScreenOrientation.Angle0:
          regValue = 0;
          break;
        case ScreenOrientation.Angle180:
          regValue = 180;
          break;
        case ScreenOrientation.Angle270:
          regValue = 270;
          break;
        case ScreenOrientation.Angle90:
          regValue = 90;
          break;
      }

      Microsoft.Win32.Registry.SetValue (
        "HKEY_LOCAL_MACHINE\\System\\GDI\\ROTATION",
        "Angle",
        regValue,
        Microsoft.Win32.RegistryValueKind.DWord);

      try
      {
        SystemSettings.ScreenOrientation = o;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Example: battery timeout 180 and AC timeout 0 give Min 0, so Max gives 180, and the timer
    /// fires every 170 s (170000 ms), ten seconds before the device would suspend. A timeout of 10
    /// or less gives a 1 s interval. When both timeouts are 0 the timer is never started.
    /// </summary>
    private void InhibitDeviceSuspend ()
    {
      // disable suspend timeouts while application is running
      int timeout = Math.Min (PowerManagement.BattSuspendTimeout, PowerManagement.ACSuspendTimeout);
      // fall back to the other timeout if one of them is disabled
      if (timeout == 0)
      {
        timeout = Math.Max (PowerManagement.BattSuspendTimeout, PowerManagement.ACSuspendTimeout);
      }

      if (timeout > 0)
      {
        // reset current idle timer
        PowerManagement.SystemIdleTimerReset ();
        // set new timeout to suspend startup of device, make sure timeout is not 0
        int newTimeoutSeconds = (timeout > 10) ? (timeout - 10) : 1;
        timerSuspendInhibit.Interval = newTimeoutSeconds * 1000;
        timerSuspendInhibit.Enabled = true;
      }
    }

    /// <summary>
    /// Each shutdown step has its own try, so one failure does not skip the ones after it.
    /// </summary>
    protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
    {
      Trace.Info ("========== Application Shutdown ==========");

      base.OnClosing (e);

      try
      {
        trackLogger.Dispose ();
      }
      catch { }

      try
      {
        if (trackLogErrorNotificationThread != null)
        {
          trackLogErrorNotificationThread.Abort ();
        }
      }
      catch
      { }

      try
      {
        CloseGpsReception ();
      }
      catch
      { }

      // Stored so the next OnLoad can restore NeedsSave after reopening the track.
      settings.PersistentTrackNeedsSave = trackManager.NeedsSave;

      // The handler is removed before the old orientation is restored; otherwise
      // displayOrientationState_Changed would force landscape back on.
      displayOrientationState.Changed -= new ChangeEventHandler(displayOrientationState_Changed);

      ChangeToScreenOrientation (oldScreenOrientation);
    }

    /// <summary>
    /// Each tick resets the idle timer before the suspend timeout computed in InhibitDeviceSuspend
    /// runs out.
    /// </summary>
    private void timerSuspendInhibit_Tick (object sender, EventArgs e)
    {
      PowerManagement.SystemIdleTimerReset ();
    }

    /// <summary>
    /// On the main menu, pressing the exit button restarts the 1000 ms close timer; disabling and
    /// enabling again resets its count. Holding it for one second closes the program.
    /// </summary>
    private void buttonExit_MouseDown (object sender, MouseEventArgs e)
    {
      if (ActiveScreen == mainMenuScreen)
      {
        timerCloseApp.Enabled = false;
        timerCloseApp.Enabled = true;
      }
    }

    /// <summary>
    /// A release before the timer fires cancels the close. On the main menu a short tap shrinks the
    /// window to zero size instead, and OnActivated maximizes it again. On other screens the screen
    /// may veto going back.
    /// </summary>
    private void buttonExit_Click (object sender, EventArgs e)
    {
      timerCloseApp.Enabled = false;

      if (ActiveScreen == mainMenuScreen)
      {
        WindowState = FormWindowState.Normal;
        Size = new Size (0, 0);
      }
      else if (activeScreen.OnCloseClicked ())
      {
        NavigateBack ();
      }

    }

    private void buttonOk_Click (object sender, EventArgs e)
    {
      OnOk ();
    }

    private void gpsReceiver_PortConfigurationChanged (object sender, EventArgs e)
    {
      settings.SaveSerialPortConfig (gpsReceiver.PortConfiguration);
      Trace.Info ("New COM Settings: " + gpsReceiver.PortConfiguration.ToString ());
    }

    /// <summary>
    /// Activation re-maximizes the window after a minimize and rechecks the trial period with the
    /// GPS or device clock.
    /// </summary>
    protected override void OnActivated (EventArgs e)
    {
      base.OnActivated (e);
      WindowState = FormWindowState.Maximized;
      UpdateAndCheckTrialPeriod ();
    }

    #region IScreenController Members

    public void ExitApplication()
    {
      Close ();
    }

    public void NavigateTo (string screenName)
    {
      NavigateTo (screenName, true);
    }

    /// <summary>
    /// Unknown names and the screen already shown are ignored. The current screen is pushed before
    /// switching, so NavigateBack can return to it.
    /// </summary>
    public void NavigateTo(string screenName, bool history)
    {
      if (!screens.ContainsKey (screenName))
      {
        return;
      }

      IScreen screenToNavigateTo = screens[screenName];

      if (screenToNavigateTo == ActiveScreen)
      {
        return;
      }

      if (history)
      {
        navigationHistory.Push (ActiveScreen);
      }

      ActiveScreen = screenToNavigateTo;
    }

    /// <summary>
    /// Goes to the screen registered for the dialog result, without a history entry.
    /// </summary>
    public void NavigateTo(System.Windows.Forms.DialogResult result)
    {
      NavigateTo (GetDialogNavigationTarget (result), false);
    }

    /// <summary>
    /// An empty history is ignored, so Back on the first screen does nothing.
    /// </summary>
    public void NavigateBack()
    {
      if (navigationHistory.Count == 0)
      {
        return;
      }
      ActiveScreen = navigationHistory.Pop ();
    }

    public void ClearHistory ()
    {
      navigationHistory.Clear ();
    }

    /// <summary>
    /// The dialog is shown like a screen, with the current screen pushed so NavigateBack returns to
    /// it.
    /// </summary>
    public void ShowDialog(IDialogBox dlg)
    {
      ((Control)dlg).Site = this;
      navigationHistory.Push (ActiveScreen);
      ActiveScreen = dlg;
    }
    #endregion

    private void CreateScreens ()
    {
       screens.Add ("Settings", new SettingsScreen ());

       this.Invoke (new ThreadStart (ScreensCreated));
    }

    private void ScreensCreated()
    {
      mainMenuScreen.Enabled = true;
      mainMenuScreen.Focus ();
    }

    /// <summary>
    /// The old screen may refuse to deactivate, and then nothing changes. The new screen is added
    /// and activated before the old one is hidden and removed, so the panel is never left without a
    /// screen.
    /// </summary>
    protected IScreen ActiveScreen
    {
      get { return activeScreen; }
      set 
      {
        if (value == activeScreen)
        {
          return;
        }

        IScreen lastActiveScreen = activeScreen;

        if (lastActiveScreen != null)
        {
          if (!lastActiveScreen.Deactivate ())
          {
            return;
          }

          // Clears the old screen's menu and hides the soft keyboard before the new screen can set
          // its own.
          Menu = null;
          inputPanel.Enabled = false;
        }

        activeScreen = value;
        if (activeScreen != null)
        {
          panelScreen.Controls.Add ((Control)activeScreen);
          ((Control)activeScreen).Dock = DockStyle.Fill;
          activeScreen.ScreenController = this;

          // Dialogs hide the title buttons and the status bar. Ordinary screens start with the
          // close button enabled but hidden. These defaults come before Activate, so whatever a
          // screen sets during Activate is not overwritten.
          if (activeScreen is IDialogBox)
          {
            buttonExit.Visible = false;
            buttonExit.Enabled = false;
            buttonOk.Visible = false;
            buttonOk.Enabled = false;
            statusBar.Visible = false;
            statusBar.SoftKeyboardButtonVisible = false;
          }
          else
          {
            buttonExit.Visible = false;
            buttonExit.Enabled = true;
            buttonOk.Visible = false;
            buttonOk.Enabled = false;
            statusBar.Visible = true;
            statusBar.SoftKeyboardButtonVisible = false;
          }

          // The hardware key that InitializeComponent mapped now goes to the new screen.
          hardwareButtonOK.AssociatedControl = (Control)activeScreen;
          
          ((Control)activeScreen).Site = this;
          activeScreen.Activate ();

          // Index 0 brings the new screen in front of the old one, which is still in the panel at
          // this point.
          panelScreen.Controls.SetChildIndex ((Control)activeScreen, 0);
          ((Control)activeScreen).Focus ();
          ((Control)activeScreen).Show ();

          SystemSettings.ScreenOrientation = MSScreenOrientationFromLocal (activeScreen.Orientation);

          this.Refresh ();
        }

        if (lastActiveScreen != null)
        {
          ((Control)lastActiveScreen).Hide ();
          panelScreen.Controls.Remove ((Control)lastActiveScreen);
        }
      }
    }

    ScreenOrientation MSScreenOrientationFromLocal(Cydania.iLap.WindowsMobile.Controls.ScreenOrientation o)
    {
      switch(activeScreen.Orientation)
      {
        case Cydania.iLap.WindowsMobile.Controls.ScreenOrientation.Landscape:
          return ScreenOrientation.Angle90;
        default:
          return ScreenOrientation.Angle0;
      }

    }

    /// <summary>
    /// Returns the screen name registered for the result, or an empty string when none was set.
    /// </summary>
    public string GetDialogNavigationTarget(System.Windows.Forms.DialogResult dlgResult)
    {
      if (dialogNavTargets.ContainsKey(dlgResult))
      {
        return dialogNavTargets[dlgResult];
      }
      return "";
    }

    /// <summary>
    /// The indexer replaces any earlier target for the same result.
    /// </summary>
    public void SetDialogNavigationTarget(string target, System.Windows.Forms.DialogResult dlgResult)
    {
      dialogNavTargets[dlgResult] = target;
    }

    private void statusBar_ButtonBackClicked (object sender, EventArgs e)
    {
      NavigateBack();
    }

    private void statusBar_ButtonSoftKeyboardClicked (object sender, EventArgs e)
    {
      // Toggles the soft keyboard; ActiveScreen turns it off on every screen change.
      inputPanel.Enabled = !inputPanel.Enabled;
    }

    private void buttonMinimize_Click (object sender, EventArgs e)
    {
      WindowState = FormWindowState.Normal;
      Size = new Size (0, 0);
    }

    #region ISite Members

    public IComponent Component
    {
      get { return this; }
    }

    public new IContainer Container
    {
      get { return this; }
    }

    public new bool DesignMode
    {
      get { return Site == null ? false : Site.DesignMode; }
    }

    string ISite.Name
    {
      get { return Name; }
      set
      {
        Name = value;
      }
    }

    /// <summary>
    /// The form's own services come first. Anything else is passed on to the form's own Site, or
    /// null when it has none.
    /// </summary>
    public new object GetService (Type serviceType)
    {
      if (services.ContainsKey (serviceType))
      {
        return services[serviceType];
      }
      
      return Site == null ? null : Site.GetService (serviceType);

    }

    #endregion

    #region IContainer Members

    /// <summary>
    /// The IContainer members forward to the designer's components container, so components added
    /// here are disposed with it in Dispose.
    /// </summary>
    public void Add (IComponent component, string name)
    {
      components.Add (component, name);
    }

    public void Add (IComponent component)
    {
      components.Add (component);
    }
    public void Remove (IComponent component)
    {
      components.Remove (component);
    }

    public ComponentCollection Components
    {
      get { return components.Components; }
    }

    #endregion

    #region ITitleBar Members

    public bool OkButtonEnabled
    {
      get { return buttonOk.Enabled; }
      set { buttonOk.Enabled = value; }
    }

    public bool OkButtonVisible
    {
      get { return buttonOk.Visible; }
      set { buttonOk.Visible = value; }
    }

    public bool CloseButtonEnabled
    {
      get { return buttonExit.Enabled; }
      set { buttonExit.Enabled = value; }
    }

    public bool CloseButtonVisible
    {
      get { return buttonExit.Visible; }
      set { buttonExit.Visible = value; }
    }

    #endregion

    #region IMenuManager Members

    /// <summary>
    /// Index 0 puts the menu above the other form controls. It opens at x 33 on the status bar's
    /// top edge, converted to screen coordinates.
    /// </summary>
    public void OpenMenu ()
    {
      if (menu != null)
      {
        Controls.SetChildIndex (menu, 0);
        menu.OpenMenu (PointToScreen (new Point (33, statusBar.Top)));
      }
    }

    public void CloseMenu ()
    {
      if (menu != null)
      {
        menu.CloseMenu();
      }
    }

    /// <summary>
    /// Replacing a menu closes and removes the old one. The new one is reopened only if the old one
    /// was visible. MenuChanged is raised on every real change, including a change to null.
    /// </summary>
    public new Menu Menu
    {
      get { return menu; }
      set
      {
        if (value == menu)
        {
          return;
        }

        bool wasMenuOpen = false;
        if (menu != null)
        {
          wasMenuOpen = menu.Visible;
          CloseMenu();
          Controls.Remove(menu);
        }
        menu = value;

        if (menu != null)
        {
          Controls.Add(menu);
          Controls.SetChildIndex(menu, 0);
          if (wasMenuOpen)
          {
            OpenMenu();
          }
        }
        if (MenuChanged != null)
        {
          MenuChanged(this, EventArgs.Empty);
        }
      }
    }

    public event EventHandler MenuChanged;
    #endregion

    /// <summary>
    /// gpsStatusDialog is non-null while the dialog is open, so a second press returns at once. The
    /// GPS button stays disabled and the hardware key goes to the dialog until dlg_Closed puts both
    /// back.
    /// </summary>
    private void statusBar_ButtonGpsClicked (object sender, EventArgs e)
    {
      if (gpsStatusDialog != null)
      {
        return;
      }

      Cursor.Current = Cursors.WaitCursor;

      gpsStatusDialog = new GpsStatusScreen ();
      gpsStatusDialog.Site = this;
      gpsStatusDialog.Closed += new EventHandler (dlg_Closed);
      statusBar.GpsButtonEnabled = false;
      // The dialog covers the form except the status bar; OnResize keeps this size when the form
      // is resized.
      gpsStatusDialog.Size = new Size (this.Width, this.Height - statusBar.Height);
      hardwareButtonOK.AssociatedControl = gpsStatusDialog;

      // show dialog as part of this display
      gpsStatusDialog.ShowDialog (this);

      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Disposes the dialog and clears the field so the GPS button can open a new one. The hardware
    /// key goes back to the active screen.
    /// </summary>
    void dlg_Closed (object sender, EventArgs e)
    {
      statusBar.GpsButtonEnabled = true;


      (sender as GpsStatusScreen).Dispose ();
      gpsStatusDialog = null;

      hardwareButtonOK.AssociatedControl = (Control)ActiveScreen;
    }

    protected override void OnResize (EventArgs e)
    {
      base.OnResize (e);
      if (gpsStatusDialog != null)
      {
        gpsStatusDialog.Size = new Size (this.Width, this.Height - statusBar.Height);
      }
    }

    private void timerCloseApp_Tick(object sender, EventArgs e)
    {
      Close ();
    }

    /// <summary>
    /// The mapped hardware key closes the GPS dialog when one is open. On the main menu it starts
    /// the one-second close timer, and FormMain_KeyUp stops it. On other screens it acts like the
    /// close button. Other keys go to the active screen, except on the main menu.
    /// </summary>
    private void FormMain_KeyDown (object sender, KeyEventArgs e)
    {
      if (e.KeyCode == (Keys)HardwareKeys.ApplicationKey4)
      {
        // Close gps status dialog if open.
        if (gpsStatusDialog != null)
        {
          gpsStatusDialog.CloseDialog ();
        }
        else if (ActiveScreen == mainMenuScreen)
        {
          timerCloseApp.Enabled = false;
          timerCloseApp.Enabled = true;
        }
        else
        {
          OnClose ();
        }
      }
      else if (ActiveScreen != mainMenuScreen)
      {
        activeScreen.OnKeyDownEx (e);
      }
    }

    /// <summary>
    /// The device raised KeyDown for the D-pad. Desktop Windows Forms treats the arrow keys as
    /// dialog keys, and the screens' nested controls would use them to move the focus, so they go
    /// to the form's key handling first, unless the focused control takes them as input: a text
    /// box, a list or an ImageButton gets them after the form's KeyPreview.
    /// </summary>
    protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
    {
      // FromHandle returns null for a window that is not a managed control; null matches none of
      // the types, so arrows from such a window go to the form.
      Control focused = Control.FromHandle (msg.HWnd);
      if ((keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right)
        && !(focused is TextBoxBase || focused is ListControl || focused is ListView || focused is TabControl || focused is ImageButton))
      {
        // OnKeyDown raises KeyDown, which reaches FormMain_KeyDown and from there the active
        // screen. Returning true marks the key as handled, so it does not move the focus.
        OnKeyDown (new KeyEventArgs (keyData));
        return true;
      }
      return base.ProcessCmdKey (ref msg, keyData);
    }

    private void FormMain_KeyUp (object sender, KeyEventArgs e)
    {
      // Letting go of the key within a second cancels closing on the main menu.
      if (e.KeyCode == (Keys)HardwareKeys.ApplicationKey4 && ActiveScreen == mainMenuScreen)
      {
        timerCloseApp.Enabled = false;
      }
    }

    /// <summary>
    /// The hardware key and the OK button both end here. Nothing happens while the OK button is
    /// hidden or disabled. A screen returning true from OnOKClicked goes back one step.
    /// </summary>
    private void OnOk ()
    {
      if (!OkButtonEnabled || !OkButtonVisible) return;

      if (activeScreen.OnOKClicked ())
      {
        NavigateBack ();
      }
    }

    /// <summary>
    /// Same rule as OnOk, for the close button and OnCloseClicked.
    /// </summary>
    private void OnClose ()
    {
      if (!CloseButtonEnabled || !CloseButtonVisible) return;

      if (activeScreen.OnCloseClicked ())
      {
        NavigateBack ();
      }
    }

    protected override void OnGotFocus (EventArgs e)
    {
      base.OnGotFocus (e);
    }

    /// <summary>
    /// Created once and reused. The message is rebuilt on each read, so the days remaining and the
    /// end date are current every time it is shown.
    /// </summary>
    private FrmMsgBox TrialPrewarningDialog
    {
      get
      {
        if (trialPrewarningDialog == null)
        {
          trialPrewarningDialog = new FrmMsgBox ();

          trialPrewarningDialog.Caption = "Trial Expires Soon";
        }

        trialPrewarningDialog.Message = string.Format (iLap.Properties.Resources.TrialPeriodExpiresSoonMessage,
          trialPeriod.TimeRemaining.Days, // days remaining in trial period
          trialPeriod.End.ToShortDateString ()); // trial expiration date

        return trialPrewarningDialog;
      }
    }

    /// <summary>
    /// Created once. Its message is fixed, so it is set only when the dialog is first made.
    /// </summary>
    private FrmMsgBox TrialExpirationDialog
    {
      get
      {
        if (trialExpirationDialog == null)
        {
          trialExpirationDialog = new FrmMsgBox ();

          trialExpirationDialog.Caption = "Trial Period Expired";
          trialExpirationDialog.Message = iLap.Properties.Resources.TrialPeriodExpiredMessage;
        }

        return trialExpirationDialog;
      }
    }

    /// <summary>
    /// The licence text is read from settings when the dialog is first made; CancelButton gives the
    /// user a way to refuse.
    /// </summary>
    private FrmMsgBox EulaConfirmationDialog
    {
      get
      {
        if (eulaConfirmationDialog == null)
        {
          eulaConfirmationDialog = new FrmMsgBox ();

          eulaConfirmationDialog.Caption = "Accept?";
          eulaConfirmationDialog.Message = settings.EndUserLicenseAgreement;
          eulaConfirmationDialog.CancelButton = true;
        }

        return eulaConfirmationDialog;
      }
    }

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null))
      {
        // The receiver's invocation target is cleared before the container disposes its
        // components, so it no longer points at the form being disposed.
        gpsReceiver.InvokationTarget = null;
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    /// <summary>
    /// Hands screens only the status bar's visibility and soft-keyboard button through the
    /// IStatusBar service, not the control itself.
    /// </summary>
    private class StatusBarManager : Cydania.iLap.WindowsMobile.Controls.IStatusBar
    {
      public StatusBarManager (Cydania.iLap.WindowsMobile.Controls.StatusBar statusBar)
      {
        this.statusBar = statusBar;
      }

      public bool Visible
      {
        get { return statusBar.Visible; }
        set { statusBar.Visible = value; }
      }

      public bool SoftKeyboardButtonVisible
      {
        get { return statusBar.SoftKeyboardButtonVisible; }
        set { statusBar.SoftKeyboardButtonVisible = value; }
      }

      private Cydania.iLap.WindowsMobile.Controls.StatusBar statusBar;
    }

    private PowerManagedDevice backlightDevice;
    private SystemState displayOrientationState;
    /// <summary>
    /// Maps a dialog result to the screen name used by NavigateTo(DialogResult).
    /// </summary>
    private Dictionary<DialogResult, string> dialogNavTargets;

    /// <summary>
    /// Written by trackLogger_LogError and read on the UI thread after the worker thread signals
    /// through trackLogErrorEvent.
    /// </summary>
    private string trackLogErrorMessage;
    private AutoResetEvent trackLogErrorEvent;
    private Thread trackLogErrorNotificationThread;

    private ScreenRepository screens;
    /// <summary>
    /// Holds the screens to return to; ShowDialog and NavigateTo with history push onto it, and
    /// NavigateBack pops.
    /// </summary>
    private Stack<IScreen> navigationHistory;
    private Dictionary<Type, object> services;
    private Settings settings;

    private GpsLapTimer lapTimer;
    private TrackManager trackManager;
    private MetricalBaseUnitConversionSystem metricalBaseUnitConversionSystem;
    private NMEAFileLogger trackLogger;

    /// <summary>
    /// The orientation before OnLoad changed it, restored in OnClosing.
    /// </summary>
    private ScreenOrientation oldScreenOrientation;
    private IScreen activeScreen;
    private Menu menu;
    /// <summary>
    /// Non-null only while the GPS status dialog is open; FormMain_KeyDown and OnResize test it.
    /// </summary>
    private GpsStatusScreen gpsStatusDialog;

    /// <summary>
    /// Set when the matching trial dialog is shown; cleared only when the lap timer button is
    /// pressed.
    /// </summary>
    private bool HaveRemindedAboutTrialEnding;
    private bool HaveRemindedAboutTrialExpiration;

    private FrmMsgBox trialPrewarningDialog;
    private FrmMsgBox trialExpirationDialog;
    private FrmMsgBox eulaConfirmationDialog;
	}
}
