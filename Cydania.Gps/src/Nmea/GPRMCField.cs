/*
 * Indexes the comma-separated fields of a GPRMC sentence, from Id at 0 to Checksum at 12.
 */
namespace Cydania.Gps.Nmea
{
    public enum GPRMCField
    {
        Id,
        Time,
        Fix,
        Latitude,
        NSHemisphere,
        Longitude,
        EWHemisphere,
        Speed,
        Heading,
        Date,
        MagneticVariation,
        MagneticVariationDirection,
        Checksum
    }
}
