/*
 * Converts between angular coordinates and a plane using a sinusoidal projection scaled by radius,
 * and measures great-circle distance with the haversine formula.
 */
using System;

namespace Cydania.Geometry
{
	public struct SphereD
	{
		public static SphereD Unity = new SphereD(1);
		public static SphereD Empty = new SphereD(0);

		private double radius;

		public SphereD(double radius)
		{
			this.radius = radius;
		}

		#region Properties

		public double Diameter
		{
			get { return radius * 2; }
		}

		public double Radius
		{
			get
			{
				return this.radius;
			}
			set
			{
				this.radius = value;
			}
		}

		public double Circumference
		{
			get
			{
				return Diameter * Math.PI;
			}
		}

		#endregion

		public PointD ToRectangular(AngularCoordinateD angular)
		{
			// Latitude times radius gives y, and longitude is shrunk by the cosine of latitude.
			return new PointD(angular.Longitude * radius * Math.Cos(angular.Latitude), angular.Latitude * radius);
		}

		public AngularCoordinateD ToAngular(PointD rectangular)
		{
			// Dividing by the cosine makes longitude grow without bound near the poles, and a
			// radius of zero gives infinite or NaN results.
			double latitude = rectangular.Y / radius;
			return new AngularCoordinateD(latitude, rectangular.X / (Math.Cos(latitude) * radius));
		}

		public double Distance(AngularCoordinateD a, AngularCoordinateD b)
		{
			return Math.Abs(CentralAngle(a, b) * radius);
		}

		public static double CentralAngle(AngularCoordinateD a, AngularCoordinateD b)
		{
			double latSin = Math.Sin((b.Latitude - a.Latitude) / 2);
			double lonSin = Math.Sin((b.Longitude - a.Longitude) / 2);
			latSin *= latSin;
			lonSin *= lonSin;

			// For example, from (0,0) to (0,π/2) lonSin is 0.5, asin(√0.5) is π/4, and doubling
			// gives π/2.
			return 2 * Math.Asin(Math.Sqrt(latSin + Math.Cos(a.Latitude) * Math.Cos(b.Latitude) * lonSin));
		}
	}
}
