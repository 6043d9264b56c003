using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    partial class GeneralSettingsScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsScreen));
            this.lblComPort = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.cmbSpeedUnit = new System.Windows.Forms.ComboBox();
            this.pnlDisplayContent = new System.Windows.Forms.Panel();
            this.panelLapTimer = new System.Windows.Forms.Panel();
            this.shadowedLabel4 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.numGateWidth = new System.Windows.Forms.NumericUpDown();
            this.shadowedLabel3 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.shadowedLabel2 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.pnlUnits = new System.Windows.Forms.Panel();
            this.panelSeparatorUnits1 = new System.Windows.Forms.Panel();
            this.shadowedLabel1 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.shadowedLabel5 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.chkRunningElapsedTime = new System.Windows.Forms.CheckBox();
            this.displayPanel1 = new DisplayPanel();
            this.titleBar1 = new TitleBar();
            this.shadowedLabel6 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.numETDelay = new System.Windows.Forms.NumericUpDown();
            this.shadowedLabel7 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.pnlDisplayContent.SuspendLayout();
            this.panelLapTimer.SuspendLayout();
            this.pnlUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblComPort
            // 
            this.lblComPort.AutoSize = false;
            this.lblComPort.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblComPort.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblComPort.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblComPort.LabelText = "Speed:";
            this.lblComPort.Location = new System.Drawing.Point(0, 28);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblComPort.ShadowDistance = 2F;
            this.lblComPort.Size = new System.Drawing.Size(97, 17);
            this.lblComPort.TabIndex = 4;
            this.lblComPort.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // cmbSpeedUnit
            // 
            this.cmbSpeedUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSpeedUnit.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.cmbSpeedUnit.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.cmbSpeedUnit.Location = new System.Drawing.Point(106, 25);
            this.cmbSpeedUnit.Name = "cmbSpeedUnit";
            this.cmbSpeedUnit.Size = new System.Drawing.Size(196, 22);
            this.cmbSpeedUnit.TabIndex = 0;
            this.cmbSpeedUnit.SelectedIndexChanged += new System.EventHandler(this.cmbSpeedUnit_SelectedIndexChanged);
            // 
            // pnlDisplayContent
            // 
            this.pnlDisplayContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDisplayContent.AutoScroll = true;
            this.pnlDisplayContent.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.pnlDisplayContent.Controls.Add(this.panelLapTimer);
            this.pnlDisplayContent.Controls.Add(this.pnlUnits);
            this.pnlDisplayContent.Location = new System.Drawing.Point(7, 39);
            this.pnlDisplayContent.Name = "pnlDisplayContent";
            this.pnlDisplayContent.Size = new System.Drawing.Size(305, 164);
            // 
            // panelLapTimer
            // 
            this.panelLapTimer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLapTimer.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.panelLapTimer.Controls.Add(this.shadowedLabel7);
            this.panelLapTimer.Controls.Add(this.numETDelay);
            this.panelLapTimer.Controls.Add(this.shadowedLabel6);
            this.panelLapTimer.Controls.Add(this.chkRunningElapsedTime);
            this.panelLapTimer.Controls.Add(this.shadowedLabel5);
            this.panelLapTimer.Controls.Add(this.shadowedLabel4);
            this.panelLapTimer.Controls.Add(this.numGateWidth);
            this.panelLapTimer.Controls.Add(this.shadowedLabel3);
            this.panelLapTimer.Controls.Add(this.panel2);
            this.panelLapTimer.Controls.Add(this.shadowedLabel2);
            this.panelLapTimer.Location = new System.Drawing.Point(0, 63);
            this.panelLapTimer.Name = "panelLapTimer";
            this.panelLapTimer.Size = new System.Drawing.Size(305, 98);
            // 
            // shadowedLabel4
            // 
            this.shadowedLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.shadowedLabel4.AutoSize = false;
            this.shadowedLabel4.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.shadowedLabel4.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel4.LabelText = "m";
            this.shadowedLabel4.Location = new System.Drawing.Point(280, 34);
            this.shadowedLabel4.Name = "shadowedLabel4";
            this.shadowedLabel4.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel4.ShadowDistance = 2F;
            this.shadowedLabel4.Size = new System.Drawing.Size(22, 15);
            this.shadowedLabel4.TabIndex = 9;
            this.shadowedLabel4.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // numGateWidth
            // 
            this.numGateWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.numGateWidth.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.numGateWidth.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.numGateWidth.Location = new System.Drawing.Point(150, 26);
            this.numGateWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numGateWidth.Name = "numGateWidth";
            this.numGateWidth.Size = new System.Drawing.Size(124, 22);
            this.numGateWidth.TabIndex = 0;
            this.numGateWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // shadowedLabel3
            // 
            this.shadowedLabel3.AutoSize = false;
            this.shadowedLabel3.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel3.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel3.LabelText = "Gate Width:";
            this.shadowedLabel3.Location = new System.Drawing.Point(0, 28);
            this.shadowedLabel3.Name = "shadowedLabel3";
            this.shadowedLabel3.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel3.ShadowDistance = 2F;
            this.shadowedLabel3.Size = new System.Drawing.Size(144, 17);
            this.shadowedLabel3.TabIndex = 7;
            this.shadowedLabel3.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.panel2.Location = new System.Drawing.Point(0, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 2);
            // 
            // shadowedLabel2
            // 
            this.shadowedLabel2.AutoSize = true;
            this.shadowedLabel2.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.shadowedLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel2.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel2.LabelText = "Lap Timer";
            this.shadowedLabel2.Location = new System.Drawing.Point(0, 0);
            this.shadowedLabel2.Name = "shadowedLabel2";
            this.shadowedLabel2.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel2.ShadowDistance = 2F;
            this.shadowedLabel2.Size = new System.Drawing.Size(71, 17);
            this.shadowedLabel2.TabIndex = 6;
            this.shadowedLabel2.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // pnlUnits
            // 
            this.pnlUnits.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.pnlUnits.Controls.Add(this.panelSeparatorUnits1);
            this.pnlUnits.Controls.Add(this.shadowedLabel1);
            this.pnlUnits.Controls.Add(this.cmbSpeedUnit);
            this.pnlUnits.Controls.Add(this.lblComPort);
            this.pnlUnits.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUnits.Location = new System.Drawing.Point(0, 0);
            this.pnlUnits.Name = "pnlUnits";
            this.pnlUnits.Size = new System.Drawing.Size(305, 52);
            // 
            // panelSeparatorUnits1
            // 
            this.panelSeparatorUnits1.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.panelSeparatorUnits1.Location = new System.Drawing.Point(0, 20);
            this.panelSeparatorUnits1.Name = "panelSeparatorUnits1";
            this.panelSeparatorUnits1.Size = new System.Drawing.Size(100, 2);
            // 
            // shadowedLabel1
            // 
            this.shadowedLabel1.AutoSize = true;
            this.shadowedLabel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.shadowedLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel1.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel1.LabelText = "Units";
            this.shadowedLabel1.Location = new System.Drawing.Point(0, 0);
            this.shadowedLabel1.Name = "shadowedLabel1";
            this.shadowedLabel1.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel1.ShadowDistance = 2F;
            this.shadowedLabel1.Size = new System.Drawing.Size(39, 17);
            this.shadowedLabel1.TabIndex = 6;
            this.shadowedLabel1.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // shadowedLabel5
            // 
            this.shadowedLabel5.AutoSize = false;
            this.shadowedLabel5.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel5.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel5.LabelText = "Running ET Enabled:";
            this.shadowedLabel5.Location = new System.Drawing.Point(0, 51);
            this.shadowedLabel5.Name = "shadowedLabel5";
            this.shadowedLabel5.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel5.ShadowDistance = 2F;
            this.shadowedLabel5.Size = new System.Drawing.Size(144, 20);
            this.shadowedLabel5.TabIndex = 11;
            this.shadowedLabel5.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // chkRunningElapsedTime
            // 
            this.chkRunningElapsedTime.Location = new System.Drawing.Point(150, 51);
            this.chkRunningElapsedTime.Name = "chkRunningElapsedTime";
            this.chkRunningElapsedTime.Size = new System.Drawing.Size(25, 20);
            this.chkRunningElapsedTime.TabIndex = 12;
            this.chkRunningElapsedTime.CheckStateChanged += new System.EventHandler(this.chkRunningElapsedTime_CheckStateChanged);
            // 
            // displayPanel1
            // 
            this.displayPanel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.displayPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayPanel1.Location = new System.Drawing.Point(0, 30);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new System.Drawing.Size(320, 180);
            this.displayPanel1.TabIndex = 6;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(320, 30);
            this.titleBar1.TabIndex = 2;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // shadowedLabel6
            // 
            this.shadowedLabel6.AutoSize = false;
            this.shadowedLabel6.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel6.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel6.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel6.LabelText = "Running ET Delay:";
            this.shadowedLabel6.Location = new System.Drawing.Point(0, 75);
            this.shadowedLabel6.Name = "shadowedLabel6";
            this.shadowedLabel6.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel6.ShadowDistance = 2F;
            this.shadowedLabel6.Size = new System.Drawing.Size(144, 20);
            this.shadowedLabel6.TabIndex = 13;
            this.shadowedLabel6.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // numETDelay
            // 
            this.numETDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.numETDelay.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.numETDelay.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.numETDelay.Location = new System.Drawing.Point(150, 73);
            this.numETDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numETDelay.Name = "numETDelay";
            this.numETDelay.Size = new System.Drawing.Size(124, 22);
            this.numETDelay.TabIndex = 14;
            this.numETDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numETDelay.ValueChanged += new System.EventHandler(this.numETDelay_ValueChanged);
            // 
            // shadowedLabel7
            // 
            this.shadowedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.shadowedLabel7.AutoSize = false;
            this.shadowedLabel7.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.shadowedLabel7.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel7.LabelText = "s";
            this.shadowedLabel7.Location = new System.Drawing.Point(280, 80);
            this.shadowedLabel7.Name = "shadowedLabel7";
            this.shadowedLabel7.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel7.ShadowDistance = 2F;
            this.shadowedLabel7.Size = new System.Drawing.Size(22, 15);
            this.shadowedLabel7.TabIndex = 15;
            this.shadowedLabel7.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // GeneralSettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.Controls.Add(this.pnlDisplayContent);
            this.Controls.Add(this.displayPanel1);
            this.Controls.Add(this.titleBar1);
            this.Name = "GeneralSettingsScreen";
            this.Size = new System.Drawing.Size(320, 210);
            this.pnlDisplayContent.ResumeLayout(false);
            this.panelLapTimer.ResumeLayout(false);
            this.pnlUnits.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Cydania.GUI.WindowsMobile.ShadowedLabel lblComPort;
        private System.Windows.Forms.ComboBox cmbSpeedUnit;
        private DisplayPanel displayPanel1;
        private System.Windows.Forms.Panel pnlDisplayContent;
        private System.Windows.Forms.Panel pnlUnits;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel1;
        private System.Windows.Forms.Panel panelLapTimer;
        private System.Windows.Forms.Panel panel2;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel2;
        private System.Windows.Forms.Panel panelSeparatorUnits1;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel3;
        private System.Windows.Forms.NumericUpDown numGateWidth;
        private TitleBar titleBar1;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel4;
        private System.Windows.Forms.CheckBox chkRunningElapsedTime;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel5;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel6;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel7;
        private System.Windows.Forms.NumericUpDown numETDelay;
    }
}
