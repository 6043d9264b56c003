namespace Cydania.Gps.Nmea
{
    /// <summary>
    /// Describes the fields in a GPGSA NMEA sentence.
    /// </summary>
    /// <remarks>
    /// Reference http://www.gpsinformation.org/dale/nmea.htm#GPGSA.
    /// </remarks>
    public enum NmeaGPGSAField
    {
        /// <summary>
        /// Values are field indices, with twelve PRN slots fixed whether or not all are filled, so
        /// DOP fields keep their positions.
        /// </summary>
        GPGSASpecifier,
        FixSelectionMode,
        FixType,
        PRN1,
        PRN2,
        PRN3,
        PRN4,
        PRN5,
        PRN6,
        PRN7,
        PRN8,
        PRN9,
        PRN10,
        PRN11,
        PRN12,
        PDOP,
        HDOP,
        VDOP,
        Checksum
    }

    /// <summary>
    /// Describes the fix type field in a GPGSA NMEA sentence.
    /// </summary>
    /// <remarks>
    /// Reference http://www.gpsinformation.org/dale/nmea.htm#GPGSA.
    /// </remarks>
    public enum NmeaGPGSAFixType
    {
        /// <summary>
        /// Starts at 1 to match the sentence's numeric fix type, where 1 means no fix.
        /// </summary>
        None = 1,
        TwoDimensional,
        ThreeDimensional
    }
}
