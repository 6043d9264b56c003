using System;
using System.Globalization;

namespace Cydania.Gps
{
    /// <summary>
    /// A signed angle in degrees: north and east are positive, south and west negative.
    /// </summary>
    public struct GPSCoordinate
    {
        private double totalDegrees;

        public GPSCoordinate(double totalDegrees)
        {
            this.totalDegrees = totalDegrees;
        }

        /// <summary>
        /// Whole degrees; carries the sign.
        /// </summary>
        public int Degrees
        {
            get { return (int)Math.Truncate(totalDegrees); }
        }

        /// <summary>
        /// Whole minutes after the degrees, with the sign of the angle.
        /// </summary>
        public int Minutes
        {
            get { return (int)Math.Truncate((totalDegrees - Degrees) * 60d); }
        }

        /// <summary>
        /// Seconds after the minutes, with the sign of the angle.
        /// </summary>
        public double Seconds
        {
            get { return ((totalDegrees - Degrees) * 60d - Minutes) * 60d; }
        }

        public double TotalDegrees
        {
            get { return totalDegrees; }
        }

        public double Radians
        {
            get { return totalDegrees * Math.PI / 180d; }
        }

        public static GPSCoordinate FromDegrees(double degrees)
        {
            return new GPSCoordinate(degrees);
        }

        public static GPSCoordinate FromRadians(double radians)
        {
            return new GPSCoordinate(radians * 180d / Math.PI);
        }

        /// <summary>
        /// Reads the NMEA form 'ddmm.mmmm' or 'dddmm.mmmm' followed by N, S, E or W, e.g.
        /// "4807.038N", or the signed decimal degrees that ToString writes.
        /// </summary>
        public static GPSCoordinate Parse(string s)
        {
            s = s.Trim();
            char hemisphere = Char.ToUpperInvariant(s[s.Length - 1]);
            if (hemisphere != 'N' && hemisphere != 'S' && hemisphere != 'E' && hemisphere != 'W')
            {
                return new GPSCoordinate(double.Parse(s, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
            }
            double value = double.Parse(s.Substring(0, s.Length - 1), NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            double degrees = Math.Floor(value / 100d);
            degrees += (value - degrees * 100d) / 60d;
            return new GPSCoordinate((hemisphere == 'S' || hemisphere == 'W') ? -degrees : degrees);
        }

        /// <summary>
        /// Signed decimal degrees, e.g. "-48.1173"; holds no separator that GPSPosition.Parse splits on.
        /// </summary>
        public override string ToString()
        {
            return totalDegrees.ToString("R", NumberFormatInfo.InvariantInfo);
        }
    }
}
