/*
 * Static helpers that convert NMEA text fields to and from .NET values: fixed-pattern time and
 * date strings under invariant culture, coordinates as unsigned degrees followed by decimal
 * minutes, two-decimal speed and heading, and an XOR checksum. Hemisphere signs are dropped here,
 * so callers write N/S or E/W themselves.
 */
using System;
using System.Globalization;

namespace Cydania.Gps.Nmea
{
	/// <summary>
	/// Helper functions for parsing and formatting NMEA sentence fields.
	/// </summary>
	public class Nmea
	{
		public const string TimeStampFormat = "ddMMyy HHmmss.fff";
		public const string TimeFormat = "HHmmss.fff";
        public const string DateFormat  = "ddMMyy";
		public const string SentenceStartRecommendedMinimum = "$GPRMC";
		public const double KnotsToKmhConversionFactor = 1.852;

		public static DateTime ParseTime(string t)
		{
			// Accepts zero to four fractional-second digits, so "123519" and "123519.0" both
			// parse.
			return DateTime.ParseExact(t, new string[]
				{"HHmmss.ffff","HHmmss", TimeFormat,"HHmmss.ff","HHmmss.f"},
				NumberFormatInfo.InvariantInfo,System.Globalization.DateTimeStyles.None);
		}
		public static DateTime ParseDateAndTime(string t)
		{
			// Input must be date, a space, then time, e.g. "230394 123519".
			return DateTime.ParseExact(t,new string[]
				{"ddMMyy HHmmss.ffff", "ddMMyy HHmmss", TimeStampFormat,"ddMMyy HHmmss.ff","ddMMyy HHmmss.f"},
				NumberFormatInfo.InvariantInfo,System.Globalization.DateTimeStyles.None);
		}
		public static string ToTime(DateTime t)
		{
			return t.ToString(TimeFormat, NumberFormatInfo.InvariantInfo);
		}
        public static string ToDate(DateTime t)
        {
            return t.ToString(DateFormat, NumberFormatInfo.InvariantInfo);
        }
		public static string ToLatitude(GPSCoordinate c)
		{
			// Seconds are folded into decimal minutes: 48° 7' 2.28" becomes "4807.038000".
			return Math.Abs(c.Degrees).ToString("00", NumberFormatInfo.InvariantInfo)+
				(Math.Abs(c.Minutes)+Math.Abs(c.Seconds)/60).ToString("00.000000", NumberFormatInfo.InvariantInfo);
		}
		public static string ToLongitude(GPSCoordinate c)
		{
			// Longitude degrees are padded to three digits instead of two.
			return Math.Abs(c.Degrees).ToString("000", NumberFormatInfo.InvariantInfo)+
				(Math.Abs(c.Minutes)+Math.Abs(c.Seconds)/60).ToString("00.000000",NumberFormatInfo.InvariantInfo);
		}
		public static string ToSpeed(double speed)
		{
			return speed.ToString("##0.00", NumberFormatInfo.InvariantInfo);
		}
		public static string ToHeading(double heading)
		{
			return heading.ToString("##0.00", NumberFormatInfo.InvariantInfo);
		}
		public static int Checksum(string s)
		{
			int checksum = 0;
			foreach (char c in s) {
				// Callers pass the text between '$' and '*' and print the result as two hex
				// digits.
				checksum ^= c;
			}
			return checksum;
		}
	}
}
