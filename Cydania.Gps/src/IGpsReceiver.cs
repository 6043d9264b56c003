/*
 * Defines what a GPS receiver exposes: position, heading validity, fix type, dilution of precision
 * and locked satellite count, along with start and end of reception and a settable status and port
 * configuration.
 */
using System;

namespace Cydania.Gps
{
    public enum GpsFixType
    {
        /// <summary>
        /// Numbering starts at 1, so None, TwoDimensional and ThreeDimensional equal 1, 2 and 3,
        /// the same values as NmeaGPGSAFixType; default(GpsFixType) is 0, which names no member.
        /// </summary>
        None = 1,
        TwoDimensional,
        ThreeDimensional
    }

    public interface IGpsReceiver
    {
        bool HasValidPosition { get; }
        bool HasValidHeading { get; }
        GPSPosition Position { get; }

        GpsStatus Status { get; set; }
        SerialPortConfig PortConfiguration { get; set; }

        GpsFixType Fix { get; }
        float DilutionOfPrecision { get; }
        int NumberOfLockedSatellites { get; }

        void BeginStartReception();
        void EndReception();

        event EventHandler PositionChanged;
        event EventHandler StatusChanged;
        event EventHandler HasValidPositionChanged;
        event EventHandler DilutionOfPrecisionChanged;
        event EventHandler FixChanged;
        event EventHandler NumberOfLockedSatellitesChanged;

    }

    public enum GpsStatus
    {
        Disconnected,
        Connecting,
        Disconnecting,
        Connected
    }
}
