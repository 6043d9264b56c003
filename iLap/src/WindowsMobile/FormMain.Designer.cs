using Cydania.iLap.WindowsMobile.Controls;
namespace iLap.WindowsMobile
{
  partial class FormMain
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Timer timerSuspendInhibit;
    private System.Windows.Forms.Panel panelScreen;
    private Cydania.iLap.WindowsMobile.Controls.MainMenuScreen mainMenuScreen;
    private Cydania.GUI.WindowsMobile.ImageButton buttonOk;
    private Cydania.GUI.WindowsMobile.ImageButton buttonExit;
    private Cydania.Gps.GpsReceiver gpsReceiver;
    private System.Windows.Forms.Timer timerCloseApp;
    private Microsoft.WindowsCE.Forms.HardwareButton hardwareButtonOK;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
    private Cydania.iLap.WindowsMobile.Controls.StatusBar statusBar;
    private TrialPeriod trialPeriod;
    private Cydania.iLap.LapLogger lapLogger;


    #region Windows Form Designer generated code

    // <summary>
    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    // </summary>
    private void InitializeComponent ()
    {
      this.components = new System.ComponentModel.Container ();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (FormMain));
      Cydania.Gps.SerialPortConfig serialPortConfig1 = new Cydania.Gps.SerialPortConfig ();
      this.timerSuspendInhibit = new System.Windows.Forms.Timer ();
      this.panelScreen = new System.Windows.Forms.Panel ();
      this.mainMenuScreen = new Cydania.iLap.WindowsMobile.Controls.MainMenuScreen ();
      this.buttonOk = new Cydania.GUI.WindowsMobile.ImageButton ();
      this.buttonExit = new Cydania.GUI.WindowsMobile.ImageButton ();
      this.gpsReceiver = new Cydania.Gps.GpsReceiver (this.components);
      this.timerCloseApp = new System.Windows.Forms.Timer ();
      this.hardwareButtonOK = new Microsoft.WindowsCE.Forms.HardwareButton ();
      this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel ();
      this.statusBar = new StatusBar ();
      this.trialPeriod = new TrialPeriod (this.components);
      this.lapLogger = new Cydania.iLap.LapLogger (this.components);
      this.panelScreen.SuspendLayout ();
      this.SuspendLayout ();
     
      this.timerSuspendInhibit.Tick += new System.EventHandler (this.timerSuspendInhibit_Tick);
     
      this.panelScreen.Controls.Add (this.mainMenuScreen);
      this.panelScreen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelScreen.Location = new System.Drawing.Point (0, 0);
      this.panelScreen.Name = "panelScreen";
      this.panelScreen.Size = new System.Drawing.Size (320, 210);
     
      this.mainMenuScreen.BackColor = System.Drawing.Color.FromArgb (((int)(((byte)(122)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
      this.mainMenuScreen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainMenuScreen.LapTimerEnabled = true;
      this.mainMenuScreen.Location = new System.Drawing.Point (0, 0);
      this.mainMenuScreen.Name = "mainMenuScreen";
      this.mainMenuScreen.ScreenController = null;
      this.mainMenuScreen.Size = new System.Drawing.Size (320, 210);
      this.mainMenuScreen.TabIndex = 0;
     
      this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOk.AutoSize = false;
      this.buttonOk.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject ("buttonOk.ButtonDisabledImage")));
      this.buttonOk.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject ("buttonOk.ButtonDownImage")));
      this.buttonOk.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject ("buttonOk.ButtonSelectedImage")));
      this.buttonOk.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject ("buttonOk.ButtonUpImage")));
      this.buttonOk.Location = new System.Drawing.Point (259, 0);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size (32, 30);
      this.buttonOk.TabIndex = 5;
      this.buttonOk.Visible = false;
      this.buttonOk.Click += new System.EventHandler (this.buttonOk_Click);
      
      this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonExit.AutoSize = false;
      this.buttonExit.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject ("buttonExit.ButtonDisabledImage")));
      this.buttonExit.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject ("buttonExit.ButtonDownImage")));
      this.buttonExit.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject ("buttonExit.ButtonSelectedImage")));
      this.buttonExit.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject ("buttonExit.ButtonUpImage")));
      this.buttonExit.Location = new System.Drawing.Point (291, 0);
      this.buttonExit.Name = "buttonExit";
      this.buttonExit.Size = new System.Drawing.Size (28, 30);
      this.buttonExit.TabIndex = 3;
      this.buttonExit.TabStop = false;
      this.buttonExit.Click += new System.EventHandler (this.buttonExit_Click);
      this.buttonExit.MouseDown += new System.Windows.Forms.MouseEventHandler (this.buttonExit_MouseDown);
      // 
      // gpsReceiver
      // 
      this.gpsReceiver.InvokationTarget = this;
      serialPortConfig1.BaudRate = 4800;
      serialPortConfig1.DataBits = 8;
      serialPortConfig1.Parity = System.IO.Ports.Parity.None;
      serialPortConfig1.PortName = "COM1";
      serialPortConfig1.StopBits = System.IO.Ports.StopBits.One;
      this.gpsReceiver.PortConfiguration = serialPortConfig1;
      this.gpsReceiver.SimulationRate = 300;
      this.gpsReceiver.Status = Cydania.Gps.GpsStatus.Disconnected;
      this.gpsReceiver.PortConfigurationChanged += new System.EventHandler( this.gpsReceiver_PortConfigurationChanged );
      // 
      // timerCloseApp
      // 
            this.timerCloseApp.Interval = 1000;
            this.timerCloseApp.Tick += new System.EventHandler(this.timerCloseApp_Tick);
      // 
      // hardwareButtonOK
      // 
            this.hardwareButtonOK.AssociatedControl = this;
      this.hardwareButtonOK.HardwareKey = Microsoft.WindowsCE.Forms.HardwareKeys.ApplicationKey4;
      // 
      // statusBar
      // 
      this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.statusBar.GpsButtonEnabled = true;
      this.statusBar.Location = new System.Drawing.Point (0, 210);
      this.statusBar.Name = "statusBar";
      this.statusBar.Size = new System.Drawing.Size (320, 30);
      this.statusBar.SoftKeyboardButtonVisible = false;
      this.statusBar.TabIndex = 1;
      this.statusBar.TabStop = false;
      this.statusBar.ButtonSoftKeyboardClicked += new System.EventHandler (this.statusBar_ButtonSoftKeyboardClicked);
      this.statusBar.ButtonGpsClicked += new System.EventHandler (this.statusBar_ButtonGpsClicked);
     
      this.trialPeriod.CurrentDate = new System.DateTime (0L);
      this.trialPeriod.Duration = System.TimeSpan.Parse ("87.00:00:00");
      this.trialPeriod.PrewarningDuration = System.TimeSpan.Parse ("25.00:00:00");
     
      this.lapLogger.LogFileInfo = null;
      // 
      // FormMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb (((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
      this.ClientSize = new System.Drawing.Size (320, 240);
      this.ControlBox = false;
      this.Controls.Add (this.buttonExit);
      this.Controls.Add (this.buttonOk);
      this.Controls.Add (this.panelScreen);
      this.Controls.Add (this.statusBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.KeyPreview = true;
      this.Location = new System.Drawing.Point (0, 0);
      this.MinimizeBox = false;
      this.Name = "FormMain";
      this.Text = "iLap";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.KeyUp += new System.Windows.Forms.KeyEventHandler (this.FormMain_KeyUp);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler (this.FormMain_KeyDown);
      this.panelScreen.ResumeLayout (false);
      this.ResumeLayout (false);
    }
    #endregion
  }
}
