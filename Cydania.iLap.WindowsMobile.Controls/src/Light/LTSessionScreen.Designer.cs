using System;
using System.Windows.Forms;
using System.Drawing;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls.Light
{
    partial class LTSessionScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LTSessionScreen));
            this.btnCurrentSession = new Cydania.GUI.WindowsMobile.ImageButton();
            this.btnNewSession = new Cydania.GUI.WindowsMobile.ImageButton();
            this.btnOpenSession = new Cydania.GUI.WindowsMobile.ImageButton();
            this.lblSessionName = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.flowLayout = new Cydania.GUI.WindowsMobile.FlowLayout(this.components);
            this.displayPanel1 = new Cydania.iLap.WindowsMobile.Controls.DisplayPanel();
            this.titleBar1 = new Cydania.iLap.WindowsMobile.Controls.TitleBar();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCurrentSession
            // 
            this.btnCurrentSession.AutoSize = false;
            this.btnCurrentSession.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnCurrentSession.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnCurrentSession.ButtonDisabledImage")));
            this.btnCurrentSession.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnCurrentSession.ButtonDownImage")));
            this.btnCurrentSession.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnCurrentSession.ButtonSelectedImage")));
            this.btnCurrentSession.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnCurrentSession.ButtonUpImage")));
            this.btnCurrentSession.Location = new System.Drawing.Point(208, 0);
            this.btnCurrentSession.Name = "btnCurrentSession";
            this.btnCurrentSession.Size = new System.Drawing.Size(103, 84);
            this.btnCurrentSession.TabIndex = 2;
            this.btnCurrentSession.Click += new System.EventHandler(this.btnCurrentSession_Click);
            // 
            // btnNewSession
            // 
            this.btnNewSession.AutoSize = false;
            this.btnNewSession.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnNewSession.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnNewSession.ButtonDisabledImage")));
            this.btnNewSession.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnNewSession.ButtonDownImage")));
            this.btnNewSession.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnNewSession.ButtonSelectedImage")));
            this.btnNewSession.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnNewSession.ButtonUpImage")));
            this.btnNewSession.Location = new System.Drawing.Point(0, 0);
            this.btnNewSession.Name = "btnNewSession";
            this.btnNewSession.Size = new System.Drawing.Size(102, 84);
            this.btnNewSession.TabIndex = 0;
            this.btnNewSession.Click += new System.EventHandler(this.btnNewSession_Click);
            // 
            // btnOpenSession
            // 
            this.btnOpenSession.AutoSize = false;
            this.btnOpenSession.ButtonDisabledImage = ((System.Drawing.Image)(resources.GetObject("btnOpenSession.ButtonDisabledImage")));
            this.btnOpenSession.ButtonDownImage = ((System.Drawing.Image)(resources.GetObject("btnOpenSession.ButtonDownImage")));
            this.btnOpenSession.ButtonSelectedImage = ((System.Drawing.Image)(resources.GetObject("btnOpenSession.ButtonSelectedImage")));
            this.btnOpenSession.ButtonUpImage = ((System.Drawing.Image)(resources.GetObject("btnOpenSession.ButtonUpImage")));
            this.btnOpenSession.Location = new System.Drawing.Point(102, 0);
            this.btnOpenSession.Name = "btnOpenSession";
            this.btnOpenSession.Size = new System.Drawing.Size(106, 84);
            this.btnOpenSession.TabIndex = 1;
            this.btnOpenSession.Click += new System.EventHandler(this.btnOpenSession_Click);
            // 
            // lblSessionName
            // 
            this.lblSessionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSessionName.AutoSize = false;
            this.lblSessionName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
            this.lblSessionName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblSessionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(206)))), ((int)(((byte)(1)))));
            this.lblSessionName.LabelText = "Unnamed";
            this.lblSessionName.Location = new System.Drawing.Point(17, 49);
            this.lblSessionName.Name = "lblSessionName";
            this.lblSessionName.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.lblSessionName.ShadowDistance = 2F;
            this.lblSessionName.Size = new System.Drawing.Size(287, 39);
            this.lblSessionName.TabIndex = 12;
            this.lblSessionName.TabStop = false;
            this.lblSessionName.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleCenter;
            // 
            // panelButtons
            // 
            this.panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.panelButtons.Controls.Add(this.btnNewSession);
            this.panelButtons.Controls.Add(this.btnOpenSession);
            this.panelButtons.Controls.Add(this.btnCurrentSession);
            this.panelButtons.Location = new System.Drawing.Point(4, 121);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(313, 86);
            // 
            // flowLayout
            // 
            this.flowLayout.Control = this.panelButtons;
            this.flowLayout.Spacing = 0;
            // 
            // displayPanel1
            // 
            this.displayPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(101)))), ((int)(((byte)(101)))));
            this.displayPanel1.Location = new System.Drawing.Point(4, 39);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new System.Drawing.Size(313, 62);
            this.displayPanel1.TabIndex = 11;
            this.displayPanel1.TabStop = false;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(320, 30);
            this.titleBar1.TabIndex = 13;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // LTSessionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.lblSessionName);
            this.Controls.Add(this.displayPanel1);
            this.Name = "LTSessionScreen";
            this.Size = new System.Drawing.Size(320, 210);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Cydania.GUI.WindowsMobile.ImageButton btnNewSession;
        private Cydania.GUI.WindowsMobile.ImageButton btnCurrentSession;
        private Cydania.GUI.WindowsMobile.ImageButton btnOpenSession;
        private DisplayPanel displayPanel1;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblSessionName;
        private System.Windows.Forms.Panel panelButtons;
        private Cydania.GUI.WindowsMobile.FlowLayout flowLayout;
        private TitleBar titleBar1;
    }
}
