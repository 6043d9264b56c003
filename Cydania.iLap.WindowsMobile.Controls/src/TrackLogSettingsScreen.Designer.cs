namespace Cydania.iLap.WindowsMobile.Controls
{
    partial class TrackLogSettingsScreen
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackLogSettingsScreen));
            this.pnlDisplayBg = new System.Windows.Forms.Panel();
            this.chkLogGGA = new System.Windows.Forms.CheckBox();
            this.chkLogRMC = new System.Windows.Forms.CheckBox();
            this.shadowedLabel3 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.shadowedLabel2 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.bntSelectFile = new System.Windows.Forms.Button();
            this.shadowedLabel1 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.numMaxLogFileSize = new System.Windows.Forms.NumericUpDown();
            this.lblMaxLogFileSize = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.lblSpeedTresholdUnit = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.numLogSpeedTreshold = new System.Windows.Forms.NumericUpDown();
            this.lblSpeedTreshold = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.txtLogFileName = new System.Windows.Forms.TextBox();
            this.lblTrackLogFile = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.chkLoggingEnabled = new System.Windows.Forms.CheckBox();
            this.lblLogEnabled = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.saveTrackLogFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.displayPanel = new DisplayPanel();
            this.titleBar = new TitleBar();
            this.shadowedLabel4 = new Cydania.GUI.WindowsMobile.ShadowedLabel();
            this.pnlDisplayBg.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDisplayBg
            // 
            this.pnlDisplayBg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDisplayBg.AutoScroll = true;
            this.pnlDisplayBg.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.pnlDisplayBg.Controls.Add(this.shadowedLabel4);
            this.pnlDisplayBg.Controls.Add(this.chkLogGGA);
            this.pnlDisplayBg.Controls.Add(this.chkLogRMC);
            this.pnlDisplayBg.Controls.Add(this.shadowedLabel3);
            this.pnlDisplayBg.Controls.Add(this.shadowedLabel2);
            this.pnlDisplayBg.Controls.Add(this.bntSelectFile);
            this.pnlDisplayBg.Controls.Add(this.shadowedLabel1);
            this.pnlDisplayBg.Controls.Add(this.numMaxLogFileSize);
            this.pnlDisplayBg.Controls.Add(this.lblMaxLogFileSize);
            this.pnlDisplayBg.Controls.Add(this.lblSpeedTresholdUnit);
            this.pnlDisplayBg.Controls.Add(this.numLogSpeedTreshold);
            this.pnlDisplayBg.Controls.Add(this.lblSpeedTreshold);
            this.pnlDisplayBg.Controls.Add(this.txtLogFileName);
            this.pnlDisplayBg.Controls.Add(this.lblTrackLogFile);
            this.pnlDisplayBg.Controls.Add(this.chkLoggingEnabled);
            this.pnlDisplayBg.Controls.Add(this.lblLogEnabled);
            this.pnlDisplayBg.Location = new System.Drawing.Point(7, 37);
            this.pnlDisplayBg.Name = "pnlDisplayBg";
            this.pnlDisplayBg.Size = new System.Drawing.Size(307, 166);
            // 
            // chkLogGGA
            // 
            this.chkLogGGA.Location = new System.Drawing.Point(111, 140);
            this.chkLogGGA.Name = "chkLogGGA";
            this.chkLogGGA.Size = new System.Drawing.Size(24, 20);
            this.chkLogGGA.TabIndex = 13;
            this.chkLogGGA.CheckStateChanged += new System.EventHandler(this.chkLogGGA_CheckStateChanged);
            // 
            // chkLogRMC
            // 
            this.chkLogRMC.Location = new System.Drawing.Point(50, 140);
            this.chkLogRMC.Name = "chkLogRMC";
            this.chkLogRMC.Size = new System.Drawing.Size(24, 20);
            this.chkLogRMC.TabIndex = 13;
            this.chkLogRMC.CheckStateChanged += new System.EventHandler(this.chkLogRMC_CheckStateChanged);
            // 
            // shadowedLabel3
            // 
            this.shadowedLabel3.AutoSize = false;
            this.shadowedLabel3.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel3.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel3.LabelText = "Log";
            this.shadowedLabel3.Location = new System.Drawing.Point(5, 140);
            this.shadowedLabel3.Name = "shadowedLabel3";
            this.shadowedLabel3.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel3.ShadowDistance = 2F;
            this.shadowedLabel3.Size = new System.Drawing.Size(39, 18);
            this.shadowedLabel3.TabIndex = 12;
            this.shadowedLabel3.TabStop = false;
            this.shadowedLabel3.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // shadowedLabel2
            // 
            this.shadowedLabel2.AutoSize = false;
            this.shadowedLabel2.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel2.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel2.LabelText = "GPRMC";
            this.shadowedLabel2.Location = new System.Drawing.Point(35, 123);
            this.shadowedLabel2.Name = "shadowedLabel2";
            this.shadowedLabel2.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel2.ShadowDistance = 2F;
            this.shadowedLabel2.Size = new System.Drawing.Size(60, 18);
            this.shadowedLabel2.TabIndex = 11;
            this.shadowedLabel2.TabStop = false;
            this.shadowedLabel2.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleCenter;
            // 
            // bntSelectFile
            // 
            this.bntSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bntSelectFile.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.bntSelectFile.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.bntSelectFile.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.bntSelectFile.Location = new System.Drawing.Point(266, 23);
            this.bntSelectFile.Name = "bntSelectFile";
            this.bntSelectFile.Size = new System.Drawing.Size(34, 20);
            this.bntSelectFile.TabIndex = 2;
            this.bntSelectFile.Text = "...";
            this.bntSelectFile.Click += new System.EventHandler(this.bntSelectFile_Click);
            // 
            // shadowedLabel1
            // 
            this.shadowedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.shadowedLabel1.AutoSize = true;
            this.shadowedLabel1.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.shadowedLabel1.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel1.LabelText = "KB";
            this.shadowedLabel1.Location = new System.Drawing.Point(265, 95);
            this.shadowedLabel1.Name = "shadowedLabel1";
            this.shadowedLabel1.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel1.ShadowDistance = 2F;
            this.shadowedLabel1.Size = new System.Drawing.Size(23, 17);
            this.shadowedLabel1.TabIndex = 10;
            this.shadowedLabel1.TabStop = false;
            this.shadowedLabel1.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // numMaxLogFileSize
            // 
            this.numMaxLogFileSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.numMaxLogFileSize.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.numMaxLogFileSize.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.numMaxLogFileSize.Location = new System.Drawing.Point(162, 93);
            this.numMaxLogFileSize.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numMaxLogFileSize.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numMaxLogFileSize.Name = "numMaxLogFileSize";
            this.numMaxLogFileSize.Size = new System.Drawing.Size(97, 22);
            this.numMaxLogFileSize.TabIndex = 9;
            this.numMaxLogFileSize.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numMaxLogFileSize.ValueChanged += new System.EventHandler(this.numMaxLogFileSize_ValueChanged);
            // 
            // lblMaxLogFileSize
            // 
            this.lblMaxLogFileSize.AutoSize = false;
            this.lblMaxLogFileSize.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblMaxLogFileSize.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblMaxLogFileSize.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblMaxLogFileSize.LabelText = "Max Log File Size:";
            this.lblMaxLogFileSize.Location = new System.Drawing.Point(5, 94);
            this.lblMaxLogFileSize.Name = "lblMaxLogFileSize";
            this.lblMaxLogFileSize.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblMaxLogFileSize.ShadowDistance = 2F;
            this.lblMaxLogFileSize.Size = new System.Drawing.Size(165, 18);
            this.lblMaxLogFileSize.TabIndex = 8;
            this.lblMaxLogFileSize.TabStop = false;
            this.lblMaxLogFileSize.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // lblSpeedTresholdUnit
            // 
            this.lblSpeedTresholdUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSpeedTresholdUnit.AutoSize = true;
            this.lblSpeedTresholdUnit.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblSpeedTresholdUnit.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.lblSpeedTresholdUnit.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblSpeedTresholdUnit.LabelText = "unit";
            this.lblSpeedTresholdUnit.Location = new System.Drawing.Point(265, 73);
            this.lblSpeedTresholdUnit.Name = "lblSpeedTresholdUnit";
            this.lblSpeedTresholdUnit.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblSpeedTresholdUnit.ShadowDistance = 2F;
            this.lblSpeedTresholdUnit.Size = new System.Drawing.Size(27, 17);
            this.lblSpeedTresholdUnit.TabIndex = 7;
            this.lblSpeedTresholdUnit.TabStop = false;
            this.lblSpeedTresholdUnit.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // numLogSpeedTreshold
            // 
            this.numLogSpeedTreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.numLogSpeedTreshold.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.numLogSpeedTreshold.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.numLogSpeedTreshold.Location = new System.Drawing.Point(162, 69);
            this.numLogSpeedTreshold.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numLogSpeedTreshold.Name = "numLogSpeedTreshold";
            this.numLogSpeedTreshold.Size = new System.Drawing.Size(97, 22);
            this.numLogSpeedTreshold.TabIndex = 6;
            this.numLogSpeedTreshold.ValueChanged += new System.EventHandler(this.numLogSpeedTreshold_ValueChanged);
            // 
            // lblSpeedTreshold
            // 
            this.lblSpeedTreshold.AutoSize = false;
            this.lblSpeedTreshold.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblSpeedTreshold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblSpeedTreshold.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblSpeedTreshold.LabelText = "Lower Speed Threshold:";
            this.lblSpeedTreshold.Location = new System.Drawing.Point(5, 70);
            this.lblSpeedTreshold.Name = "lblSpeedTreshold";
            this.lblSpeedTreshold.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblSpeedTreshold.ShadowDistance = 2F;
            this.lblSpeedTreshold.Size = new System.Drawing.Size(156, 18);
            this.lblSpeedTreshold.TabIndex = 5;
            this.lblSpeedTreshold.TabStop = false;
            this.lblSpeedTreshold.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // txtLogFileName
            // 
            this.txtLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogFileName.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.txtLogFileName.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.txtLogFileName.Location = new System.Drawing.Point(5, 22);
            this.txtLogFileName.Name = "txtLogFileName";
            this.txtLogFileName.ReadOnly = true;
            this.txtLogFileName.Size = new System.Drawing.Size(261, 21);
            this.txtLogFileName.TabIndex = 1;
            // 
            // lblTrackLogFile
            // 
            this.lblTrackLogFile.AutoSize = false;
            this.lblTrackLogFile.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblTrackLogFile.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblTrackLogFile.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblTrackLogFile.LabelText = "Track Log File:";
            this.lblTrackLogFile.Location = new System.Drawing.Point(3, 1);
            this.lblTrackLogFile.Name = "lblTrackLogFile";
            this.lblTrackLogFile.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblTrackLogFile.ShadowDistance = 2F;
            this.lblTrackLogFile.Size = new System.Drawing.Size(104, 19);
            this.lblTrackLogFile.TabIndex = 0;
            this.lblTrackLogFile.TabStop = false;
            this.lblTrackLogFile.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // chkLoggingEnabled
            // 
            this.chkLoggingEnabled.Location = new System.Drawing.Point(161, 46);
            this.chkLoggingEnabled.Name = "chkLoggingEnabled";
            this.chkLoggingEnabled.Size = new System.Drawing.Size(24, 20);
            this.chkLoggingEnabled.TabIndex = 4;
            this.chkLoggingEnabled.CheckStateChanged += new System.EventHandler(this.chkLoggingEnabled_CheckStateChanged);
            // 
            // lblLogEnabled
            // 
            this.lblLogEnabled.AutoSize = false;
            this.lblLogEnabled.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.lblLogEnabled.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblLogEnabled.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.lblLogEnabled.LabelText = "Logging Enabled:";
            this.lblLogEnabled.Location = new System.Drawing.Point(5, 47);
            this.lblLogEnabled.Name = "lblLogEnabled";
            this.lblLogEnabled.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lblLogEnabled.ShadowDistance = 2F;
            this.lblLogEnabled.Size = new System.Drawing.Size(121, 18);
            this.lblLogEnabled.TabIndex = 3;
            this.lblLogEnabled.TabStop = false;
            this.lblLogEnabled.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleLeft;
            // 
            // saveTrackLogFileDialog
            // 
            this.saveTrackLogFileDialog.Filter = "NMEA Files|*.nmea";
            // 
            // displayPanel
            // 
            this.displayPanel.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.displayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayPanel.Location = new System.Drawing.Point(0, 30);
            this.displayPanel.Name = "displayPanel";
            this.displayPanel.Size = new System.Drawing.Size(320, 180);
            this.displayPanel.TabIndex = 1;
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(320, 30);
            this.titleBar.TabIndex = 0;
            this.titleBar.TabStop = false;
            this.titleBar.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar.TitleImage")));
            // 
            // shadowedLabel4
            // 
            this.shadowedLabel4.AutoSize = false;
            this.shadowedLabel4.BackColor = System.Drawing.Color.FromArgb(101, 101, 101);
            this.shadowedLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.shadowedLabel4.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.shadowedLabel4.LabelText = "GPGGA";
            this.shadowedLabel4.Location = new System.Drawing.Point(92, 123);
            this.shadowedLabel4.Name = "shadowedLabel4";
            this.shadowedLabel4.ShadowColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.shadowedLabel4.ShadowDistance = 2F;
            this.shadowedLabel4.Size = new System.Drawing.Size(60, 18);
            this.shadowedLabel4.TabIndex = 14;
            this.shadowedLabel4.TabStop = false;
            this.shadowedLabel4.TextAlign = Cydania.GUI.WindowsMobile.ControlContentAlignment.MiddleCenter;
            // 
            // TrackLogSettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.Controls.Add(this.pnlDisplayBg);
            this.Controls.Add(this.displayPanel);
            this.Controls.Add(this.titleBar);
            this.ForeColor = System.Drawing.Color.FromArgb(250, 206, 1);
            this.Name = "TrackLogSettingsScreen";
            this.Size = new System.Drawing.Size(320, 210);
            this.pnlDisplayBg.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private TitleBar titleBar;
        private DisplayPanel displayPanel;
        private System.Windows.Forms.Panel pnlDisplayBg;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblLogEnabled;
        private System.Windows.Forms.CheckBox chkLoggingEnabled;
        private System.Windows.Forms.TextBox txtLogFileName;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblTrackLogFile;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblSpeedTreshold;
        private System.Windows.Forms.NumericUpDown numLogSpeedTreshold;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblSpeedTresholdUnit;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel1;
        private System.Windows.Forms.NumericUpDown numMaxLogFileSize;
        private Cydania.GUI.WindowsMobile.ShadowedLabel lblMaxLogFileSize;
        private System.Windows.Forms.Button bntSelectFile;
        private System.Windows.Forms.SaveFileDialog saveTrackLogFileDialog;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel2;
        private System.Windows.Forms.CheckBox chkLogGGA;
        private System.Windows.Forms.CheckBox chkLogRMC;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel3;
        private Cydania.GUI.WindowsMobile.ShadowedLabel shadowedLabel4;
    }
}
