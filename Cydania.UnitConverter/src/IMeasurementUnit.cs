/*
 * Defines the unit categories and the contract every unit exposes: names, category and a scaling
 * factor.
 */
namespace Cydania.UnitConverter
{
    public enum UnitTypes
    {
        Length,
        Time,
        Speed
    }
    public interface IMeasurementUnit
    {
        string Name { get; }
        string Abbreviation { get; }
        UnitTypes UnitType { get; }
        decimal ConversionFactor { get; }
    }
}
