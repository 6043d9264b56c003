using System;

namespace Cydania.Gps
{
	/// <summary>
	/// Carries the exception that stopped a reception, for event handlers.
	/// </summary>
	public class ReceptionFailedEventArgs: EventArgs
	{
		Exception cause;
		public ReceptionFailedEventArgs(Exception cause)
		{
			this.cause = cause;
		}
		public Exception Cause
		{
			get { return cause; }
			set { cause = value; }
		}
	}
	
    /// <summary>
    /// Represents GPS position, augmented by height and DOP information. Additionaly,
	/// this type provides functions to parse position data from string, and string and NMEA 
	/// protocol conversion.
    /// </summary>
    public class GPSPosition
    {
        GPSCoordinate lat;
        GPSCoordinate lon;
        DateTime timeStamp;
        bool fixIsValid;
        double speed;
        double heading;
		/// <summary>
		/// Starts as NaN so that a position with no altitude is written as an empty altitude field
		/// in GGA output.
		/// </summary>
		float altitude = float.NaN;
		double hdop;
		int nrOfSatellites;
		float geoidAltitude;
		
		/// <summary>
		/// Constructs GPSPosition.
		/// </summary>
		public GPSPosition()
		{
			lat = new GPSCoordinate();
			lon = new GPSCoordinate();
		}
		/// <summary>
		/// Constructs GPSPosition
		/// </summary>
		/// <param name="lat">latitude</param>
		/// <param name="lon">longitude</param>
		/// <param name="time">time stamp </param>
		/// <param name="speed">speed</param>
		/// <param name="heading">heading</param>
		/// <param name="isValid">bool to check if the position is valid</param>
		public GPSPosition(GPSCoordinate lat,GPSCoordinate lon,DateTime time,double speed,double heading,bool isValid)
		{
			this.lat = lat;
			this.lon = lon;
			this.timeStamp = time;
			this.fixIsValid = isValid;
			this.speed = speed;
			this.heading = heading;
		}
		/// <summary>
		/// Gets or sets the horizontal delution of precision.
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
		/// Gets or sets the geoid altitude.
		/// </summary>
		public float GeoidAltitude {
			get { return geoidAltitude; }
			set { geoidAltitude = value; }
		}
		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		public GPSCoordinate Latitude  {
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
		/// Gets or sets the time stamp in UTC.
		/// </summary>
		public DateTime TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp = value; }
		}
		/// <summary>
		/// Gets or sets if the fix is valid.
		/// </summary>
		public bool FixIsValid
		{
			get { return fixIsValid; }
			set { fixIsValid = value; }
		}
		/// <summary>
		/// Gets or sets the speed (knots).
		/// </summary>
		public double Speed
		{
			get { return speed; }
			set { speed = value; }
		}
		/// <summary>
		/// Gets or sets the heading (degrees CW).
		/// </summary>
		public double Heading
		{
			get { return heading; }
			set { heading = value; }
		}
		/// <summary>
		/// Gets or sets the altitude (meters above mean sea level).
		/// </summary>
		public float Altitude
		{
			get { return altitude; }
			set { altitude = value; }
		}
        /// <summary>
        /// Gets GPS heading in radians using the math unit CCW convention.
        /// </summary>
        public double CCWDirection
		{
            // Turns a clockwise compass heading in degrees into counter-clockwise radians measured
            // from east; for example, a heading of 90 (east) gives 0 and a heading of 0 (north)
            // gives π/2.
            get { return Math.PI / 2d - heading * Math.PI / 180d; }
        }
        /// <summary>
        /// Parses the string into a new GPSPosition object.
        /// </summary>
		public static GPSPosition Parse(string str) 
        {
			GPSPosition pos = new GPSPosition();
			// Any of space, comma, semicolon or colon may separate the two parts; only the first
			// two tokens are read, latitude first, so at least two are needed.
			string[] args = str.Split(new char[]{' ',',',';',':'});
			pos.Latitude = GPSCoordinate.Parse(args[0]);
			pos.Longitude = GPSCoordinate.Parse(args[1]);
			return pos;
        }
        /// <summary>
        /// Converts to string in LoLa format (Lats and Lons are reversed).
        /// </summary>
        public string ToLoLa()
        {
            // Writes longitude before latitude, the reverse of ToString.
            return this.Longitude.ToString() + " " + this.Latitude.ToString();
        }
        /// <summary>
        /// Returns a string representation of the position.
        /// </summary>
		public override string ToString() 
        {
			return Latitude.ToString() + " " + Longitude.ToString();
		}
		/// <summary>
		/// Converts into a human readable string
		/// </summary>
		public string ToReadable()
		{
			// Speed is converted from knots to km/h here, e.g. 10 knots is written as 18.52; the
			// coordinates are written in decimal degrees.
			return TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " +
				this.Latitude.TotalDegrees.ToString("F06") + " " +
				this.Longitude.TotalDegrees.ToString("F06") + " " +
				(this.Speed * Nmea.Nmea.KnotsToKmhConversionFactor).ToString("F2") + " " +
				this.Heading.ToString("F2");
		}
	}
}
