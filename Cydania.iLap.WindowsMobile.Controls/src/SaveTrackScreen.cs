/*
 * Lets the user save the current track under a new or existing name through a track manager taken
 * from the Site. On activation the screen lists the user track names and fills the name input.
 * Picking a list item copies its name into the input, and OK is enabled only while the input is
 * not empty. OK saves at once when the name is new; otherwise it asks for confirmation first,
 * keeping the pending name in trackToSave until the dialog closes. A successful save clears the
 * track and navigates on with DialogResult.OK, while a failure shows the exception message in the
 * error dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
	public class SaveTrackScreen : UserControl, IScreen
	{
		private System.ComponentModel.IContainer components = null;
		private ImageButton btnOK;
		private ImageButton btnCancel;
		private DisplayPanel pnlTrackListBg;
		private TextBox inpTrack;
		private ListViewEx lstTracks;
		private DisplayPanel displayPanel1;
		private TitleBar titleBar1;

		/// <summary>
		/// Set through ScreenController, and must be set before Cancel or OK is clicked, since both
		/// handlers use it without a null check.
		/// </summary>
		private IScreenController screenController;
		private ITitleBar titleBar;
		private IStatusBar statusBar;
		private ITrackManager trackManager;
		private ErrorMsgBox saveErrorDlg;
		private MsgBoxScreen confirmOverwriteDlg;
		/// <summary>
		/// Holds the name across the overwrite confirmation. Empty means the input is filled with
		/// the current track name on the next refresh.
		/// </summary>
		private string trackToSave = "";
        
        public SaveTrackScreen()
        {
			InitializeComponent();
			// Both dialogs are created and subscribed once, so showing them again never adds a
			// second DialogClosed handler.
			saveErrorDlg = new ErrorMsgBox("Error Saving Track!", "");
            confirmOverwriteDlg = new MsgBoxScreen("Overwrite Track?", "");
            confirmOverwriteDlg.DialogClosed+=new EventHandler(confirmOverwriteDlg_DialogClosed);
        }

		#region IScreen
		public void OnKeyDownEx(KeyEventArgs e) {}

		/// <summary>
		/// Site must be assigned before activation so the title bar and status bar services are
		/// resolved.
		/// </summary>
		public void Activate() {
			titleBar.CloseButtonVisible = true;
			titleBar.CloseButtonEnabled = true;
			statusBar.SoftKeyboardButtonVisible = true;
			UpdateTrackList();
		}
		
		/// <summary>
		/// Rebuilds the list from UserTrackNames on every activation, giving each item the list's
		/// own colors. With no track manager, the list and input stay empty, so OK ends up
		/// disabled.
		/// </summary>
		private void UpdateTrackList() {
			lstTracks.Items.Clear();
			inpTrack.Text = "";
			if (trackManager == null)
				return;
			foreach (string name in trackManager.UserTrackNames) {
				ListViewItem item = lstTracks.Items.Add(new ListViewItem(name));
				item.BackColor = lstTracks.BackColor;
				item.ForeColor = lstTracks.ForeColor;
			}
			// A name kept from a declined overwrite comes back here instead of the current track
			// name.
			if (string.IsNullOrEmpty(trackToSave))
				inpTrack.Text = trackManager.CurrentTrack.Name;
			else
				inpTrack.Text = trackToSave;

			// Puts the caret after the last character with nothing selected, so typing appends to
			// the name.
			inpTrack.Select(inpTrack.Text.Length, 0);

            // Selecting a match raises SelectedIndexChanged, which writes the same text back into
            // the input.
            for (int i = 0; i < lstTracks.Items.Count; i++)
            {
                // The comparison is exact and case-sensitive: an input of "Monza" matches an item
                // "Monza" but not "monza". Every matching item is selected.
                if (lstTracks.Items[i].Text == inpTrack.Text)
                {
                    lstTracks.EnsureVisible(i);
                    lstTracks.Items[i].Selected = true;
                }
                
            }
		}

		public bool Deactivate() {
			return true;
		}

		public bool OnOKClicked() {
			return true;
		}

		public bool OnCloseClicked() {
			return true;
		}

		public IScreenController ScreenController {
			get { return screenController; }
			set { screenController = value; }
		}

		public ScreenOrientation Orientation {
			get { return ScreenOrientation.Landscape; }
		}

		/// <summary>
		/// Services are resolved again each time a non-null site is assigned. Assigning null keeps
		/// the services resolved before.
		/// </summary>
		public override ISite Site {
			get { return base.Site; }
			set {
				base.Site = value;
				if (Site != null) {
					titleBar = Site.GetService(typeof(ITitleBar)) as ITitleBar;
					statusBar = Site.GetService(typeof(IStatusBar)) as IStatusBar;
					trackManager = Site.GetService(typeof(ITrackManager)) as ITrackManager;
				}
			}
		}
		#endregion

		#region Events UI
		private void btnCancel_Click(object sender, EventArgs e) {
			screenController.NavigateBack();
		}

		private void btnOK_Click(object sender, EventArgs e) {
			// Captured before the dialog so the confirmation saves this exact name even if the
			// input changes meanwhile.
			trackToSave = inpTrack.Text;
			// The manager's TrackExists check decides between asking for confirmation and saving
			// directly.
			if (trackManager.TrackExists(trackToSave)) {
				confirmOverwriteDlg.Message = "Track " + trackToSave + " allready exist!";
				screenController.ShowDialog(confirmOverwriteDlg);
			}
			else
				DoSaveTrack();
		}

		private void confirmOverwriteDlg_DialogClosed(object sender, EventArgs e) {
			// Any answer but Yes keeps trackToSave, so the name is offered again on the next
			// activation.
			if (confirmOverwriteDlg.DialogResult != DialogResult.Yes)
				return;
			DoSaveTrack();
		}
		#endregion
		
		private void DoSaveTrack() {
			// Disabled with a wait cursor, repainted before the synchronous save blocks the UI
			// thread.
			Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			Refresh();
			try {
				SaveTrack();
				Enabled = true;
				Refresh();
				Cursor.Current = Cursors.Default;
				// Inside the try, so a failure while clearing or navigating also shows the error
				// dialog.
				GoToOKTargetScreen();
			}
			catch(Exception ex) {
				Enabled = true;
				Refresh();
				Cursor.Current = Cursors.Default;
				// The exception text becomes the body of the error dialog.
				saveErrorDlg.Message = ex.Message;
				screenController.ShowDialog(saveErrorDlg);
			}
			
			// Cleared after success or failure alike.
			trackToSave = "";
		}

		private void SaveTrack() {
			// Reads trackToSave, so it has to run before DoSaveTrack resets that field at its end.
			trackManager.SaveCurrentTrack(trackToSave);
		}
		
		private void GoToOKTargetScreen() {
			// The track is cleared before navigation, so the next screen no longer sees the track
			// that was just saved.
			trackManager.ClearTrack();
			screenController.NavigateTo(DialogResult.OK);
		}

		#region Event handlers
		private void lstTracks_SelectedIndexChanged(object sender, EventArgs e) {
			// An empty selection leaves the typed name untouched.
			if (lstTracks.SelectedIndices.Count == 0)
				return;
			// With several items selected, only the first selected index is used.
			inpTrack.Text = lstTracks.Items[lstTracks.SelectedIndices[0]].Text;
		}

		private void inpTrack_TextChanged(object sender, EventArgs e) {
			// OK stays disabled while the name is empty.
			btnOK.Enabled = !string.IsNullOrEmpty(inpTrack.Text);
		}
		#endregion

		/// <summary>
		/// The designer container is disposed only on an explicit dispose, not during finalization.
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
		/// Builds the fixed 320 by 210 layout. The sample list item and input text set here are
		/// replaced by UpdateTrackList on activation, and OK starts disabled until the input has
		/// text.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveTrackScreen));
			this.inpTrack = new System.Windows.Forms.TextBox();
			this.lstTracks = new ListViewEx();
			this.btnCancel = new ImageButton();
			this.btnOK = new ImageButton();
			this.pnlTrackListBg = new DisplayPanel();
			this.displayPanel1 = new DisplayPanel();
			this.titleBar1 = new TitleBar();
			this.SuspendLayout();
			// 
			// inpTrack
			// 
			this.inpTrack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.inpTrack.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.inpTrack.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.inpTrack.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.inpTrack.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
			this.inpTrack.Location = new System.Drawing.Point(9, 38);
			this.inpTrack.MaxLength = 64;
			this.inpTrack.Name = "inpTrack";
			this.inpTrack.Size = new System.Drawing.Size(301, 26);
			this.inpTrack.TabIndex = 0;
			this.inpTrack.Text = "SelectedTrack";
			this.inpTrack.WordWrap = false;
			this.inpTrack.TextChanged += new System.EventHandler(this.inpTrack_TextChanged);
			// 
			// lstTracks
			// 
			this.lstTracks.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lstTracks.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.lstTracks.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lstTracks.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lstTracks.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
			listViewItem1.Text = "Twin Ring Motegi";
			this.lstTracks.Items.Add(listViewItem1);
			this.lstTracks.Location = new System.Drawing.Point(9, 73);
			this.lstTracks.Name = "lstTracks";
			this.lstTracks.Size = new System.Drawing.Size(303, 63);
			this.lstTracks.TabIndex = 6;
			this.lstTracks.View = System.Windows.Forms.View.SmallIcon;
			this.lstTracks.SelectedIndexChanged += new System.EventHandler(this.lstTracks_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.AutoSize = false;
			this.btnCancel.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonDisabledImage")));
			this.btnCancel.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonDownImage")));
			this.btnCancel.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonSelectedImage")));
			this.btnCancel.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.ButtonUpImage")));
			this.btnCancel.Location = new System.Drawing.Point(92, 142);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(113, 66);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.AutoSize = false;
			this.btnOK.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDisabledImage")));
			this.btnOK.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDownImage")));
			this.btnOK.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonSelectedImage")));
			this.btnOK.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonUpImage")));
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(206, 142);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(111, 66);
			this.btnOK.TabIndex = 2;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// pnlTrackListBg
			// 
			this.pnlTrackListBg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlTrackListBg.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.pnlTrackListBg.Location = new System.Drawing.Point(3, 68);
			this.pnlTrackListBg.Name = "pnlTrackListBg";
			this.pnlTrackListBg.Size = new System.Drawing.Size(314, 72);
			this.pnlTrackListBg.TabIndex = 5;
			// 
			// displayPanel1
			// 
			this.displayPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.displayPanel1.Location = new System.Drawing.Point(3, 32);
			this.displayPanel1.Name = "displayPanel1";
			this.displayPanel1.Size = new System.Drawing.Size(314, 35);
			this.displayPanel1.TabIndex = 7;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleBar1.Location = new System.Drawing.Point(0, 0);
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size(320, 30);
			this.titleBar1.TabIndex = 8;
			this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
			// 
			// SaveTrackScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
			this.Controls.Add(this.titleBar1);
			this.Controls.Add(this.lstTracks);
			this.Controls.Add(this.inpTrack);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pnlTrackListBg);
			this.Controls.Add(this.displayPanel1);
			this.Name = "SaveTrackScreen";
			this.Size = new System.Drawing.Size(320, 210);
			this.ResumeLayout(false);
		}
	}
}
