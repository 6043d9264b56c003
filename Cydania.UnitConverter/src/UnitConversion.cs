/*
 * Precomputes one multiplier from two units of the same category, so each Convert call is a single
 * multiplication.
 */
using System;

namespace Cydania.UnitConverter
{
    public class UnitConversion : IUnitConversion
    {
        public UnitConversion(IMeasurementUnit srcUnit, IMeasurementUnit targetUnit)
        {
            // Checked first because a ratio of factors from different categories, such as speed
            // and length, has no meaning.
            if(srcUnit.UnitType != targetUnit.UnitType) { throw new ArgumentException("Unit types differ"); }
            sourceUnit = srcUnit;
            this.targetUnit = targetUnit;
            // Divides the source factor by the target factor. For kts to km/h, 0.5144… / 0.2777…
            // is about 1.852, so 10 kts becomes about 18.52.
            conversionFactor = srcUnit.ConversionFactor / targetUnit.ConversionFactor;
        }
        public decimal Convert(decimal val)
        {
            // Scales the value linearly, so zero maps to zero. A very large input times the factor
            // can overflow decimal and throw.
            return val * conversionFactor;
        }

        #region Implementation of IUnitConversion
        
        public IMeasurementUnit SourceUnit
        {
            get
            {
                return sourceUnit;
            }
            private set
            {
                sourceUnit = value;
            }
        }
        public IMeasurementUnit TargetUnit
        {
            get
            {
                return targetUnit;
            }
            private set
            {
                targetUnit = value;
            }
        }

        #endregion
        #region Private fields
        
        private Decimal conversionFactor;
        protected IMeasurementUnit sourceUnit;
        protected IMeasurementUnit targetUnit;

        #endregion
    }
}
