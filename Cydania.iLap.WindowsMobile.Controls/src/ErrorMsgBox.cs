/*
 * Shows an error caption and a scrollable message inside a DisplayPanel frame, as a landscape
 * screen hosted by a screen controller. ScreenController must be set before OK is pressed, because
 * the click handler calls NavigateBack on it and then raises DialogClosed. The dialog result is
 * fixed at OK, and the screen hooks accept every request without acting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
	public class ErrorMsgBox : UserControl, IDialogBox, IScreen
	{
		private IScreenController screenController;
		public event System.EventHandler DialogClosed;

		private System.ComponentModel.IContainer components = null;
		private ShadowedLabel lblTitle;
		private DisplayPanel displayPanel1;
		private TextBox txtMsg;
		private ImageButton btnOK;
		private TitleBar titleBar1;

		public ErrorMsgBox() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Sets the texts after InitializeComponent, which would otherwise overwrite them with the
		/// placeholders "Caption" and "Message".
		/// </summary>
		public ErrorMsgBox(string caption, string message) {
			InitializeComponent();
			lblTitle.LabelText = caption;
			txtMsg.Text = message;
		}

        private void btnOK_Click(object sender, EventArgs e) {
			// Navigates back before raising DialogClosed, so handlers run after the screen has
			// left. A null controller throws here, and the event is then not raised.
			screenController.NavigateBack();
			OnCloseDialog();
		}

		private void OnCloseDialog() {
			if (DialogClosed != null)
				DialogClosed(this, EventArgs.Empty);
		}
		
		public string Message {
			get {return txtMsg.Text;}
			set {txtMsg.Text = value;}
		}

		public DialogResult DialogResult {
			get { return DialogResult.OK; }
		}

		#region IScreen
		public void OnKeyDownEx(KeyEventArgs e) {}

		public void Activate() {}

		public bool Deactivate() {
			return true;
		}

		public IScreenController ScreenController {
			get { return screenController; }
			set { screenController = value; }
		}

		public bool OnOKClicked() {
			return true;
		}

		public bool OnCloseClicked() {
			return true;
		}

		public ScreenOrientation Orientation {
			get { return ScreenOrientation.Landscape; }
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMsgBox));
			this.lblTitle = new ShadowedLabel();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.btnOK = new ImageButton();
			this.displayPanel1 = new DisplayPanel();
			this.titleBar1 = new TitleBar();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = false;
			this.lblTitle.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.lblTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
			this.lblTitle.LabelText = "Caption";
			this.lblTitle.Location = new System.Drawing.Point(10, 41);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.lblTitle.ShadowDistance = 2F;
			this.lblTitle.Size = new System.Drawing.Size(218, 26);
			this.lblTitle.TabIndex = 15;
			this.lblTitle.TabStop = false;
			this.lblTitle.TextAlign = ControlContentAlignment.BottomCenter;
			// 
			// txtMsg
			// 
			this.txtMsg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtMsg.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.txtMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMsg.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtMsg.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
			this.txtMsg.Location = new System.Drawing.Point(11, 68);
			this.txtMsg.Multiline = true;
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMsg.Size = new System.Drawing.Size(301, 89);
			this.txtMsg.TabIndex = 16;
			this.txtMsg.TabStop = false;
			this.txtMsg.Text = "Message";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.AutoSize = false;
			this.btnOK.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDisabledImage")));
			this.btnOK.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonDownImage")));
			this.btnOK.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonSelectedImage")));
			this.btnOK.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnOK.ButtonUpImage")));
			this.btnOK.Location = new System.Drawing.Point(206, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(111, 66);
			this.btnOK.TabIndex = 0;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// displayPanel1
			// 
			this.displayPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
			this.displayPanel1.Location = new System.Drawing.Point(3, 34);
			this.displayPanel1.Name = "displayPanel1";
			this.displayPanel1.Size = new System.Drawing.Size(314, 130);
			this.displayPanel1.TabIndex = 14;
			this.displayPanel1.TabStop = false;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleBar1.Location = new System.Drawing.Point(0, 0);
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size(320, 30);
			this.titleBar1.TabIndex = 17;
			this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
			// 
			// ErrorMsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
			this.Controls.Add(this.titleBar1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtMsg);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.displayPanel1);
			this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Name = "ErrorMsgBox";
			this.Size = new System.Drawing.Size(320, 240);
			this.ResumeLayout(false);
		}
	}
}
