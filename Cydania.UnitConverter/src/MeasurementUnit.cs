/*
 * Provides a unit whose read-only properties return protected fields set once in the constructor,
 * and a comparer that orders units by conversion factor. The comparer can sort units of one type
 * from the smallest factor to the largest.
 */
using System.Collections.Generic;

namespace Cydania.UnitConverter
{
    public class MeasurementUnit : IMeasurementUnit
    {
        #region Implementation of IMeasurementUnit

        public decimal ConversionFactor
        {
            get { return conversionFactor; }
        }
        public string Name
        {
            get { return name; }
        }
        public string Abbreviation
        {
            get { return abbreviation; }
        }
        public UnitTypes UnitType
        {
            get { return unitType; }
        }

        /// <summary>
        /// Stores the arguments as given without checks. A zero factor only shows up later, as a
        /// division by zero when this unit is a conversion target.
        /// </summary>
        public MeasurementUnit(string name, decimal conversionFactor, string abbreviation, UnitTypes unitType)
        {
            this.name = name;
            this.conversionFactor = conversionFactor;
            this.abbreviation = abbreviation;
            this.unitType = unitType;
        }

        #endregion

        #region Fields

        protected decimal conversionFactor;
        protected string name;
        protected string abbreviation;
        protected UnitTypes unitType;

        #endregion
    }
    public class MeasurementUnitConversionFactorComparer : IComparer<IMeasurementUnit>
    {
        #region IComparer<IMeasurementUnit> Members

        /// <summary>
        /// Orders units ascending by factor. Equal factors compare as 0 whatever the names, and a
        /// null argument throws when its property is read.
        /// </summary>
        public int Compare(IMeasurementUnit x, IMeasurementUnit y)
        {
            if (x.ConversionFactor > y.ConversionFactor) { return 1; }
            if (x.ConversionFactor < y.ConversionFactor) { return -1; }
            return 0;
        }

        #endregion
    }
}
