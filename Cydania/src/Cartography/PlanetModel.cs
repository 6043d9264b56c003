/*
 * Converts between angular and rectangular coordinates for a planet model and adds an
 * equirectangular map projection on top. SphericalEarthModel sends all three operations to one
 * shared sphere. EquirectangularProjection wraps any PlanetModel, multiplying X by the cosine of
 * the standard parallel on the way out and dividing it back on the way in. For a parallel of π/3
 * (cosine 0.5), a model X of 100 becomes 50, and 50 maps back to 100.
 */
using System;
using Cydania.Geometry;

namespace Cydania.Cartography
{
	public class SphericalEarthModel : PlanetModel
	{
		/// <summary>
		/// Static and readonly, so every instance shares this one sphere and the class holds no
		/// state of its own.
		/// </summary>
		static readonly SphereD earth = new SphereD(6.372795477598e+06);

		#region PlanetModel Members
		public PointD ToRectangular(AngularCoordinateD angular)
		{
			return earth.ToRectangular(angular);
		}

		public AngularCoordinateD ToAngular(PointD rectangular)
		{
			return earth.ToAngular(rectangular);
		}

		public double Distance(AngularCoordinateD a, AngularCoordinateD b)
		{
			return earth.Distance(a, b);
		}
		#endregion
	}

	public class EquirectangularProjection
	{
		double standardParallelCosine;
		PlanetModel planetModel;

		public EquirectangularProjection(double standardParallel, PlanetModel planetModel)
		{
			// The angle is taken in radians and only its cosine is kept; at 90° X collapses to
			// zero and ToAngular divides by zero.
			this.standardParallelCosine = Math.Cos(standardParallel);
			this.planetModel = planetModel;
		}

		public PointD ToRectangular(AngularCoordinateD angular)
		{
			PointD rect = planetModel.ToRectangular(angular);
			// Only X is scaled; Y passes through unchanged from the planet model.
			return new PointD(rect.X * standardParallelCosine, rect.Y);
		}

		public AngularCoordinateD ToAngular(PointD xy)
		{
			// Undoes the scaling applied in ToRectangular before asking the model for the angles.
			return planetModel.ToAngular(new PointD(xy.X / standardParallelCosine, xy.Y));
		}
	}

	public interface PlanetModel
	{
		PointD ToRectangular(AngularCoordinateD angular);

		AngularCoordinateD ToAngular(PointD rectangular);

		double Distance(AngularCoordinateD a, AngularCoordinateD b);
	}
}
