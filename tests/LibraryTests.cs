/*
 * Checks library pieces the app builds on. These are a trace listener that writes filtered
 * messages to a per-day file, speed unit conversion, segment geometry, interpolation, a spherical
 * earth model, and WinForms controls for flow layout, key clicks and a pop-up menu. The listener
 * is configured from one comma-separated string of Key=Value settings. The control tests raise the
 * protected input handlers directly through small subclasses.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cydania.Cartography;
using Cydania.Diagnostics;
using Cydania.Geometry;
using Cydania.GUI.WindowsMobile;
using Cydania.UnitConverter;
using Cydania.UnitConverter.Metrical;
using Xunit;
using Menu = Cydania.GUI.WindowsMobile.Menu;

namespace iLap.Tests
{
    public class DailyLogFileTraceListenerTests
    {
        /// <summary>
        /// Exposes the protected ShouldLog check so the type filters can be tested without writing
        /// anything.
        /// </summary>
        class Listener : DailyLogFileTraceListener
        {
            public Listener(string init) : base(init) { }
            public bool Logs(Type type) { return ShouldLog(type); }
        }

        [Fact]
        public void WritesFilteredMessagesToTodaysFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // %TIME% in the file name becomes today's date as yyyy-MM-dd, and Filter=SEVERE keeps
            // errors and warnings but drops infos.
            Listener listener = new Listener("Dir=" + dir + ",File=Test.%TIME%.log,Filter=SEVERE");
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                Trace.Error("an error", new InvalidOperationException("the cause"));
                Trace.Warning("a warning");
                Trace.Info("an info");
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
            // Direct writes are not subject to the severity filter, and a write after Flush still
            // reaches the file once Close runs.
            listener.WriteLine("plain line");
            listener.Flush();
            listener.WriteLine("last line");
            listener.Close();

            string text = File.ReadAllText(Path.Combine(dir, "Test." + DateTime.Today.ToString("yyyy-MM-dd") + ".log"));
            // Each entry starts with a bracketed time to the millisecond, then the level, the
            // message, and the exception's type and message.
            Assert.Matches(@"\[\d\d:\d\d:\d\d\.\d{3}\]: ERROR - an error: System.InvalidOperationException: the cause", text);
            Assert.Contains("WARNING - a warning", text);
            Assert.DoesNotContain("an info", text);
            Assert.Contains("plain line", text);
            Assert.Contains("last line", text);
        }

        [Fact]
        public void IncludeAndExcludeSelectTypes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Include and Exclude are regular expressions on the type's full name; a type must
            // match Include and not match Exclude.
            Listener listener = new Listener("Dir=" + dir + ",Include=^Cydania\\.,Exclude=Geometry");
            Assert.True(listener.Logs(typeof(UnitConversion)));
            // LineD is in Cydania.Geometry, so Exclude rejects it even though Include matches.
            Assert.False(listener.Logs(typeof(LineD)));
            // System.String doesn't match the Include pattern.
            Assert.False(listener.Logs(typeof(string)));
            // An Include pattern that isn't a valid regular expression filters nothing out.
            Assert.True(new Listener("Dir=" + dir + ",Include=(").Logs(typeof(string)));
        }
    }

    public class UnitConversionTests
    {
        [Fact]
        public void ConvertsSpeedUnits()
        {
            MetricalBaseUnitConversionSystem units = new MetricalBaseUnitConversionSystem();
            IUnitConversion kmhToKts = units.GetUnitConversion(units.GetUnit("km/h"), units.GetUnit("kts"));
            // 100 km/h is 100 / 1.852 = 53.996 knots, which is 54.0 to two places.
            Assert.Equal(54.0, (double)((UnitConversion)kmhToKts).Convert(100m), 2);
            Assert.Equal(4, units.GetUnitsOfType(UnitTypes.Speed).Length);
            // An unknown unit abbreviation throws rather than returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => units.GetUnit("furlong"));
        }
    }

    public class GeometryTests
    {
        [Fact]
        public void LinesIntersectOnlyWithinBothSegments()
        {
            LineD a = new LineD(0, 0, 10, 10);
            // The two diagonals of the 10 by 10 square cross at its centre.
            PointD p = a.Intersection(new LineD(0, 10, 10, 0));
            Assert.Equal(5, p.X, 9);
            Assert.Equal(5, p.Y, 9);
            // The lines would meet at (10, 10), an end of a but outside the other segment's x
            // range of 11 to 20, so they don't intersect.
            Assert.False(a.Intersects(new LineD(20, 0, 11, 9)));
            // This segment runs parallel to a, one unit lower, so the two never meet.
            Assert.False(a.Intersects(new LineD(1, 0, 11, 10)));
        }

        [Fact]
        public void LinearInterpolationTakesEitherOrder()
        {
            // x = 2.5 lies a quarter of the way from 0 to 10, giving a quarter of 20.
            Assert.Equal(5, MathSupport.LinearInterpolation(0, 0, 10, 20, 2.5), 9);
            Assert.Equal(5, MathSupport.LinearInterpolation(10, 20, 0, 0, 2.5), 9);
            // An x outside the range throws, and so do equal x values, instead of extrapolating or
            // dividing by zero.
            Assert.Throws<ArgumentException>(() => MathSupport.LinearInterpolation(0, 0, 10, 20, 11));
            Assert.Throws<ArgumentException>(() => MathSupport.LinearInterpolation(1, 0, 1, 20, 1));
        }

        [Fact]
        public void SphericalEarthModelRoundTrips()
        {
            SphericalEarthModel earth = new SphericalEarthModel();
            AngularCoordinateD start = new AngularCoordinateD(MathSupport.Radians(48.1), MathSupport.Radians(11.5));
            // Converting to rectangular and back must return the same angles to twelve places.
            AngularCoordinateD back = earth.ToAngular(earth.ToRectangular(start));
            Assert.Equal(start.Latitude, back.Latitude, 12);
            Assert.Equal(start.Longitude, back.Longitude, 12);
            AngularCoordinateD north = new AngularCoordinateD(start.Latitude + MathSupport.Radians(0.001), start.Longitude);
            // 0.001 degree of latitude is 111.2 to the nearest unit, which is metres on a sphere
            // of about 6371 km.
            Assert.Equal(111.2, earth.Distance(start, north), 0);
        }
    }

    public class ControlTests
    {
        [Fact]
        public void FlowLayoutPlacesChildrenInRows()
        {
            Panel panel = new Panel { Size = new Size(100, 100) };
            for (int i = 0; i < 3; i++)
            {
                panel.Controls.Add(new Label { Size = new Size(40, 20) });
            }
            new FlowLayout { Control = panel };
            // Children flow left to right with a 4 pixel margin and 4 pixel gaps, so the second
            // starts at 4 + 40 + 4 = 48. The third would end at 132, past the 100 width, so it
            // wraps to y 4 + 20 + 4 = 28.
            Assert.Equal(new Point(4, 4), panel.Controls[0].Location);
            Assert.Equal(new Point(48, 4), panel.Controls[1].Location);
            Assert.Equal(new Point(4, 28), panel.Controls[2].Location);

            // A child wider than the container takes a row of its own, as high as itself.
            panel = new Panel { Size = new Size(100, 100) };
            panel.Controls.Add(new Label { Size = new Size(120, 50) });
            for (int i = 0; i < 3; i++)
            {
                panel.Controls.Add(new Label { Size = new Size(40, 20) });
            }
            new FlowLayout { Control = panel };
            // The 50-high wide child fills the first row, so the next row starts at 4 + 50 + 4 =
            // 58, and the third small child wraps again to 58 + 20 + 4 = 82.
            Assert.Equal(new Point(4, 58), panel.Controls[1].Location);
            Assert.Equal(new Point(4, 82), panel.Controls[3].Location);
        }

        class KeyButton : ImageButton
        {
            /// <summary>
            /// Raises key down then key up as a key press would, so Click can be checked without a
            /// window.
            /// </summary>
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); OnKeyUp(new KeyEventArgs(key)); }
        }

        class TapMenu : Menu
        {
            public void Tap(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        [Fact]
        public void ImageButtonClicksOnEnterOnly()
        {
            KeyButton button = new KeyButton();
            int clicks = 0;
            button.Click += delegate { clicks++; };
            // Return clicks; any other key, here A, does not.
            button.Key(Keys.Return);
            button.Key(Keys.A);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void MenuOpensAndCloses()
        {
            using (Form form = new Form { Size = new Size(320, 240), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) })
            {
                TapMenu menu = new TapMenu();
                form.Controls.Add(menu);
                form.Show();
                Assert.True(menu.IsClosed);
                // OpenMenu takes a screen point, so the form-relative point is converted first.
                menu.OpenMenu(form.PointToScreen(new Point(10, 200)));
                Assert.False(menu.IsClosed);
                // The open menu's height; the tap below is placed relative to it.
                Assert.Equal(102, menu.Height);
                Assert.True(menu.Visible);
                // A tap near the menu's lower edge is inside it and leaves it open.
                menu.Tap(5, menu.Height - 5);
                Assert.False(menu.IsClosed);
                menu.CloseMenu();
                Assert.True(menu.IsClosed);
                Assert.False(menu.Visible);
            }
        }
    }
}
