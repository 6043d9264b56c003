/*
 * Contracts for one source-to-target conversion and for a unit system that looks up units by id,
 * lists them by category and builds conversions.
 */
using System;

namespace Cydania.UnitConverter
{
    public interface IUnitConversion
    {
        decimal Convert(decimal val);
        IMeasurementUnit SourceUnit { get; }
        IMeasurementUnit TargetUnit { get; }


    }
    public interface IUnitConversionSystem
    {
        IMeasurementUnit GetUnit(String id);
        IUnitConversion GetUnitConversion(IMeasurementUnit sourceUnit, IMeasurementUnit targetUnit);
        IMeasurementUnit[] GetUnitsOfType(UnitTypes unitType);
    }
}
