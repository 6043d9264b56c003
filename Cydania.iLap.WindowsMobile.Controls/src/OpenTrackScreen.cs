/*
 * Lists the user's saved track names and opens the selected one, then switches to the lap time
 * screen. When the screen is sited it gets the title bar and track manager services. Each
 * activation refills the list from the track manager. The OK button, the Enter key in the list and
 * the list selection all pass through IsValidTrackNameSelected. OpenTrack blocks the UI while the
 * track loads and restores it on success or failure. A failure shows one reused error dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Cydania.Gps;
using Cydania.GUI.WindowsMobile;
using Cydania.GUI;


namespace Cydania.iLap.WindowsMobile.Controls
{
	/// <summary>
	/// Lists the user's saved tracks, opens the chosen one through the track manager and then moves
	/// to the lap time screen.
	/// </summary>
	public class OpenTrackScreen : System.Windows.Forms.UserControl, IScreen
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lstTracks;
		private ImageButton btnCancel;
		private ImageButton btnOK;
		private iLap.WindowsMobile.Controls.DisplayPanel pnlTrackListBg;
		private Cydania.iLap.WindowsMobile.Controls.TitleBar titleBar1;

		IScreenController screenController;
		private Cydania.iLap.WindowsMobile.Controls.ITitleBar titleBar;
		private Cydania.iLap.ITrackManager trackManager;
		/// <summary>
		/// Created once in the constructor with an empty message. OpenTrack fills in the message
		/// each time it shows the dialog.
		/// </summary>
		private ErrorMsgBox openErrorDlg;
		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenTrackScreen));
            this.lstTracks = new System.Windows.Forms.ListBox();
            this.btnCancel = new Cydania.GUI.WindowsMobile.ImageButton();
            this.btnOK = new Cydania.GUI.WindowsMobile.ImageButton();
            this.pnlTrackListBg = new iLap.WindowsMobile.Controls.DisplayPanel();
            this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
            this.SuspendLayout();
            // 
            // lstTracks
            // 
            this.lstTracks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTracks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
            this.lstTracks.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lstTracks.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
            this.lstTracks.Location = new System.Drawing.Point(9, 39);
            this.lstTracks.Name = "lstTracks";
            this.lstTracks.Size = new System.Drawing.Size(301, 97);
            this.lstTracks.TabIndex = 0;
            this.lstTracks.SelectedIndexChanged += new System.EventHandler(this.lstTracks_SelectedIndexChanged);
            this.lstTracks.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstTracks_KeyUp);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = false;
            this.btnCancel.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonDisabledImage")));
            this.btnCancel.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonDownImage")));
            this.btnCancel.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonSelectedImage")));
            this.btnCancel.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonUpImage")));
            this.btnCancel.Location = new System.Drawing.Point(93, 142);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 66);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AutoSize = false;
            this.btnOK.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDisabledImage")));
            this.btnOK.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDownImage")));
            this.btnOK.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonSelectedImage")));
            this.btnOK.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonUpImage")));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(206, 142);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(111, 66);
            this.btnOK.TabIndex = 1;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlTrackListBg
            // 
            this.pnlTrackListBg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTrackListBg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
            this.pnlTrackListBg.Location = new System.Drawing.Point(3, 33);
            this.pnlTrackListBg.Name = "pnlTrackListBg";
            this.pnlTrackListBg.Size = new System.Drawing.Size(314, 108);
            this.pnlTrackListBg.TabIndex = 9;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(320, 30);
            this.titleBar1.TabIndex = 10;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // OpenTrackScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.lstTracks);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlTrackListBg);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
            this.Name = "OpenTrackScreen";
            this.Size = new System.Drawing.Size(320, 210);
            this.ResumeLayout(false);

		}
		#endregion

		public OpenTrackScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            openErrorDlg = new ErrorMsgBox("Error Opening Track!", "");
		}

		#region IScreen Members

		public void OnKeyDownEx(KeyEventArgs e)
		{
		}

		/// <summary>
		/// Uses titleBar without a null check, so the Site setter must have found an ITitleBar
		/// service before this runs.
		/// </summary>
		public void Activate()
		{
			titleBar.CloseButtonVisible = true;
			titleBar.CloseButtonEnabled = true;

			// Refilled on every activation so tracks saved elsewhere show up.
			UpdateTrackList();
		}

		private void UpdateTrackList()
		{
			// Cleared before the null check, so without a track manager the list is left empty
			// rather than stale.
			lstTracks.Items.Clear();

			if (trackManager == null)
				return;

            // Items appear in the order UserTrackNames yields them.
            foreach (string trackName in trackManager.UserTrackNames)
                lstTracks.Items.Add(trackName);

			// Selecting the first item raises SelectedIndexChanged, which enables the OK button.
			if (lstTracks.Items.Count > 0)
			  lstTracks.SelectedIndex = 0;
		}

		public bool Deactivate()
		{
			return true;	// allow to leave this screen
		}

		public bool OnOKClicked()
		{
			return true;	// allow to leave this screen
		}

		public bool OnCloseClicked()
		{
			return true;	// allow to leave this screen
		}

		public IScreenController ScreenController
		{
			get { return screenController; }
			set { screenController = value; }
		}

		public ScreenOrientation Orientation
		{
			get { return ScreenOrientation.Landscape; }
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

				// Services are only resolved once the screen is sited; Activate uses titleBar, so
				// siting must come first.
				if (Site != null)
				{
					titleBar = Site.GetService(typeof(ITitleBar)) as ITitleBar;
					trackManager = Site.GetService(typeof(ITrackManager)) as ITrackManager;
				}
			}
		}

		#endregion

		private bool IsValidTrackNameSelected
		{
			get
			{
				// A null or empty name counts as no selection; this gates both the OK button and
				// the Enter key.
				return ((lstTracks.SelectedItem != null) && 
					   (string.IsNullOrEmpty(lstTracks.SelectedItem.ToString()) == false));
			}
		}

		private string SelectedTrackName
		{
			get
			{
				// Returns an empty string instead of null. DoOpenTrack only calls OpenTrack when
				// IsValidTrackNameSelected holds, so this fallback is not normally sent to the
				// track manager.
				if (lstTracks.SelectedItem == null) return "";

				return lstTracks.SelectedItem.ToString();
			}
		}

		private void lstTracks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnOK.Enabled = IsValidTrackNameSelected;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves without opening anything; the list selection has no effect after this.
			screenController.NavigateBack();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DoOpenTrack();
		}

		/// <summary>
		/// Both the OK button and Enter go through this method. It checks again because Enter in
		/// the list does not depend on whether the OK button is enabled.
		/// </summary>
		private void DoOpenTrack()
		{
			if (IsValidTrackNameSelected)
			{
				OpenTrack();
			}
		}

		/// <summary>
		/// Only Return triggers an open; other keys are left to the ListBox's default handling.
		/// </summary>
		private void lstTracks_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				DoOpenTrack();
		}

		private void OpenTrack()
		{
			// Opening runs on the UI thread, so the screen is disabled and repainted before the
			// blocking call.
			Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			Refresh();

			try
			{
				// Any exception thrown while opening is caught below, so the screen never stays
				// disabled with a wait cursor.
				trackManager.OpenTrack(SelectedTrackName);

				// The screen is restored before navigating away; the catch path restores it the
				// same way.
				Enabled = true;
				Refresh();
				Cursor.Current = Cursors.Default;

				GoToLapTimerScreen();
			}
			catch (Exception ex)
			{
				Enabled = true;
				Refresh();
				Cursor.Current = Cursors.Default;

				// One dialog instance is reused, with only its message replaced per failure.
				openErrorDlg.Message = ex.Message;
				// The screen stays on the track list after an error, so the user can pick another
				// track or cancel.
				screenController.ShowDialog(openErrorDlg);
			}
		}

		private void GoToLapTimerScreen()
		{
			screenController.NavigateTo("HorizontalLapTime", false);
		}
	}
}
