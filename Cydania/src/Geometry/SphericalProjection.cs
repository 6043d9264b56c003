/*
 * Converts arc-second latitude/longitude to planar metres by an equirectangular approximation,
 * shrinking longitude by cos(latitude); ToLoLa inverts ToXY, solving latitude first because the
 * longitude scale needs it.
 */
using System;

namespace Cydania.Geometry
{
	public class SphericalProjection
	{
		const double MetersPerDegree = 111120.0;
		const double MetersPerMinute = 1852.0;

		public static PointD ToXY(double latitude, double longitude)
		{
			// Example: latitude 3600 arc-seconds gives Y = 3600 / 60 × 1852 = 111120 m.
			return new PointD(longitude / 60 * MetersPerMinute * Math.Cos(latitude / 3600 * Math.PI / 180), (latitude / 60 * MetersPerMinute));
		}

		public static PointD ToLoLa(PointD xy)
		{
			// MetersPerMinute / 60 is metres per arc-second, so inputs and outputs here are in
			// arc-seconds.
			double latitude = xy.Y / (MetersPerMinute / 60);
			double longitude = xy.X / (MetersPerMinute / 60 * Math.Cos(latitude / 3600 * Math.PI / 180));
			return new PointD(longitude, latitude);
		}
	}
}
