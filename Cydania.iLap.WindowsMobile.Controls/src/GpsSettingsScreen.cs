/*
 * A settings screen that gets its title bar, status bar and GPS receiver from the site as services
 * and edits two of the receiver's serial settings. The site must be set before Activate, which
 * uses the receiver directly. Deactivate builds a fresh configuration object and copies data bits,
 * parity and stop bits from the current one, so only port and baud rate change here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Cydania.Gps;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    /// <summary>
    /// The GPS port and baud rate. Activate shows the receiver's configuration; leaving the screen
    /// hands a changed one to the receiver. The port list is editable, so a recording's path can
    /// be typed in.
    /// </summary>
    public class GpsSettingsScreen : UserControl, IScreen
    {
        /// <summary>
        /// The offered baud rates. Activate appends a configured rate that is not in this list.
        /// </summary>
        private static readonly int[] BaudRates = new int[] { 4800, 9600, 19200, 38400, 57600, 115200 };

        private IScreenController screenController;
        private ITitleBar titleBar;
        private IStatusBar statusBar;
        private IGpsReceiver gps;

        public GpsSettingsScreen()
        {
            InitializeComponent();
            // Items are boxed ints, so SelectedItem can be set to and compared with an int baud
            // rate.
            foreach (int baudRate in BaudRates)
            {
                cmbBaudRate.Items.Add(baudRate);
            }
        }

        #region IScreen Members
        public void Activate()
        {
            if (titleBar != null)
            {
                titleBar.CloseButtonVisible = true;
                titleBar.CloseButtonEnabled = true;
            }
            if (statusBar != null)
            {
                statusBar.SoftKeyboardButtonVisible = true;
            }
            cmbPort.Items.Clear();
            // Refilled on every activation, so ports added since the last visit appear.
            cmbPort.Items.AddRange(SerialPort.GetPortNames());
            SerialPortConfig config = gps.PortConfiguration;
            // Set through Text rather than SelectedItem, so a name that is not among the detected
            // ports still shows.
            cmbPort.Text = config.PortName;
            cmbBaudRate.SelectedItem = config.BaudRate;
            // The baud list is a DropDownList, so a rate missing from it cannot be selected. A
            // stored 14400, for example, is added as a seventh item and then selected.
            if (cmbBaudRate.SelectedIndex < 0)
            {
                cmbBaudRate.Items.Add(config.BaudRate);
                cmbBaudRate.SelectedItem = config.BaudRate;
            }
        }

        public bool Deactivate()
        {
            SerialPortConfig current = gps.PortConfiguration;
            // Trimmed so that surrounding spaces do not count as a change. An empty name keeps the
            // current configuration.
            string portName = cmbPort.Text.Trim();
            int baudRate = (int)cmbBaudRate.SelectedItem;
            // Nothing is assigned when both values match, so a running reception is not restarted
            // for no change.
            if (portName.Length > 0 && (portName != current.PortName || baudRate != current.BaudRate))
            {
                // A new instance is needed because the receiver's setter compares references and
                // acts only on a different object.
                SerialPortConfig config = new SerialPortConfig();
                config.PortName = portName;
                config.BaudRate = baudRate;
                config.DataBits = current.DataBits;
                config.Parity = current.Parity;
                config.StopBits = current.StopBits;
                gps.PortConfiguration = config;
            }
            // Leaving this screen is always allowed.
            return true;
        }

        public IScreenController ScreenController
        {
            get { return screenController; }
            set { screenController = value; }
        }

        public bool OnOKClicked()
        {
            return true;
        }

        public bool OnCloseClicked()
        {
            return true;
        }

        public ScreenOrientation Orientation
        {
            get { return ScreenOrientation.Landscape; }
        }

        public void OnKeyDownEx(KeyEventArgs e)
        {
        }
        #endregion

        public override ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                base.Site = value;
                // A missing service leaves its field null. Title bar and status bar are checked
                // before use.
                if (this.Site != null)
                {
                    this.titleBar = this.Site.GetService(typeof(ITitleBar)) as ITitleBar;
                    this.statusBar = this.Site.GetService(typeof(IStatusBar)) as IStatusBar;
                    this.gps = this.Site.GetService(typeof(IGpsReceiver)) as IGpsReceiver;
                }
            }
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private TitleBar titleBar1;
        private DisplayPanel displayPanel1;
        private Panel pnlContent;
        private ShadowedLabel lblGps;
        private ShadowedLabel lblPort;
        private ShadowedLabel lblBaudRate;
        private ComboBox cmbPort;
        private ComboBox cmbBaudRate;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GpsSettingsScreen));
            this.titleBar1 = new TitleBar();
            this.displayPanel1 = new DisplayPanel();
            this.pnlContent = new Panel();
            this.lblGps = NewLabel("GPS", 0, 0, 100, 17);
            this.lblPort = NewLabel("Port:", 0, 28, 97, 17);
            this.lblBaudRate = NewLabel("Baud Rate:", 0, 56, 97, 17);
            this.cmbPort = new ComboBox();
            this.cmbBaudRate = new ComboBox();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPort
            // 
            this.cmbPort.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbPort.BackColor = Color.FromArgb(120, 120, 120);
            this.cmbPort.ForeColor = Color.FromArgb(250, 206, 1);
            this.cmbPort.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbPort.Location = new Point(106, 25);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new Size(196, 22);
            this.cmbPort.TabIndex = 0;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbBaudRate.BackColor = Color.FromArgb(120, 120, 120);
            this.cmbBaudRate.ForeColor = Color.FromArgb(250, 206, 1);
            this.cmbBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBaudRate.Location = new Point(106, 53);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new Size(196, 22);
            this.cmbBaudRate.TabIndex = 1;
            // 
            // pnlContent
            // 
            this.pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlContent.BackColor = Color.FromArgb(101, 101, 101);
            this.pnlContent.Controls.Add(this.cmbBaudRate);
            this.pnlContent.Controls.Add(this.cmbPort);
            this.pnlContent.Controls.Add(this.lblBaudRate);
            this.pnlContent.Controls.Add(this.lblPort);
            this.pnlContent.Controls.Add(this.lblGps);
            this.pnlContent.Location = new Point(7, 39);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new Size(305, 164);
            // 
            // displayPanel1
            // 
            this.displayPanel1.BackColor = Color.FromArgb(101, 101, 101);
            this.displayPanel1.Dock = DockStyle.Fill;
            this.displayPanel1.Location = new Point(0, 30);
            this.displayPanel1.Name = "displayPanel1";
            this.displayPanel1.Size = new Size(320, 180);
            this.displayPanel1.TabIndex = 6;
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = DockStyle.Top;
            this.titleBar1.Location = new Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new Size(320, 30);
            this.titleBar1.TabIndex = 2;
            this.titleBar1.TitleImage = ((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
            // 
            // GpsSettingsScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(120, 120, 120);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.displayPanel1);
            this.Controls.Add(this.titleBar1);
            this.Name = "GpsSettingsScreen";
            this.Size = new Size(320, 210);
            this.pnlContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A caption or value in the look of the settings screens; GpsStatusScreen uses it too.
        /// </summary>
        internal static ShadowedLabel NewLabel(string text, int x, int y, int width, int height)
        {
            // Labels on both screens are built here, so a change to this look applies to both.
            ShadowedLabel label = new ShadowedLabel();
            label.AutoSize = false;
            label.BackColor = Color.FromArgb(101, 101, 101);
            label.Font = new Font("Arial", 10F, FontStyle.Bold);
            label.ForeColor = Color.FromArgb(250, 206, 1);
            label.LabelText = text;
            label.Location = new Point(x, y);
            label.ShadowColor = Color.FromArgb(50, 50, 50);
            label.ShadowDistance = 2F;
            label.Size = new Size(width, height);
            label.TextAlign = ControlContentAlignment.MiddleLeft;
            return label;
        }
        #endregion
    }
}
