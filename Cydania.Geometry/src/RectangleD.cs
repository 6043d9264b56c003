using System;
using System.Linq;

namespace Cydania.Geometry
{
	/// <summary>
	/// Y grows upward: Location is the lower-left corner and Top is Y plus Height.
	/// </summary>
	public struct RectangleD
	{
		/// <summary>
		/// Gets the empty rectangle
		/// </summary>
		public static readonly RectangleD Empty = new RectangleD();

		private PointD location;
		private SizeD size;

		public RectangleD(PointD location, SizeD size)
		{
			this.location = location;
			this.size = size;
		}

		public RectangleD(double x, double y, double width, double height)
		{
			this.location = new PointD(x, y);
			this.size = new SizeD(width, height);
		}

		/// <summary>
		/// A rectangle with zero or negative width or height is empty, unlike SizeD.IsEmpty, which
		/// needs both to be exactly zero.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return size.Width <= 0f || size.Height <= 0f;
			}
		}

		/// <summary>
		/// Horizontal or vertical lines give zero width or height, so the result reports IsEmpty.
		/// </summary>
		public static RectangleD Enclose(LineD line)
		{
			double left = Math.Min(line.Start.X, line.End.X);
			double bottom = Math.Min(line.Start.Y, line.End.Y);
			double right = Math.Max(line.Start.X, line.End.X);
			double top = Math.Max(line.Start.Y, line.End.Y);

			return new RectangleD(left, bottom, right - left, top - bottom);
		}

		public bool IntersectsWith(RectangleD rect)
		{
			return !Intersection(rect).IsEmpty;
		}

		/// <summary>
		/// Rectangles that only share an edge or a corner give Empty, so IntersectsWith is false
		/// for them.
		/// </summary>
		public RectangleD Intersection(RectangleD rect)
		{
			double x1 = Math.Max(Left, rect.Left);
			double y1 = Math.Max(Bottom, rect.Bottom);
			double y2 = Math.Min(Top, rect.Top);
			double x2 = Math.Min(Right, rect.Right);

			if (x1 >= x2 || y1 >= y2)
			{
				return Empty;
			}

			return new RectangleD(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>
		/// Half-open: the left and bottom edges are inside, the right and top edges are not.
		/// Example: (0,0,10,10) contains (0,0) but not (10,5).
		/// </summary>
		public bool Contains(double x, double y)
		{
			return this.X <= x && x < this.Right && this.Y <= y && y < this.Top;
		}

		public bool Contains(PointD p)
		{
			return Contains(p.X, p.Y);
		}

		/// <summary>
		/// Gets or sets the width and height of the rectangle.
		/// </summary>
		public SizeD Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		/// <summary>
		/// Gets or sets the lower-left corner of the rectangle.
		/// </summary>
		public PointD Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		/// <summary>
		/// Gets the y-coordinate of the bottom edge of this Rectangle.
		/// </summary>
		public double Bottom
		{
			get
			{
				return this.location.Y;
			}
		}

		/// <summary>
		/// Gets the y-coordinate that is the sum of the Y and Height property values of
		/// this Rectangle 
		/// </summary>
		public double Top
		{
			get
			{
				return this.location.Y + this.size.Height;
			}
		}

		/// <summary>
		/// Gets the x-coordinate that is the sum of X and Width of this Rectangle.
		/// </summary>
		public double Right
		{
			get
			{
				return this.location.X + this.size.Width;
			}
		}

		/// <summary>
		/// Gets the x-coordinate of the lower-left corner of the rectangle.
		/// </summary>
		public double Left
		{
			get
			{
				return this.location.X;
			}
		}

		/// <summary>
		/// Gets the height of the rectangle.
		/// </summary>
		public double Height
		{
			get { return this.size.Height; }
		}

		/// <summary>
		/// Gets the width of the rectangle.
		/// </summary>
		public double Width
		{
			get { return this.size.Width; }
		}

		/// <summary>
		/// Gets the x-coordinate of the lower-left corner of the rectangle.
		/// </summary>
		public double X
		{
			get { return this.location.X; }
		}

		/// <summary>
		/// Gets the y-coordinate of the lower-left corner of the rectangle.
		/// </summary>
		public double Y
		{
			get { return this.location.Y; }
		}

		public override string ToString()
		{
			return "(" + location.ToString() + ") (" + size.ToString() + ")";
		}
	}
}
