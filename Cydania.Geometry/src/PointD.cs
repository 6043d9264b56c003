/*
 * Mutable 2D point whose NaN field is the no-result value that LineD.Intersection returns and
 * IsNaN detects. Rotation about a pivot moves the point to the origin, rotates it, and moves it
 * back.
 */
using System;

namespace Cydania.Geometry
{
	public struct PointD
	{
		public static PointD Zero = new PointD(0d, 0d);
		public static PointD NaN = new PointD(Double.NaN, Double.NaN);

		public double X;
		public double Y;

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public static PointD operator -(PointD p)
		{
			return new PointD(-p.X, -p.Y);
		}

		public void Translate(PointD t)
		{
			this.X += t.X;
			this.Y += t.Y;
		}

		public void Translate(double x, double y)
		{
			this.X += x;
			this.Y += y;
		}

		public void Rotate(double angle)
		{
			double cosAng = Math.Cos(angle);
			double sinAng = Math.Sin(angle);

			// Rotates counterclockwise by angle radians when y points up; the results go to
			// temporaries so that Y is computed from the original X.
			double x = this.X * cosAng - this.Y * sinAng;
			double y = this.X * sinAng + this.Y * cosAng;

			this.X = x;
			this.Y = y;
		}

		public void Rotate(PointD pivot, double angle)
		{
			// For example, (2,1) rotated about (1,1) by π/2 becomes (1,0), then (0,1), then (1,2).
			this.Translate(-pivot);
			this.Rotate(angle);
			this.Translate(pivot);
		}

		public override string ToString()
		{
			return X.ToString() + ", " + Y.ToString();
		}

		public bool IsNaN
		{
			get { return Double.IsNaN(X) || Double.IsNaN(Y); }
		}
	}
}
