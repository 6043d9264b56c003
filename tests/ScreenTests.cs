/*
 * Builds the lap timer screens without a running app and reads the texts their labels show. Label
 * finds a ShadowedLabel by control name anywhere under a parent. Services the screens need are
 * handed over through a ServiceSite assigned to Site.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;
using Cydania.iLap;
using Cydania.iLap.WindowsMobile.Controls;
using Cydania.UnitConverter;
using Cydania.UnitConverter.Metrical;
using Xunit;

namespace iLap.Tests
{
    public class ScreenTests
    {
        static string Label(Control parent, string name)
        {
            // Find searches nested controls too; a missing name leaves an empty array and indexing
            // it throws.
            return ((ShadowedLabel)parent.Controls.Find(name, true)[0]).LabelText;
        }

        [Fact]
        public void LapTimerDisplayFormatsTimesAndGaps()
        {
            LandscapeLapTimerDisplay display = new LandscapeLapTimerDisplay();
            display.LapTime = TimeSpan.Zero;
            // A zero lap time shows the placeholder rather than 00:00.00.
            Assert.Equal("--:--.--", Label(display, "lblCurrentLapTime"));
            display.LapTime = new TimeSpan(0, 0, 1, 59, 996);
            // 1:59.996 shows to hundredths as a full two minutes.
            Assert.Equal("02:00.00", Label(display, "lblCurrentLapTime"));
            display.LapTime = TimeSpan.FromMilliseconds(83125);
            // 83125 ms is 1:23.125 and shows as 01:23.12.
            Assert.Equal("01:23.12", Label(display, "lblCurrentLapTime"));

            display.TimeDifference = TimeSpan.FromMilliseconds(-1250);
            // The gap shows without its sign, which goes to lblSign instead.
            Assert.Equal("00:01.25", Label(display, "lblFastestLapTime"));
            Assert.Equal("-", Label(display, "lblSign"));
            display.TimeDifference = TimeSpan.FromMilliseconds(300);
            Assert.Equal("+", Label(display, "lblSign"));
            display.TimeDifference = TimeSpan.Zero;
            Assert.Equal("00:00.00", Label(display, "lblFastestLapTime"));
            // A zero gap gets ± rather than + or -.
            Assert.Equal("±", Label(display, "lblSign"));
        }

        [Fact]
        public void LapTimeScreenShowsKnotsWithoutSettings()
        {
            HorizontalLapTimeScreen screen = new HorizontalLapTimeScreen();
            ServiceSite site = new ServiceSite();
            site.Services[typeof(ILapManager)] = new LapLogger();
            screen.Site = site;
            // With no unit setting available, the speed unit shown is knots.
            Assert.Equal("kts", Label(screen, "lblSpeedUnit"));
        }

        [Fact]
        public void GeneralSettingsListSpeedUnitsByFactor()
        {
            GeneralSettingsScreen screen = new GeneralSettingsScreen();
            ServiceSite site = new ServiceSite();
            site.Services[typeof(IUnitConversionSystem)] = new MetricalBaseUnitConversionSystem();
            screen.Site = site;
            ComboBox units = (ComboBox)screen.Controls.Find("cmbSpeedUnit", true)[0];
            // Ordered by size of unit: km/h is about 0.28 m/s, mph 0.45, kts 0.51 and m/s 1.
            Assert.Equal(new[] { "km/h", "mph", "kts", "m/s" },
                units.Items.Cast<MeasurementUnitComboBoxWrapper>().Select(u => u.Unit.Abbreviation));
        }
    }
}
