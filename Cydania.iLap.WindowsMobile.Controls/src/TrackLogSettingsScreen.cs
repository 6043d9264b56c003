/*
 * Shows and edits track-logging settings. Activate copies values from the ISettings service into
 * the controls, and each control's change handler writes the new value back to settings and, for
 * most controls, to the ITrackLogger service. The services are looked up when Site is assigned, so
 * Site must be set before Activate or any handler runs. Speeds are stored in m/s, shown in the
 * user's speed unit, and handed to the logger in knots.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Cydania.UnitConverter;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public partial class TrackLogSettingsScreen : UserControl, IScreen
    {
        #region Members
        private IScreenController screenController;
        private ISettings settings;
        private ITitleBar gblTitleBar;
        private IStatusBar statusBar;
        private IUnitConversionSystem conversionSystem;
        private ITrackLogger trackLogger;

        /// <summary>
        /// True only while Activate fills the controls, so the speed handler does not convert the
        /// value it was just given back into settings.
        /// </summary>
        private bool isActivating = false;
        #endregion

        #region Constructors
        public TrackLogSettingsScreen()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Activate()
        {
            isActivating = true;

            if (gblTitleBar != null)
            {
                gblTitleBar.CloseButtonVisible = true;
                gblTitleBar.CloseButtonEnabled = true;
            }
            if (statusBar != null)
            {
                statusBar.SoftKeyboardButtonVisible = true;
            }

            lblSpeedTresholdUnit.LabelText = settings.SpeedUnit;
            txtLogFileName.Text = settings.TrackLogFile.FullName;
            // Only the speed handler checks isActivating, so setting these checkboxes and the size
            // box here still runs their handlers, which write the same values back to settings and
            // the logger.
            chkLoggingEnabled.Checked = settings.TrackLoggingEnabled;
            IMeasurementUnit metersPerSecond = conversionSystem.GetUnit("m/s");
            IMeasurementUnit speedUnit = conversionSystem.GetUnit(settings.SpeedUnit);
            // The stored threshold is in m/s and is converted to the display unit; for example, 5
            // m/s shows as 18 when that unit is km/h. NumericUpDown throws if the result falls
            // outside its range of 0 to 1000.
            this.numLogSpeedTreshold.Value = conversionSystem.GetUnitConversion(metersPerSecond, speedUnit).Convert((decimal)settings.LoggingLowerSpeedThreshold);
            this.numMaxLogFileSize.Value = settings.MaxTrackLogFileSize;
            this.chkLogGGA.Checked = settings.LogNmeaGGA;
            this.chkLogRMC.Checked = settings.LogNmeaRMC;

            isActivating = false;
        }

        /// <summary>
        /// Always returns true, as do OnOKClicked and OnCloseClicked; each change has already been
        /// written when it was made.
        /// </summary>
        public bool Deactivate()
        {
            return true;
        }
        #endregion
        #region IScreen Implementation
        public IScreenController ScreenController
        {
            get { return this.screenController; }
            set { this.screenController = value; }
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

        #region Events
        public override System.ComponentModel.ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;
                // Services are resolved on each assignment, and any service the site does not
                // provide stays null.
                if (Site != null)
                {
                    settings = Site.GetService(typeof(ISettings)) as ISettings;
                    gblTitleBar = Site.GetService(typeof(ITitleBar)) as ITitleBar;
                    statusBar = Site.GetService(typeof(IStatusBar)) as IStatusBar;
                    conversionSystem = Site.GetService(typeof(IUnitConversionSystem)) as IUnitConversionSystem;
                    trackLogger = Site.GetService(typeof(ITrackLogger)) as ITrackLogger;
                }
            }
        }
        private void bntSelectFile_Click(object sender, EventArgs e)
        {
            SelectLogFile();
        }
        private void SelectLogFile()
        {
            // The dialog opens at the current file, and Cancel leaves everything unchanged.
            saveTrackLogFileDialog.FileName = settings.TrackLogFile.FullName;
            if (saveTrackLogFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            ValidateTrackLogFile(new FileInfo(saveTrackLogFileDialog.FileName));
        }

        private void ValidateTrackLogFile(FileInfo file)
        {
            // The logger is set first. If it throws, settings and the text box keep the old file
            // and the name turns red; on success the name turns black.
            try
            {
                trackLogger.TrackLogFile = file;
                settings.TrackLogFile = file;
                txtLogFileName.Text = file.FullName;
                txtLogFileName.ForeColor = Color.Black;
            }
            catch (Exception)
            {
                txtLogFileName.ForeColor = Color.Red;
            }
        }

        private void chkLoggingEnabled_CheckStateChanged(object sender, EventArgs e)
        {
            settings.TrackLoggingEnabled = this.chkLoggingEnabled.Checked;
            trackLogger.TrackLoggingEnabled = this.chkLoggingEnabled.Checked;
        }

        private void numLogSpeedTreshold_ValueChanged(object sender, EventArgs e)
        {
            if (isActivating)
            {
                return;
            }
            IMeasurementUnit metersPerSecond = conversionSystem.GetUnit("m/s");
            IMeasurementUnit speedUnit = conversionSystem.GetUnit(settings.SpeedUnit);
            IMeasurementUnit knots = conversionSystem.GetUnit("kts");
            // The control value is in the display unit. Settings receives it in m/s and the logger
            // receives it in knots, so both hold the same speed in different units.
            this.settings.LoggingLowerSpeedThreshold = (double)conversionSystem.GetUnitConversion(speedUnit, metersPerSecond).Convert(numLogSpeedTreshold.Value);
            this.trackLogger.LoggingLowerSpeedThreshold = (double)conversionSystem.GetUnitConversion(speedUnit, knots).Convert(numLogSpeedTreshold.Value);
        }

        private void numMaxLogFileSize_ValueChanged(object sender, EventArgs e)
        {
            // The cast drops any fraction, and the logger gets the same number that settings now
            // holds.
            settings.MaxTrackLogFileSize = (int)numMaxLogFileSize.Value;
            trackLogger.MaxTrackLogFileSize = settings.MaxTrackLogFileSize;
        }

        private void chkLogRMC_CheckStateChanged(object sender, EventArgs e)
        {
            // Only settings is updated here; the logger is not told of the change.
            settings.LogNmeaRMC = this.chkLogRMC.Checked;
        }

        private void chkLogGGA_CheckStateChanged(object sender, EventArgs e)
        {
            settings.LogNmeaGGA = this.chkLogGGA.Checked;
        }
        #endregion
    }
}
