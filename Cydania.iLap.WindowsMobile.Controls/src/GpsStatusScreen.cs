/*
 * A dialog that subscribes one handler to all six change events of the receiver found in its site,
 * and refreshes every value label whenever any of them fires. Subscription happens when the site
 * is set and is undone in Dispose, so the receiver stops calling into the dialog once it is
 * disposed. The labels are updated on whatever thread the receiver raises its events on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cydania.Gps;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// Modal dialog with the GPS receiver's status, fix, satellites, dilution of precision and
    /// position, kept current from the receiver's events. The receiver comes from the site.
    /// </summary>
    public class GpsStatusScreen : Form
    {
        private IGpsReceiver gps;
        /// <summary>
        /// One delegate instance is kept for the dialog's lifetime, so DisconnectGps removes the
        /// same object that was added.
        /// </summary>
        private EventHandler gpsChangedHandler;

        public GpsStatusScreen()
        {
            InitializeComponent();
            // The subscription waits for the site, which is assigned after construction.
            gpsChangedHandler = new EventHandler(gps_Changed);
        }

        /// <summary>
        /// Closes the dialog as its OK button does.
        /// </summary>
        public void CloseDialog()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public override ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                base.Site = value;
                if (this.Site != null)
                {
                    gps = this.Site.GetService(typeof(IGpsReceiver)) as IGpsReceiver;
                }
                // With no receiver in the site, the value labels keep their "-" placeholders.
                if (gps != null)
                {
                    gps.StatusChanged += gpsChangedHandler;
                    gps.PositionChanged += gpsChangedHandler;
                    gps.HasValidPositionChanged += gpsChangedHandler;
                    gps.FixChanged += gpsChangedHandler;
                    gps.DilutionOfPrecisionChanged += gpsChangedHandler;
                    gps.NumberOfLockedSatellitesChanged += gpsChangedHandler;
                }
                // Shows the current state at once instead of waiting for the next event.
                UpdateValues();
            }
        }

        private void DisconnectGps()
        {
            if (gps == null)
            {
                return;
            }
            gps.StatusChanged -= gpsChangedHandler;
            gps.PositionChanged -= gpsChangedHandler;
            gps.HasValidPositionChanged -= gpsChangedHandler;
            gps.FixChanged -= gpsChangedHandler;
            gps.DilutionOfPrecisionChanged -= gpsChangedHandler;
            gps.NumberOfLockedSatellitesChanged -= gpsChangedHandler;
            // Cleared so that a second call does nothing and UpdateValues stops reading the
            // receiver.
            gps = null;
        }

        private void gps_Changed(object sender, EventArgs e)
        {
            // Every event refreshes all labels, whichever value changed.
            UpdateValues();
        }

        private void UpdateValues()
        {
            if (gps == null)
            {
                return;
            }
            lblStatusValue.LabelText = gps.Status.ToString();
            // The fix type is shown only with a valid position. Otherwise the label reads "No
            // fix", even if a fix type was reported.
            lblFixValue.LabelText = gps.HasValidPosition ? gps.Fix.ToString() : "No fix";
            lblSatellitesValue.LabelText = gps.NumberOfLockedSatellites.ToString();
            // NaN shows as "-". Other values get one decimal with the invariant culture, so 2.46
            // shows as "2.5".
            lblDopValue.LabelText = float.IsNaN(gps.DilutionOfPrecision) ? "-"
                : gps.DilutionOfPrecision.ToString("0.0", CultureInfo.InvariantCulture);
            GPSPosition position = gps.Position;
            // Latitude then longitude, in degrees with six decimals. The invariant culture keeps
            // the decimal separator a point.
            lblPositionValue.LabelText = (position != null && position.FixIsValid)
                ? position.Latitude.TotalDegrees.ToString("F6", CultureInfo.InvariantCulture) + " "
                    + position.Longitude.TotalDegrees.ToString("F6", CultureInfo.InvariantCulture)
                : "-";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The dialog covers its owner's client area above the status bar.
            if (this.Owner != null)
            {
                // PointToScreen(Point.Empty) is the owner's client origin in screen coordinates.
                // StartPosition is Manual, so this location is kept.
                this.Location = this.Owner.PointToScreen(Point.Empty);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CloseDialog();
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private TitleBar titleBar1;
        private DisplayPanel displayPanel1;
        private ImageButton btnOK;
        private ShadowedLabel lblStatusValue;
        private ShadowedLabel lblFixValue;
        private ShadowedLabel lblSatellitesValue;
        private ShadowedLabel lblDopValue;
        private ShadowedLabel lblPositionValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes before the controls are disposed, so a later event cannot update
                // disposed labels.
                DisconnectGps();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Caption and value labels are made in one loop, with row i at y = 40 + 22·i, so the
        /// Position row sits at 128. Array order decides which field each value label becomes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GpsStatusScreen));
            this.titleBar1 = new TitleBar();
            this.displayPanel1 = new DisplayPanel();
            this.btnOK = new ImageButton();
            this.SuspendLayout();
            string[] captions = new string[] { "Status:", "Fix:", "Satellites:", "DOP:", "Position:" };
            ShadowedLabel[] values = new ShadowedLabel[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                this.Controls.Add(GpsSettingsScreen.NewLabel(captions[i], 12, 40 + i * 22, 90, 20));
                values[i] = GpsSettingsScreen.NewLabel("-", 104, 40 + i * 22, 205, 20);
                values[i].Name = "lblValue" + i;
                this.Controls.Add(values[i]);
            }
            this.lblStatusValue = values[0];
            this.lblFixValue = values[1];
            this.lblSatellitesValue = values[2];
            this.lblDopValue = values[3];
            this.lblPositionValue = values[4];
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.AutoSize = false;
            this.btnOK.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDisabledImage")));
            this.btnOK.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDownImage")));
            this.btnOK.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonSelectedImage")));
            this.btnOK.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonUpImage")));
            this.btnOK.Location = new Point(206, 158);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(111, 50);
            this.btnOK.TabIndex = 0;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // displayPanel1
            // 
            this.displayPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.displayPanel1.BackColor = Color.FromArgb(101, 101, 101);
            this.displayPanel1.Location = new Point(3, 34);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new Size(314, 120);
            this.displayPanel1.TabStop = false;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = DockStyle.Top;
            this.titleBar1.Location = new Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new Size(320, 30);
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // GpsStatusScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(120, 120, 120);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.displayPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "GpsStatusScreen";
            this.ShowInTaskbar = false;
            this.Size = new Size(320, 210);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "GPS Status";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
