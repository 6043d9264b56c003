/*
 * Static helpers for planar distance and direction between PointD values, degree and radian
 * conversion, and linear interpolation along a segment.
 */
using System;

namespace Cydania.Geometry
{
	public class MathSupport
	{
		public static double Distance(PointD a, PointD b)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;

			return Math.Abs(Math.Sqrt(dx * dx + dy * dy));
		}

		public static double Angle(PointD a, PointD b)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;

			double angle = Math.Atan2(dy, dx);

			// Math.Atan2 returns values in (-π, π]; negative values are shifted one turn so the
			// result lies in [0, 2π), e.g. pointing straight down gives 3π/2.
			if (angle < 0)
				return angle + Math.PI * 2;
			else
				return angle;
		}

		public static double Degrees(double radians)
		{
			return (radians * (180 / Math.PI));
		}

		public static double Radians(double degrees)
		{
			// Whole turns are dropped first and the sign is kept: 450 becomes 90 (π/2) and -450
			// becomes -90.
			return (degrees - ((int)(degrees / 360)) * 360) * (Math.PI / 180);
		}

		public static double NormalizeRadians(double rad)
		{
			// Shifts by at most one turn, so only inputs in [-2π, 4π) end up in [0, 2π).
			if (rad < 0)
				return rad + (Math.PI * 2);
			if (rad >= (Math.PI * 2))
				return rad - (Math.PI * 2);
			else
				return rad;
		}

		public static double LinearInterpolation(PointD start, PointD end, double x)
		{
			return LinearInterpolation(start.X, start.Y, end.X, end.Y, x);
		}

		public static double LinearInterpolation(double x1, double y1, double x2, double y2, double x)
		{
			if (x1 == x2)
				throw new ArgumentException("Start and endpoints are equal in x position.");

			double left = x1;
			double right = x2;
			double bottom = y1;
			double top = y2;

			//figure out orientation
			if (x1 > x2)
			{
				//swap orientation so we dont have to worry about it later

				left = x2;
				right = x1;
				bottom = y2;
				top = y1;
			}

			// Both endpoints count as in range; e.g. (10,20) and (0,0) are swapped to left 0 and
			// right 10, and x = 5 gives 0 + 5 * 2 = 10.
			if (x > right || x < left)
				throw new ArgumentException("X value is outside of segment range.");

			double yDiff = top - bottom;

			if (yDiff == 0)
				return y1;

			double xDiff = right - left;
			double slope = yDiff / xDiff; //the change in y for every 1 unit change in x.
			return bottom + (x - left) * slope;
		}
	}
}
