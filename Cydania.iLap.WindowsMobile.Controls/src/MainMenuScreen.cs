/*
 * Shows the landscape main menu: a title bar above a panel of four image buttons that open the lap
 * timer, the about screen or the settings screen, or exit the program. The host first sets Site,
 * from which the control takes its menu manager, title bar and settings services. It then sets
 * ScreenController, and the control is enabled only while one is set. Activate installs this
 * screen's soft-key menu, shows the close button, clears the navigation history and fills the
 * version label; it reads settings without a null check, so Site must have supplied that service.
 * Deactivate removes the menu again. A lap timer click first raises LapTimerButtonClicked, so a
 * handler can stop that navigation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Cydania.GUI.WindowsMobile;
using Cydania.iLap.WindowsMobile.Controls.Light;

namespace Cydania.iLap.WindowsMobile.Controls
{
  /// <summary>
  /// Represents the main menu screen.
  /// </summary>
  public class MainMenuScreen : UserControl, IScreen
  {
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuScreen));
        this.panelButtons = new System.Windows.Forms.Panel();
        this.buttonLapTimer = new Cydania.GUI.WindowsMobile.ImageButton();
        this.buttonAbout = new Cydania.GUI.WindowsMobile.ImageButton();
        this.buttonSettings = new Cydania.GUI.WindowsMobile.ImageButton();
        this.imageButton1 = new Cydania.GUI.WindowsMobile.ImageButton();
        this.lblPadding = new System.Windows.Forms.Label();
        this.lblVersion = new System.Windows.Forms.Label();
        this.flowLayout = new Cydania.GUI.WindowsMobile.FlowLayout(this.components);
        this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
        this.panelButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelButtons
        // 
        this.panelButtons.AutoScroll = true;
        this.panelButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
        this.panelButtons.Controls.Add(this.buttonLapTimer);
        this.panelButtons.Controls.Add(this.buttonAbout);
        this.panelButtons.Controls.Add(this.buttonSettings);
        this.panelButtons.Controls.Add(this.imageButton1);
        this.panelButtons.Controls.Add(this.lblPadding);
        this.panelButtons.Controls.Add(this.lblVersion);
        this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelButtons.Location = new System.Drawing.Point(0, 30);
        this.panelButtons.Name = "panelButtons";
        this.panelButtons.Size = new System.Drawing.Size(320, 180);
        // 
        // buttonLapTimer
        // 
        this.buttonLapTimer.AutoSize = false;
        this.buttonLapTimer.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("buttonLapTimer.ButtonDisabledImage")));
        this.buttonLapTimer.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("buttonLapTimer.ButtonDownImage")));
        this.buttonLapTimer.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("buttonLapTimer.ButtonSelectedImage")));
        this.buttonLapTimer.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("buttonLapTimer.ButtonUpImage")));
        this.buttonLapTimer.Location = new System.Drawing.Point(3, 3);
        this.buttonLapTimer.Name = "buttonLapTimer";
        this.buttonLapTimer.Size = new System.Drawing.Size(158, 80);
        this.buttonLapTimer.TabIndex = 0;
        this.buttonLapTimer.Click += new System.EventHandler(this.buttonLapTimer_Click);
        // 
        // buttonAbout
        // 
        this.buttonAbout.AutoSize = false;
        this.buttonAbout.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("buttonAbout.ButtonDisabledImage")));
        this.buttonAbout.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("buttonAbout.ButtonDownImage")));
        this.buttonAbout.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("buttonAbout.ButtonSelectedImage")));
        this.buttonAbout.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("buttonAbout.ButtonUpImage")));
        this.buttonAbout.Location = new System.Drawing.Point(164, 3);
        this.buttonAbout.Name = "buttonAbout";
        this.buttonAbout.Size = new System.Drawing.Size(156, 80);
        this.buttonAbout.TabIndex = 1;
        this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
        // 
        // buttonSettings
        // 
        this.buttonSettings.AutoSize = false;
        this.buttonSettings.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("buttonSettings.ButtonDisabledImage")));
        this.buttonSettings.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("buttonSettings.ButtonDownImage")));
        this.buttonSettings.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("buttonSettings.ButtonSelectedImage")));
        this.buttonSettings.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("buttonSettings.ButtonUpImage")));
        this.buttonSettings.Location = new System.Drawing.Point(3, 86);
        this.buttonSettings.Name = "buttonSettings";
        this.buttonSettings.Size = new System.Drawing.Size(158, 79);
        this.buttonSettings.TabIndex = 2;
        this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
        // 
        // imageButton1
        // 
        this.imageButton1.AutoSize = false;
        this.imageButton1.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("imageButton1.ButtonDisabledImage")));
        this.imageButton1.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("imageButton1.ButtonDownImage")));
        this.imageButton1.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("imageButton1.ButtonSelectedImage")));
        this.imageButton1.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("imageButton1.ButtonUpImage")));
        this.imageButton1.Location = new System.Drawing.Point(164, 86);
        this.imageButton1.Name = "imageButton1";
        this.imageButton1.Size = new System.Drawing.Size(156, 79);
        this.imageButton1.TabIndex = 3;
        this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
        // 
        // lblPadding
        // 
        this.lblPadding.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
        this.lblPadding.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
        this.lblPadding.Location = new System.Drawing.Point(3, 168);
        this.lblPadding.Name = "lblPadding";
        this.lblPadding.Size = new System.Drawing.Size(156, 12);
        this.lblPadding.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblVersion
        // 
        this.lblVersion.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
        this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
        this.lblVersion.Location = new System.Drawing.Point(162, 168);
        this.lblVersion.Name = "lblVersion";
        this.lblVersion.Size = new System.Drawing.Size(156, 12);
        this.lblVersion.Text = "0.0.0.0";
        this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.lblVersion.Visible = false;
        // 
        // flowLayout
        // 
        this.flowLayout.Control = this.panelButtons;
        this.flowLayout.Spacing = 3;
        // 
        // titleBar1
        // 
        this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
        this.titleBar1.Location = new System.Drawing.Point(0, 0);
        this.titleBar1.Name = "titleBar1";
        this.titleBar1.Size = new System.Drawing.Size(320, 30);
        this.titleBar1.TabIndex = 6;
        this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
        // 
        // MainMenuScreen
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
        this.Controls.Add(this.panelButtons);
        this.Controls.Add(this.titleBar1);
        this.Name = "MainMenuScreen";
        this.Size = new System.Drawing.Size(320, 210);
        this.panelButtons.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    public MainMenuScreen()
    {
      InitializeComponent();

      // One menu is built here and handed to the menu manager again on every Activate.
      menu = new MainMenuScreenMenu();
    }

    public void OnKeyDownEx(KeyEventArgs e)
    {
      // Not used
    }
        
    public void Activate()
    {
      // The menu manager comes from Site and is null when the site lacks that service.
      if(menuManager != null)
      {
        menuManager.Menu = menu;
      }
            
      if(titleBar != null)
      {
        titleBar.CloseButtonVisible = true;
      }

      // Every activation empties the controller's navigation history; screenController must
      // already be set.
      screenController.ClearHistory();

      // The label reads the version formatted with ToString(2), a space, "T", then a space and the
      // build date as yyyy-MM-dd.
      lblVersion.Text = settings.ApplicationVersion.ToString(2) + " ";
      lblVersion.Text += "T";
      lblVersion.Text += settings.ApplicationBuildDate.ToString(" yyyy-MM-dd");
    }

    public bool Deactivate()
    {
      if(menuManager != null)
      {
        menuManager.Menu = null;
      }

      // The menu never refuses to be left; it only removes its soft-key menu.
      return true;
    }
      
    public bool OnOKClicked()
    {
      return true;
    }

    public bool OnCloseClicked()
    {
      return true;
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
        // Without a controller every button handler would dereference null, so the whole control
        // is disabled until one is set.
        Enabled = (screenController != null);
      }
    }
    
    public ScreenOrientation Orientation
    {
      get
      {
        // The screen always asks for landscape, whatever the device's current orientation.
        return ScreenOrientation.Landscape;
      }
    }

    public override ISite Site
    {
      set
      {
        base.Site = value;
        // The services are looked up again each time a site is assigned; "as" leaves a field null
        // when the site does not offer that service.
        if(Site != null)
        {
          menuManager = Site.GetService(typeof(IMenuManager)) as IMenuManager;
          titleBar = Site.GetService(typeof(ITitleBar)) as ITitleBar;
          settings = Site.GetService(typeof(ISettings)) as ISettings;
        }
      }
    }

    private void buttonSettings_Click(object sender, System.EventArgs e)
    {
      screenController.NavigateTo("Settings");
    }

    private void buttonLapTimer_Click(object sender, System.EventArgs e)
    {
      // Cancel starts false, so navigation goes ahead unless a LapTimerButtonClicked handler sets
      // it.
      CancelEventArgs args = new CancelEventArgs(false);
      OnLapTimerButtonClicked(args);
      if(!args.Cancel)
      {
        screenController.NavigateTo("LapTimer");
      }
    }

    private void buttonAbout_Click(object sender, System.EventArgs e)
    {
      screenController.NavigateTo("About");
    }

    private void imageButton1_Click(object sender, EventArgs e)
    {
      // The fourth button ends the program rather than opening a screen.
      screenController.ExitApplication();
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
    }

    public bool LapTimerEnabled
    {
      get
      {
        return this.buttonLapTimer.Enabled;
      }
      set
      {
        // Lets the owner grey out the lap timer button; the other buttons are unaffected.
        this.buttonLapTimer.Enabled = value;
      }
    }
    
	public event System.ComponentModel.CancelEventHandler LapTimerButtonClicked;
    
	protected virtual void OnLapTimerButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		// With no subscriber the event is null and the click navigates directly.
		if (LapTimerButtonClicked != null)
		{
			LapTimerButtonClicked(this, e);
		}
	}

    private IScreenController screenController;
    private IMenuManager menuManager;
    private ITitleBar titleBar;
    private ISettings settings;
    /// <summary>
    /// Created once in the constructor and reused across activations.
    /// </summary>
    private MainMenuScreenMenu menu;

    private System.ComponentModel.IContainer components;
    private Cydania.GUI.WindowsMobile.ImageButton buttonLapTimer;
    private Cydania.GUI.WindowsMobile.ImageButton buttonAbout;
    private Cydania.GUI.WindowsMobile.ImageButton buttonSettings;
    private System.Windows.Forms.Panel panelButtons;
    private Cydania.GUI.WindowsMobile.FlowLayout flowLayout;
    private Cydania.GUI.WindowsMobile.ImageButton imageButton1;
    private System.Windows.Forms.Label lblVersion;
    private System.Windows.Forms.Label lblPadding;
    private TitleBar titleBar1;
  }
}
