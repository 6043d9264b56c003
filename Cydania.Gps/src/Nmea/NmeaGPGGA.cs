using System;
using System.Globalization;

namespace Cydania.Gps.Nmea
{
	/// <summary>
	/// Represents 'Global Positioning System Fix Data' sentence. 
	/// Please see documentation for more details.
	/// </summary>
	public class NmeaGPGGA
	{
		GPSCoordinate lat;
		GPSCoordinate lon;
		DateTime fixTime;
		NmeaGPGGAFixQuality fixQuality;
		int nrOfSatellites;
		double hdop; // Horizontal Delution Of Precision
		float meanSeaLevelAltitude;
		float geoidAltitude;
		
		/// <summary>
		/// Constructs NmeaGGPGGA.
		/// </summary>
		public NmeaGPGGA() {}
		/// <summary>
		/// Constructs NmeaGPGGA from GPSPosition.
		/// </summary>
		/// <param name="pos">position to be constructed from</param>
		public NmeaGPGGA(GPSPosition pos)
		{
			lat = pos.Latitude;
			lon = pos.Longitude;
			fixTime = pos.TimeStamp;
			// A GPSPosition carries no fix quality, so it is always set to GPS.
			fixQuality = NmeaGPGGAFixQuality.GPS; // every time we get comming, we assume it's really GPS signal
			nrOfSatellites = pos.NumberOfSatellites;
			hdop = pos.HorizontalDilutionOfPrecision;
			meanSeaLevelAltitude = pos.Altitude;
			geoidAltitude = pos.GeoidAltitude;
		}
		/// <summary>
		/// Gets or sets the geoid altitude (meters above the geoid) .
		/// </summary>
		public float GeoidAltitude {
			get { return geoidAltitude; }
			set { geoidAltitude = value; }
		}
		/// <summary>
		/// Gets or sets the altitude above mean sea level.
		/// </summary>
		public float AltitudeAboveMeanSeaLevel {
			get { return meanSeaLevelAltitude; }
			set { meanSeaLevelAltitude = value; }
		}
		/// <summary>
		/// Gets or sets the horizontal dilotion of precision.
		/// </summary>
		public double HorizontalDilutionOfPrecision {
			get { return hdop; }
			set { hdop = value; }
		}
		/// <summary>
		/// Gets or sets the number of satellites.
		/// </summary>
		public int NumberOfSatellites {
			get { return nrOfSatellites; }
			set { nrOfSatellites = value; }
		}
		/// <summary>
		/// Gets or sets the quality of the fix.
		/// </summary>
		public NmeaGPGGAFixQuality FixQuality {
			get { return fixQuality; }
			set { fixQuality = value; }
		}
		/// <summary>
		/// Gets or sets the time when the position was fixed.
		/// </summary>
		public DateTime FixTime
		{
			get { return fixTime; }
			set { fixTime = value; }
		}
		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		public GPSCoordinate Latitude {
			get { return lat; }
			set { lat = value; }
		}
		/// <summary>
		/// Gets or sets the longitude.
		/// </summary>
		public GPSCoordinate Longitude {
			get { return lon; }
			set { lon = value; }
		}
		/// <summary>
		/// Parses the string into NmeaGGPGGA object.
		/// </summary>
		/// <param name="sentence">NMEA GPGGA sentence</param>
		public static NmeaGPGGA Parse(string sentence) 
        {
			// Splitting on '$' and '*' leaves the checksummed body in element 1, e.g.
			// "GPGGA,...,," for "$GPGGA,...,,*47".
			string[] checksummedParts = sentence.Split(new char[]{'$','*'});
			int checksum = Nmea.Checksum(checksummedParts[1]);
			// Treating '*' as a separator puts the hex checksum in its own element 15, so the
			// sentence must have the full 15 comma fields or an index error is raised.
			string[] args = sentence.Split(new char[]{',','*'});
			// [0]     [1]      [2]        [3] [4]        [5] [6] [7] [8]  [9]  [10] [11] [12] [13] [14] [15]
			// $GPGGA, 123519,  4807.038,  N,  01131.000, E,  1,  08, 0.9, 545.4,M,    46.9,M,  ,    0000*18
			if (args[0] != "$GPGGA")
				throw new FormatException("Sentence specifier, '" + args[0] + "'");
			string checksumText = args[15];
			try {
				int sentChecksum = int.Parse(checksumText, NumberStyles.HexNumber);
				// A mismatch is thrown only to reach the catch below, which reports both bad hex
				// and wrong checksums as one FormatException.
				if (sentChecksum != checksum) throw new ArgumentException();
			}
			catch {
				throw new FormatException("Checksum '"+checksumText+"'");
			}

			NmeaGPGGA gga = new NmeaGPGGA();
			try {
				// The number is cast to the enum without a range check, so values that are not
				// defined are still accepted.
				gga.FixQuality = (NmeaGPGGAFixQuality)int.Parse(args[6]);
			}
			catch { throw new FormatException("Fix Quality '" + args[6] + "'"); }
			try {
				string field = args[1];
				// An empty time field leaves FixTime at DateTime's default value.
				if (!String.IsNullOrEmpty(field))
					gga.FixTime = Nmea.ParseTime(field);
			}
			catch { throw new FormatException("Fix Time '"+args[1]+"'"); }
			try {
				string field = args[2];
				// An empty latitude becomes a default coordinate, so a sentence without a fix
				// still parses.
				if (String.IsNullOrEmpty(field))
					gga.Latitude = new GPSCoordinate();
				else
					gga.Latitude = GPSCoordinate.Parse(field + args[3]);
			}
			catch {throw new FormatException("Latitude '"+args[2]+","+args[3]+"'"); }
			try {
				string field = args[4];
				if (String.IsNullOrEmpty(field))
					gga.Longitude = new GPSCoordinate();
				else
					gga.Longitude = GPSCoordinate.Parse(args[4]+args[5]);
			}
			catch {throw new FormatException("Longitude '"+args[4]+","+args[5]+"'"); }
			try {
				string field = args[7];
				// An empty satellite count leaves it at zero, while empty HDOP and altitude fields
				// below become NaN.
				if (!String.IsNullOrEmpty(field))
					gga.NumberOfSatellites = int.Parse(field);
			}
			catch {throw new FormatException("Number of satellites '" + args[7]+ "'"); }
			try {
				string field = args[8];
				if (String.IsNullOrEmpty(field))
					gga.HorizontalDilutionOfPrecision = Double.NaN;
				else
					gga.HorizontalDilutionOfPrecision = float.Parse(field, NumberFormatInfo.InvariantInfo);
			}
			catch { throw new FormatException("HDOP '"+args[8]+"'"); }
			try {
				string field = args[9];
				if (String.IsNullOrEmpty(field))
					gga.AltitudeAboveMeanSeaLevel = float.NaN;
				else
					gga.AltitudeAboveMeanSeaLevel = float.Parse(field, NumberFormatInfo.InvariantInfo);
			}
			catch { throw new FormatException("Altitude '" + args[9] + "'"); }
			try {
				string field = args[11];
				if (String.IsNullOrEmpty(field))
					gga.GeoidAltitude = float.NaN;
				else
					gga.GeoidAltitude = float.Parse(field, NumberFormatInfo.InvariantInfo);
			}
			catch { throw new FormatException("GeoidAltitude '" + args[11] + "'"); }
			return gga;
		}
		/// <summary>
		/// Determines if the string is a valid GPS GGA string.
		/// </summary>
		/// <param name="sentence">sentence to be checked</param>
		/// <returns>true if valid</returns>
		public static bool IsGPGGASentence(string sentence)
		{
			return sentence.StartsWith("$GPGGA");
		}
        /// <summary>
        /// Builds the NMEA GGA sentence corresponding to this object.
        /// </summary>
		public override string ToString() 
        {
			// Something in from: $GPGGA,225149.413,VUT,VUT,VUT,VUT,0,00,0.0,0.0,M,0.0,M,,*53
			// Something out from: $GPGGA,183730,3907.356,N,12102.481,W,1,05,1.6,646.4,M,-24.1,M,,*75
			string altitudeFields;
			// NaN altitude gives an empty value but keeps the "M" unit field, so the field count
			// stays the same.
			if (!Single.IsNaN(AltitudeAboveMeanSeaLevel))
				altitudeFields = AltitudeAboveMeanSeaLevel.ToString("0.0", NumberFormatInfo.InvariantInfo) + ",M,";
			else
				altitudeFields = ",M,";
	
			string geoidFields;
			if (Single.IsNaN(GeoidAltitude))
				geoidFields = ",M,,";
			else
				geoidFields = GeoidAltitude.ToString("0.0", NumberFormatInfo.InvariantInfo) + ",M,,";

			// Fields are left blank when the fix is invalid.
            string body;
			// An invalid fix writes every field empty except quality 0, keeping the same number of
			// commas as a full sentence.
			if (this.FixQuality != NmeaGPGGAFixQuality.Invalid)
			{
                body = "GPGGA," + Nmea.ToTime(this.FixTime) + "," +
				    Nmea.ToLatitude(Latitude) + "," + 
                    (this.Latitude.TotalDegrees >= 0?"N":"S") + "," + 
				    Nmea.ToLongitude(Longitude) + "," + 
                    (this.Longitude.TotalDegrees >= 0?"E":"W") + "," + 
                    ((int)fixQuality).ToString() + "," +
                    nrOfSatellites.ToString("00") + "," + 
                    (Double.IsNaN(hdop) ? "" : hdop.ToString("0.0", NumberFormatInfo.InvariantInfo)) + "," + 
                    altitudeFields + 
                    geoidFields;
			}
			else
			{
				body = "GPGGA,,,,,,0,,,,,,,,";
			}

			return "$" + body + "*" + (Nmea.Checksum(body).ToString("X02"));
		}
	}
}
