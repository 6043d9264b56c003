using System;
using System.Globalization;

namespace Cydania.Gps.Nmea
{
	/// <summary>
	/// Encapsulates Recommeded Minimum data sentences which is a part of NMEA 
	/// protocol defining communication between GPS device and host computer.
	/// </summary>
	public class NmeaGPSRMC
	{
		// [DDMM.mmmm] [N/S] [DDDMM.mmmm] [E/W] [SOG] [COG]
		GPSCoordinate lat;
		GPSCoordinate lon;
		DateTime timeStamp;
		bool fixIsValid;
		double speed;
		double heading;
		
		/// <summary>
		/// Constructs NmeaGPSRMC.
		/// </summary>
		public NmeaGPSRMC() {}
		
		/// <summary>
		/// Constructs NmeaGPSRMC from GPSPosition.
		/// </summary>
		public NmeaGPSRMC(GPSPosition pos)
		{
			lat = pos.Latitude;
			lon = pos.Longitude;
			timeStamp = pos.TimeStamp;
			fixIsValid = pos.FixIsValid;
			speed = pos.Speed;
			heading = pos.Heading;
		}
		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		public GPSCoordinate Latitude {
			// [DDMM.mmmm] [N/S]
			get { return lat; }
			set { lat = value; }
		}
		/// <summary>
		/// Gets or sets the longitude.
		/// </summary>
		public GPSCoordinate Longitude {
			// [DDDMM.mmmm] [E/W]
			get { return lon; }
			set { lon = value; }
		}
		/// <summary>
		/// Gets or sets the time stamp.
		/// </summary>
		public DateTime TimeStamp {
			get { return timeStamp; }
			set { timeStamp = value; }
		}
		/// <summary>
		/// Gets or sets if fix is valid.
		/// </summary>
		public bool FixIsValid {
			// A=active
			// V=void
			get { return fixIsValid; }
			set { fixIsValid = value; }
		}
		/// <summary>
		/// Gets or sets speed (knots).
		/// </summary>
		public double Speed {
			// knots
			get { return speed; }
			set { speed = value; }
		}
		/// <summary>
		/// Gets or sets the headin (degrees CW).
		/// </summary>
		public double Heading {
			// Degrees CW
			get { return heading; }
			set { heading = value; }
		}
		/// <summary>
		/// Determines if the string passed is a valid recommended minimum string.
		/// </summary>
		/// <param name="sentence">sentence</param>
		/// <returns>true if valid</returns>
		public static bool IsGPRMCSentence(string sentence)
		{
			return sentence.StartsWith("$GPRMC");
		}
		
		/// <summary>
		/// Parses the recommended minimum string into an object.
		/// </summary>
		/// <param name="gpsrmcSentence">sentence</param>
		/// <returns>parsed sentence</returns>
		public static NmeaGPSRMC Parse(string gpsrmcSentence)
		{
			// Fields are taken by position after a plain comma split, so the checksum stays
			// attached to the last field and is never checked here; indexes up to 9 must exist or
			// the catch below reports it as a FormatException.
			string[] args = gpsrmcSentence.Split(new char []{','});
			// Names the field being parsed so the FormatException thrown below says where parsing
			// stopped.
			string where = "";
			try {
				NmeaGPSRMC rmc = new NmeaGPSRMC();
				string dateAndTime = args[9] + " " + args[1];

				string status = args[2];
				// Any status other than "A" counts as no fix, and the sentence is returned without
				// reading position, speed or time.
				if (status == "A") {
					rmc.FixIsValid = true;
					where = "Latitude";
					// The coordinate text and its hemisphere letter are joined, e.g. "4807.038" +
					// "N" gives "4807.038N".
					rmc.Latitude = GPSCoordinate.Parse(args[3] + args[4]);
					where = "Longitude";
					rmc.Longitude = GPSCoordinate.Parse(args[5] + args[6]);
					where = "Speed";
					if (!String.IsNullOrEmpty(args[7]))
						rmc.Speed = double.Parse(args[7], NumberFormatInfo.InvariantInfo);
					where = "Heading";
					// An empty course field gives NaN instead of zero, so ToString can later write
					// the field as empty.
					if (!String.IsNullOrEmpty(args[8]))
						rmc.Heading = double.Parse(args[8], NumberFormatInfo.InvariantInfo);
					else
						rmc.Heading = double.NaN;
				} else {
					// no signal, nothing to do
					rmc.FixIsValid = false;
					rmc.Latitude = new GPSCoordinate();
					rmc.Longitude = new GPSCoordinate();
					// With no fix, TimeStamp stays at DateTime's default value.
					rmc.Heading = Double.NaN;
					return rmc;
				}
				where = "Date/Time";
				// The date in field 9 comes before the time in field 1, to match the "ddMMyy
				// HHmmss" patterns.
				rmc.TimeStamp = Nmea.ParseDateAndTime(dateAndTime);
				return rmc;
			} 
			catch(Exception e) {
				// Wraps every failure, including a missing field index, as FormatException so
				// callers need catch only one type.
				throw new FormatException("Invalid $GPRMC Sentence, " + e.Message + "(" + where + ")");
			}
		}
		/// <summary>
		/// Builds a string representation of the recommended minimum object.
		/// </summary>
		/// <returns>NMEA RMC sentence corresponding to this object</returns>
		public override string ToString()
		{
			// $GPRMC,220516,A,5133.82,N,00042.24,W,173.8,231.8,130694,004.2,W*70

			string res = "GPRMC," + Nmea.ToTime(TimeStamp) + "," +
				(FixIsValid?"A":"V") + "," +
				Nmea.ToLatitude(Latitude) + ","+
				(Latitude.TotalDegrees >= 0?"N":"S") +"," + 
				Nmea.ToLongitude(Longitude) + "," + 
				(Longitude.TotalDegrees >= 0?"E":"W") + "," +
				Nmea.ToSpeed(Speed) + "," +
				(Double.IsNaN(Heading)?"":Nmea.ToHeading(Heading)) + "," +
				Nmea.ToDate(TimeStamp) + ",,";
			
			// The checksum covers only the text between "$" and "*", so res is built without
			// either of them.
			return "$" + res + "*" + (Nmea.Checksum(res).ToString("X02"));
		}
	}
}
