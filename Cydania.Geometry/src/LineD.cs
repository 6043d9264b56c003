/*
 * Represents a segment between two points, getting length and direction from MathSupport and the
 * crossing point with another segment by solving both parametric forms. Translate and Rotate
 * change the struct in place, so they only affect the copy they are called on.
 */
namespace Cydania.Geometry
{
	public struct LineD
	{
		#region Public Fields

		public PointD Start;
		public PointD End;

		#endregion

		public LineD(PointD start, PointD end)
		{
			Start = start;
			End = end;
		}

		public LineD(double x1, double y1, double x2, double y2)
		{
			Start.X = x1;
			Start.Y = y1;
			End.X = x2;
			End.Y = y2;
		}

		#region Properties

		public void Translate(double x, double y)
		{
			Start.Translate(x, y);
			End.Translate(x, y);
		}

		public void Rotate(PointD pivot, double angle)
		{
			Start.Rotate(pivot, angle);
			End.Rotate(pivot, angle);
		}

		public double Length
		{
			get
			{
				return MathSupport.Distance(Start, End);
			}
		}

		public double Direction
		{
			get
			{
				return MathSupport.Angle(Start, End);
			}
		}

		#endregion

		public bool Intersects(LineD line)
		{
			return !Intersection(line).IsNaN;
		}

		public PointD Intersection(LineD line)
		{
			// This is zero when the segments are parallel or collinear, and that case returns the
			// NaN value that Intersects tests for.
			double denominator = (line.End.Y - line.Start.Y) * (End.X - Start.X) - (line.End.X - line.Start.X) * (End.Y - Start.Y);

			if (denominator == 0)
			{
				return PointD.NaN;
			}

			// uA and uB are the fractions along this segment and the other one; for (0,0)-(2,2)
			// against (0,2)-(2,0) the denominator is -8 and both are 0.5, giving (1,1).
			double uA = ((line.End.X - line.Start.X) * (Start.Y - line.Start.Y) - (line.End.Y - line.Start.Y) * (Start.X - line.Start.X)) / denominator;
			double uB = ((End.X - Start.X) * (Start.Y - line.Start.Y) - (End.Y - Start.Y) * (Start.X - line.Start.X)) / denominator;

			if (uA < 0 || uA > 1 || uB < 0 || uB > 1)
			{
				return PointD.NaN;
			}
			else
			{
				return new PointD(Start.X + (uA * (End.X - Start.X)),
							 Start.Y + (uA * (End.Y - Start.Y)));
			}
		}

		public override string ToString()
		{
			return "(" + Start.ToString() + ") (" + End.ToString() + ")";
		}
	}
}
