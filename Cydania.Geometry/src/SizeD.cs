/*
 * Mutable width and height pair used by RectangleD. IsEmpty is true only when both values are
 * exactly zero, unlike RectangleD.IsEmpty, which treats a side at or below zero as empty.
 */
namespace Cydania.Geometry
{
	public struct SizeD
	{
		/// <summary>
		/// Gets a Size structure that has a Height and Width value of 0.
		/// </summary>
		public static readonly SizeD Empty = new SizeD(0, 0);

		private double height;
		private double width;

		public SizeD(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Reads the point's X as the width and its Y as the height.
		/// </summary>
		public SizeD(PointD p)
		{
			this.width = p.X;
			this.height = p.Y;
		}

		public double Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		public double Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		public bool IsEmpty
		{
			get { return width == 0 && height == 0; }
		}

		public override string ToString()
		{
			return width.ToString() + ", " + height.ToString();
		}
	}
}
