/*
 * A 320-by-30 status strip with a GPS status icon button on the left, a soft-keyboard button that
 * starts hidden, and stretched background and logo pictures. When the Site property is assigned,
 * it asks the site for a GPS receiver and subscribes one handler to two of the receiver's events.
 * That handler swaps the GPS button's up image among three resource icons. Clicks on either button
 * are raised again as this control's own events, with the control as the sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cydania.iLap.WindowsMobile.Controls.Properties;
using Cydania.Gps;

namespace Cydania.iLap.WindowsMobile.Controls {
	public class StatusBar : UserControl {
		private System.ComponentModel.IContainer components;
		private Cydania.GUI.WindowsMobile.ImageButton buttonGpsStatus;
		private PictureBox piciLap;
		private PictureBox picBg;
		private Cydania.GUI.WindowsMobile.ImageButton btnSoftKbd;

		/// <summary>
		/// Loaded once in the constructor; until the receiver raises an event, the GPS button keeps
		/// the up image set in InitializeComponent.
		/// </summary>
		protected Image gpsNoFixImage, gpsNotConnectedImage, gpsConnectedImage;

		/// <summary>
		/// Set only by the Site setter, and null when there is no site or the site offers no
		/// receiver.
		/// </summary>
		protected Cydania.Gps.IGpsReceiver gps;

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Unhook so the receiver no longer references this disposed control.
				if (gps != null) {
					gps.StatusChanged -= new EventHandler(gps_StatusChanged);
					gps.HasValidPositionChanged -= new EventHandler(gps_StatusChanged);
					gps = null;
				}
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusBar));
			this.piciLap = new System.Windows.Forms.PictureBox();
			this.picBg = new System.Windows.Forms.PictureBox();
			this.buttonGpsStatus = new Cydania.GUI.WindowsMobile.ImageButton();
			this.btnSoftKbd = new Cydania.GUI.WindowsMobile.ImageButton();
			this.SuspendLayout();
			// 
			// piciLap
			// 
			this.piciLap.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.piciLap.Image = ((System.Drawing.Image)(resources.GetObject("piciLap.Image")));
			this.piciLap.Location = new System.Drawing.Point(267, 0);
			this.piciLap.Name = "piciLap";
			this.piciLap.Size = new System.Drawing.Size(53, 30);
			this.piciLap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// picBg
			// 
			this.picBg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picBg.Image = ((System.Drawing.Image)(resources.GetObject("picBg.Image")));
			this.picBg.Location = new System.Drawing.Point(30, 0);
			this.picBg.Name = "picBg";
			this.picBg.Size = new System.Drawing.Size(290, 30);
			this.picBg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// buttonGpsStatus
			// 
			this.buttonGpsStatus.AutoSize = false;
			this.buttonGpsStatus.ButtonDisabledImage = null;
			this.buttonGpsStatus.ButtonDownImage = null;
			this.buttonGpsStatus.ButtonSelectedImage = null;
			this.buttonGpsStatus.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("buttonGpsStatus.ButtonUpImage")));
			this.buttonGpsStatus.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonGpsStatus.Location = new System.Drawing.Point(0, 0);
			this.buttonGpsStatus.Name = "buttonGpsStatus";
			this.buttonGpsStatus.Size = new System.Drawing.Size(30, 30);
			this.buttonGpsStatus.TabIndex = 0;
			this.buttonGpsStatus.Click += new System.EventHandler(this.buttonGpsStatus_Click);
			// 
			// btnSoftKbd
			// 
			this.btnSoftKbd.AutoSize = false;
			this.btnSoftKbd.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnSoftKbd.ButtonDisabledImage")));
			this.btnSoftKbd.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnSoftKbd.ButtonDownImage")));
			this.btnSoftKbd.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnSoftKbd.ButtonSelectedImage")));
			this.btnSoftKbd.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnSoftKbd.ButtonUpImage")));
			this.btnSoftKbd.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSoftKbd.Location = new System.Drawing.Point(30, 0);
			this.btnSoftKbd.Name = "btnSoftKbd";
			this.btnSoftKbd.Size = new System.Drawing.Size(51, 30);
			this.btnSoftKbd.TabIndex = 8;
			this.btnSoftKbd.Visible = false;
			this.btnSoftKbd.Click += new System.EventHandler(this.btnSoftKbd_Click);
			// 
			// StatusBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.btnSoftKbd);
			this.Controls.Add(this.piciLap);
			this.Controls.Add(this.picBg);
			this.Controls.Add(this.buttonGpsStatus);
			this.Name = "StatusBar";
			this.Size = new System.Drawing.Size(320, 30);
			this.ResumeLayout(false);
		}

		#endregion

		public StatusBar() {
			InitializeComponent();
			this.gpsNoFixImage = Resources.GPSNoFix;
			this.gpsNotConnectedImage = Resources.GPSDisconnected;
			this.gpsConnectedImage = Resources.GPSConnected;
		}

		public event EventHandler ButtonGpsClicked;

		/// <summary>
		/// Subscribers receive this control as the sender, not the inner button.
		/// </summary>
		private void buttonGpsStatus_Click(object sender, EventArgs e) {
			if(ButtonGpsClicked != null) ButtonGpsClicked(this, EventArgs.Empty);
		}

		public event EventHandler ButtonSoftKeyboardClicked;

		protected virtual void OnButtonSoftKeyboardClicked() {
			if(ButtonSoftKeyboardClicked != null) ButtonSoftKeyboardClicked(this, EventArgs.Empty);
		}

		public bool GpsButtonEnabled {
			get {
				return this.buttonGpsStatus.Enabled;
			}
			set {
				// Returning early when the value is unchanged avoids assigning Enabled again on
				// the inner button.
				if(value == this.buttonGpsStatus.Enabled) return;
				this.buttonGpsStatus.Enabled = value;
			}
		}

		public bool SoftKeyboardButtonVisible {
			get {
				return btnSoftKbd.Visible;
			}
			set {
				btnSoftKbd.Visible = value;
			}
		}

		public override ISite Site {
			get {
				return base.Site;
			}
			set {
				// Assigning the same site again returns early, so the receiver subscription is
				// kept rather than dropped and rebuilt.
				if(base.Site == value) return;

				base.Site = value;

				// Detach from the previous receiver first so it stops calling into and referencing
				// this control; a new delegate removes the old one because delegates compare by
				// target and method.
				if(gps != null) {
					gps.StatusChanged -= new EventHandler(gps_StatusChanged);
					gps.HasValidPositionChanged -= new EventHandler(gps_StatusChanged);
					gps = null;
				}

				if(base.Site == null) return;
				// If the container offers no receiver, gps stays null and the icon is never
				// updated.
				gps = Site.GetService(typeof(Cydania.Gps.IGpsReceiver)) as Cydania.Gps.IGpsReceiver;
				if(gps != null) {
					// One handler serves both events because the icon depends on Status and
					// HasValidPosition together.
					gps.StatusChanged += new EventHandler(gps_StatusChanged);
					gps.HasValidPositionChanged += new EventHandler(gps_StatusChanged);
				}
			}
		}

		/// <summary>
		/// Connected with a valid position shows connected, connected without one shows no fix, and
		/// any other status shows disconnected.
		/// </summary>
		private void gps_StatusChanged(object sender, EventArgs e) {
			// The handler reads the gps field rather than the sender; the field is cleared only
			// after both subscriptions have been removed.
			if(gps.Status == GpsStatus.Connected)
				this.buttonGpsStatus.ButtonUpImage = gps.HasValidPosition ? gpsConnectedImage : gpsNoFixImage;
			else
				this.buttonGpsStatus.ButtonUpImage = gpsNotConnectedImage;
		}

		/// <summary>
		/// Subscribers run first, and then Refresh repaints the bar.
		/// </summary>
		private void btnSoftKbd_Click(object sender, EventArgs e) {
			OnButtonSoftKeyboardClicked();
			Refresh();
		}
	}
}
