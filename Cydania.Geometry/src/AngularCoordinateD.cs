/*
 * Holds a mutable latitude and longitude pair with no range checks; SphereD passes these values
 * straight to Math.Sin and Math.Cos, so they are read as radians.
 */
namespace Cydania.Geometry
{
	public struct AngularCoordinateD
	{
		private double latitude;
		private double longitude;

		public AngularCoordinateD(double latitude, double longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public double Latitude
		{
			get { return this.latitude; }
			set { this.latitude = value; }
		}

		public double Longitude
		{
			get { return this.longitude; }
			set { this.longitude = value; }
		}

		public override string ToString()
		{
			return latitude.ToString() + "," + longitude.ToString();
		}
	}
}
