/*
 * Shows a full-screen message dialog with a caption, a scrollable message that cannot be edited by
 * typing, an OK button and an optional Cancel button. Callers set Caption, Message and
 * CancelButton before showing the form. OK and Cancel set DialogResult before closing. The
 * hardware key bound in InitializeComponent closes the form without setting a result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Cydania.GUI.WindowsMobile;
using Cydania.iLap.WindowsMobile.Controls;

namespace iLap
{
    public class FrmMsgBox : Form
    {
        private IContainer components;
        private ImageButton btnOK;
        private TextBox txtMsg;
        private ShadowedLabel lblTitle;
        private DisplayPanel displayPanel1;
        private ImageButton btnCancel;
        private TitleBar titleBar1;

        public FrmMsgBox()
        {
            InitializeComponent();
        }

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
            HardwareButton hardwareButton1;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMsgBox));
            this.btnOK = new ImageButton();
            this.txtMsg = new TextBox();
            this.lblTitle = new ShadowedLabel();
            this.displayPanel1 = new DisplayPanel();
            this.btnCancel = new ImageButton();
            this.titleBar1 = new TitleBar();
            hardwareButton1 = new HardwareButton();
            this.SuspendLayout();
            // 
            // hardwareButton1
            // 
            hardwareButton1.AssociatedControl = this;
            hardwareButton1.HardwareKey = HardwareKeys.ApplicationKey4;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.AutoSize = false;
            this.btnOK.ButtonDisabledImage = (Image)resources.GetObject("btnOK.ButtonDisabledImage");
            this.btnOK.ButtonDownImage = (Image)resources.GetObject("btnOK.ButtonDownImage");
            this.btnOK.ButtonSelectedImage = (Image)resources.GetObject("btnOK.ButtonSelectedImage");
            this.btnOK.ButtonUpImage = (Image)resources.GetObject("btnOK.ButtonUpImage");
            this.btnOK.Location = new Point(206, 171);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(111, 66);
            this.btnOK.TabIndex = 1;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // txtMsg
            // 
            this.txtMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMsg.BackColor = Color.FromArgb(101, 101, 101);
            this.txtMsg.BorderStyle = BorderStyle.None;
            this.txtMsg.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.txtMsg.ForeColor = Color.FromArgb(250, 206, 1);
            this.txtMsg.Location = new Point(11, 71);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ScrollBars = ScrollBars.Vertical;
            this.txtMsg.Size = new Size(301, 89);
            this.txtMsg.TabIndex = 0;
            this.txtMsg.Text = "Message";
            this.txtMsg.KeyPress += new KeyPressEventHandler(this.txtMsg_KeyPress);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = false;
            this.lblTitle.BackColor = Color.FromArgb(101, 101, 101);
            this.lblTitle.Font = new Font("Arial", 14F, FontStyle.Regular);
            this.lblTitle.ForeColor = Color.FromArgb(250, 206, 1);
            this.lblTitle.LabelText = "Caption";
            this.lblTitle.Location = new Point(10, 44);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.ShadowColor = Color.FromArgb(50, 50, 50);
            this.lblTitle.ShadowDistance = 2F;
            this.lblTitle.Size = new Size(218, 26);
            this.lblTitle.TabIndex = 20;
            this.lblTitle.TabStop = false;
            this.lblTitle.TextAlign = ControlContentAlignment.BottomLeft;
            // 
            // displayPanel1
            // 
            this.displayPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.displayPanel1.BackColor = Color.FromArgb(101, 101, 101);
            this.displayPanel1.Location = new Point(3, 37);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new Size(314, 130);
            this.displayPanel1.TabIndex = 19;
            this.displayPanel1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.AutoSize = false;
            this.btnCancel.ButtonDisabledImage = (Image)resources.GetObject("btnCancel.ButtonDisabledImage");
            this.btnCancel.ButtonDownImage = (Image)resources.GetObject("btnCancel.ButtonDownImage");
            this.btnCancel.ButtonSelectedImage = (Image)resources.GetObject("btnCancel.ButtonSelectedImage");
            this.btnCancel.ButtonUpImage = (Image)resources.GetObject("btnCancel.ButtonUpImage");
            this.btnCancel.Location = new Point(91, 171);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(113, 66);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = DockStyle.Top;
            this.titleBar1.Location = new Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new Size(320, 30);
            this.titleBar1.TabIndex = 23;
            this.titleBar1.TitleImage = (Image)resources.GetObject("titleBar1.TitleImage");
            // 
            // FrmMsgBox
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(120, 120, 120);
            this.ClientSize = new Size(320, 240);
            this.ControlBox = false;
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.displayPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "FrmMsgBox";
            this.Text = "Title";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        #region Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// This is reached because hardwareButton1 routes ApplicationKey4 to this form as a key
        /// event.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Disable Ok with Enter key as it will also close when
            // pressing Enter key in text box
            // The associated hardware button closes the dialog
            switch (e.KeyCode)
            {
                // The hardware key is cast to Keys so it can be compared with KeyCode. Close here
                // leaves DialogResult untouched, unlike the two button handlers.
                case ((Keys)HardwareKeys.ApplicationKey4):
                    this.Close();
                    break;

                default:
                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Putting the caret at the start and scrolling to it makes a long message show from
            // its first line each time the form is activated.
            txtMsg.Select(0, 0);
            txtMsg.ScrollToCaret();
        }

        #endregion

        #region Public Properties

        public string Caption
        {
            get { return lblTitle.LabelText; }
            // A null value is stored as an empty string.
            set { lblTitle.LabelText = (value != null) ? value : ""; }
        }

        public string Message
        {
            get { return txtMsg.Text; }
            set { txtMsg.Text = (value != null) ? value : ""; }
        }

        /// <summary>
        /// Controls whether btnCancel is shown. InitializeComponent hides it, so by default only OK
        /// appears, and Cancel sits to its left when shown.
        /// </summary>
        public bool CancelButton
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }
        }

        #endregion

        /// <summary>
        /// Marking every key press as handled stops characters from being inserted. The text box
        /// stays scrollable but acts as a read-only display.
        /// </summary>
        private void txtMsg_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
    }
}
