namespace Cydania.Gps.Nmea
{
    /// <summary>
    /// Describes the fields in a GPGGA NMEA sentence.
    /// </summary>
    /// <remarks>
    /// Reference http://www.gpsinformation.org/dale/nmea.htm#GPGGA.
    /// </remarks>
    public enum NmeaGPGGAField
    {
        /// <summary>
        /// Each value is the zero-based field index after splitting the sentence on commas;
        /// reordering breaks parsing.
        /// </summary>
        GPGGASpecifier,
        FixTime,
        Latitude,
        LatitudeHemisphere,
        Longitude,
        LongitudeHemisphere,
        FixQuality,
        NumberOfSatellites,
        HDOP,
        Altitude,
        AltitudeUnit,
        GeoidAltitude,
        GeoidAltitudeUnit,
        LastDGPSUpdate,
        DGPSStationID,
        Checksum
    }

    /// <summary>
    /// Describes the fix quality field in a GPGGA NMEA sentence.
    /// </summary>
    /// <remarks>
    /// Reference http://www.gpsinformation.org/dale/nmea.htm#GPGGA.
    /// </remarks>
    public enum NmeaGPGGAFixQuality
    {
        /// <summary>
        /// Values follow the numeric fix quality codes of the sentence, so Invalid must stay 0 and
        /// order must not change.
        /// </summary>
        Invalid,
        GPS,
        DGPS,
        PPS,
        RTK,
        FRTK,
        DeadReckoning,
        Manual,
        Simulation
    }
}
