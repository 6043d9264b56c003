/*
 * Three image buttons sit in a panel that the flow layout arranges with 2-pixel spacing, under a
 * title bar docked at the top. The screen works with the rest of the program through two objects.
 * The screen controller is set through ScreenController and used by the click handlers. The title
 * bar service is fetched by the Site setter and used by Activate. Arrow keys do nothing here, and
 * Deactivate, OK and Close return true with no other work.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// Menu screen with three buttons. Each button opens another settings screen by name through
    /// the screen controller.
    /// </summary>
    public class SettingsScreen : System.Windows.Forms.UserControl, IScreen
    {
        /// <summary>
        /// Owns the flow layout, which is created with this container, so Dispose releases that
        /// component too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlButtons;
        private Cydania.GUI.WindowsMobile.ImageButton buttonGps;
        private Cydania.GUI.WindowsMobile.ImageButton btnGeneralSettings;
        private Cydania.GUI.WindowsMobile.ImageButton btnTrackLogSettings;
        private Cydania.GUI.WindowsMobile.FlowLayout flowLayout1;
        private IScreenController screenController;
        private ITitleBar titleBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Drawn title bar inside this control, separate from the titleBar service taken from Site,
        /// which is what Activate changes.
        /// </summary>
        private TitleBar titleBar1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsScreen));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.buttonGps = new Cydania.GUI.WindowsMobile.ImageButton();
            this.btnGeneralSettings = new Cydania.GUI.WindowsMobile.ImageButton();
            this.btnTrackLogSettings = new Cydania.GUI.WindowsMobile.ImageButton();
            this.flowLayout1 = new Cydania.GUI.WindowsMobile.FlowLayout(this.components);
            this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.pnlButtons.Controls.Add(this.buttonGps);
            this.pnlButtons.Controls.Add(this.btnGeneralSettings);
            this.pnlButtons.Controls.Add(this.btnTrackLogSettings);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Location = new System.Drawing.Point(0, 30);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(240, 260);
            // 
            // buttonGps
            // 
            this.buttonGps.AutoSize = false;
            this.buttonGps.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("buttonGps.ButtonDisabledImage")));
            this.buttonGps.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("buttonGps.ButtonDownImage")));
            this.buttonGps.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("buttonGps.ButtonSelectedImage")));
            this.buttonGps.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("buttonGps.ButtonUpImage")));
            this.buttonGps.Location = new System.Drawing.Point(2, 2);
            this.buttonGps.Name = "buttonGps";
            this.buttonGps.Size = new System.Drawing.Size(88, 88);
            this.buttonGps.TabIndex = 0;
            this.buttonGps.Click += new System.EventHandler(this.buttonGps_Click);
            // 
            // btnGeneralSettings
            // 
            this.btnGeneralSettings.AutoSize = false;
            this.btnGeneralSettings.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnGeneralSettings.ButtonDisabledImage")));
            this.btnGeneralSettings.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnGeneralSettings.ButtonDownImage")));
            this.btnGeneralSettings.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnGeneralSettings.ButtonSelectedImage")));
            this.btnGeneralSettings.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnGeneralSettings.ButtonUpImage")));
            this.btnGeneralSettings.Location = new System.Drawing.Point(92, 2);
            this.btnGeneralSettings.Name = "btnGeneralSettings";
            this.btnGeneralSettings.Size = new System.Drawing.Size(87, 88);
            this.btnGeneralSettings.TabIndex = 1;
            this.btnGeneralSettings.Click += new System.EventHandler(this.btnGeneralSettings_Click);
            // 
            // btnTrackLogSettings
            // 
            this.btnTrackLogSettings.AutoSize = false;
            this.btnTrackLogSettings.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnTrackLogSettings.ButtonDisabledImage")));
            this.btnTrackLogSettings.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnTrackLogSettings.ButtonDownImage")));
            this.btnTrackLogSettings.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnTrackLogSettings.ButtonSelectedImage")));
            this.btnTrackLogSettings.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnTrackLogSettings.ButtonUpImage")));
            this.btnTrackLogSettings.Location = new System.Drawing.Point(2, 92);
            this.btnTrackLogSettings.Name = "btnTrackLogSettings";
            this.btnTrackLogSettings.Size = new System.Drawing.Size(88, 88);
            this.btnTrackLogSettings.TabIndex = 2;
            this.btnTrackLogSettings.Click += new System.EventHandler(this.btnTrackLogSettings_Click);
            // 
            // flowLayout1
            // 
            this.flowLayout1.Control = this.pnlButtons;
            this.flowLayout1.Spacing = 2;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(240, 30);
            this.titleBar1.TabIndex = 4;
            this.titleBar1.TabStop = false;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // SettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.titleBar1);
            this.Name = "SettingsScreen";
            this.Size = new System.Drawing.Size(240, 290);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public SettingsScreen()
        {
            InitializeComponent();
        }
 

        #region IScreen Members

        /// <summary>
        /// Key presses have no effect here; moving on happens through the button clicks.
        /// </summary>
        public void OnKeyDownEx(System.Windows.Forms.KeyEventArgs e)
        {
        }

        #endregion

        #region IScreen Members

        public void Activate()
        {
            // titleBar is set only when Site supplies an ITitleBar, so Site must be assigned
            // before this screen is activated.
            titleBar.CloseButtonVisible = true;
        }

        public bool Deactivate()
        {
            return true;
        }

        #endregion

        #region IScreen Members

        public bool OnOKClicked()
        {
            return true;
        }

        /// <summary>
        /// Returns true without navigating, unlike the lap timer screen, which navigates to Main
        /// itself and returns false.
        /// </summary>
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
            }
        }

        #endregion

        #region IScreen Members

        public ScreenOrientation Orientation
        {
            get { return ScreenOrientation.Landscape; }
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
                // Unlike the lap timer screen, this one subscribes to no events, so reassigning
                // Site only fetches the title bar again.
                base.Site = value;
                // When the screen leaves its site, titleBar keeps the old service, so a later
                // Activate still uses it.
                if (this.Site != null)
                {
                    titleBar = this.Site.GetService(typeof(ITitleBar)) as ITitleBar;
                }
            }
        }

        /// <summary>
        /// These names must match the screen names registered with the screen controller.
        /// NavigateTo gets the name as a plain string, so nothing checks it at compile time.
        /// </summary>
        private void buttonGps_Click(object sender, EventArgs e)
        {
            // Goes through the ScreenController property, so a controller must be set before any
            // button is clicked.
            ScreenController.NavigateTo("GPSSettings");
        }

        private void btnGeneralSettings_Click(object sender, EventArgs e)
        {
            ScreenController.NavigateTo("GeneralSettings");
        }

        private void btnTrackLogSettings_Click(object sender, EventArgs e)
        {
            ScreenController.NavigateTo("TrackLogSettings");
        }
    }

}
