/*
 * Holds the speed units in a dictionary keyed by abbreviation, which the constructor fills. Unit
 * lookups, category queries and conversion requests are all answered from that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cydania.UnitConverter.Metrical
{
    public class MetricalBaseUnitConversionSystem : IUnitConversionSystem
    {
        #region Private fields
        
        private MeasurementUnitDictionary units = new MeasurementUnitDictionary();

        #endregion
        #region Implementation of IUnitConversionSystem
        
        /// <summary>
        /// Uses an exact, case-sensitive key lookup, so an unknown id throws KeyNotFoundException
        /// rather than returning null.
        /// </summary>
        public IMeasurementUnit GetUnit(String id)
        {
            return units[id];
        }
        public IUnitConversion GetUnitConversion(IMeasurementUnit from, IMeasurementUnit to)
        {
            // Any failure while building the conversion is reported as the same ArgumentException.
            // Differing unit types and a zero target factor both end up here.
            try
            {
                return new UnitConversion(from, to);
            }
            catch
            {
                throw new ArgumentException("Conversion not supported.");
            }
        }

        public IMeasurementUnit[] GetUnitsOfType(UnitTypes unitType)
        {
            List<IMeasurementUnit> unitsOfType = new List<IMeasurementUnit>();
            foreach (IMeasurementUnit u in units.Values)
            {
                if (u.UnitType == unitType) { unitsOfType.Add(u); }
            }
            // Returns an empty array when no unit matches.
            return unitsOfType.ToArray();
        }

        #endregion
        public MetricalBaseUnitConversionSystem()
        {
            // Factors are in meters per second per unit, since m/s is 1.0. For example, mph to m/s
            // gives 0.44704 / 1.0, so 10 mph becomes 4.4704.
            units.Add("m/s", new MeasurementUnit("Meters per Second", 1.0M, "m/s", UnitTypes.Speed));
            units.Add("km/h", new MeasurementUnit("Kilometers per Hour", 0.27777777777777777777777777778M, "km/h", UnitTypes.Speed));
            units.Add("kts", new MeasurementUnit("Knots", 0.51444444444444444444444444444M, "kts", UnitTypes.Speed));
            units.Add("mph", new MeasurementUnit("Miles per Hour", 0.44704M, "mph", UnitTypes.Speed));
        }

    }
}
