/*
 * Edits speed unit, gate width, running elapsed-time display and its delay on an ISettings
 * service. Assigning Site pulls the services and fills the speed combo box. Activate copies
 * settings into the controls, so it needs a Site that has already supplied ISettings. Speed unit,
 * the running-ET flag and the delay are written back by change handlers as soon as they change,
 * while gate width is written only in Deactivate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cydania.Gps;
using Cydania.UnitConverter;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public partial class GeneralSettingsScreen : UserControl, IScreen
    {
        private IScreenController screenController;
        private ISettings settings;
        private ITitleBar titleBar;
        private IStatusBar statusBar;
        private IUnitConversionSystem conversionSystem;

        public GeneralSettingsScreen()
        {
            InitializeComponent();
        }

        #region Speed unit methods

        /// <summary>
        /// Matches on abbreviation because settings store the abbreviation rather than the unit
        /// object. An unknown abbreviation selects the first item in the sorted order, and that
        /// item's abbreviation then reaches settings through the SelectedIndexChanged handler. The
        /// combo box must already be populated for this fallback to work.
        /// </summary>
        private void SelectSpeedUnit(String abbreviation)
        {
            foreach (MeasurementUnitComboBoxWrapper unitWrapper in cmbSpeedUnit.Items)
            {
                if (unitWrapper.Unit.Abbreviation == abbreviation)
                {
                    this.cmbSpeedUnit.SelectedItem = unitWrapper;
                    return;
                }
            }
            this.cmbSpeedUnit.SelectedIndex = 0;
        }

        /// <summary>
        /// Both guards let this run on every Site assignment but fill the list at most once, and
        /// only once a conversion system is available.
        /// </summary>
        private void PopulateSpeedUnits()
        {
            if (this.cmbSpeedUnit.Items.Count > 0) // speed units already set
            {
                return;
            }
            if (this.conversionSystem == null) // can't set units yet
            {
                return;
            }
            List<IMeasurementUnit> speedUnits =
                new List<IMeasurementUnit>(this.conversionSystem.GetUnitsOfType(UnitTypes.Speed));
            // Sorting by conversion factor gives a fixed list order, which also fixes the fallback
            // choice in SelectSpeedUnit.
            speedUnits.Sort(new MeasurementUnitConversionFactorComparer());
            foreach (IMeasurementUnit u in speedUnits)
            {
                this.cmbSpeedUnit.Items.Add(new MeasurementUnitComboBoxWrapper(u));
            }
        }
        #endregion

        #region IScreen Members

        public void Activate()
        {
            if (this.titleBar != null)
            {
                this.titleBar.CloseButtonVisible = true;
                this.titleBar.CloseButtonEnabled = true;
            }
            if (this.statusBar != null)
            {
                this.statusBar.SoftKeyboardButtonVisible = true;
            }
            SelectSpeedUnit(settings.SpeedUnit);
            // Setting these controls raises their change handlers, which write the same values
            // straight back to settings.
            this.numGateWidth.Value = settings.GateWidth;

            this.chkRunningElapsedTime.Checked = this.settings.DisplayRunningElapsedTime;
            this.numETDelay.Value = this.settings.RunningElapsedTimeDelay;
        }

        public bool Deactivate()
        {
            // Gate width has no change handler, so it is saved only here. The cast to int is exact
            // while the control shows no decimal places.
            settings.GateWidth = (int)numGateWidth.Value;
            return true;
        }

        public IScreenController ScreenController
        {
            get
            {
                return this.screenController;
            }
            set
            {
                this.screenController = value;
            }
        }

        public Boolean OnOKClicked()
        {
            return true;
        }

        public Boolean OnCloseClicked()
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

        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                // Base is set first so that this.Site below returns the new site. When the site is
                // cleared, the previously resolved services are kept.
                base.Site = value;
                if (this.Site != null)
                {
                    this.settings = this.Site.GetService(typeof(ISettings)) as ISettings;
                    this.titleBar = this.Site.GetService(typeof(ITitleBar)) as ITitleBar;
                    this.statusBar = this.Site.GetService(typeof(IStatusBar)) as IStatusBar;
                    this.conversionSystem = this.Site.GetService(typeof(IUnitConversionSystem)) as IUnitConversionSystem;
                }
                this.PopulateSpeedUnits();
            }
        }

        private void cmbSpeedUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null while the selection is cleared, so there is no unit to store.
            if (this.cmbSpeedUnit.SelectedItem == null)
            {
                return;
            }
            this.settings.SpeedUnit = ((MeasurementUnitComboBoxWrapper)this.cmbSpeedUnit.SelectedItem).Unit.Abbreviation;
        }

        private void chkRunningElapsedTime_CheckStateChanged(object sender, EventArgs e)
        {
            this.settings.DisplayRunningElapsedTime = this.chkRunningElapsedTime.Checked;
        }

        private void numETDelay_ValueChanged(object sender, EventArgs e)
        {
            settings.RunningElapsedTimeDelay = (int)this.numETDelay.Value;
        }
    }
}
