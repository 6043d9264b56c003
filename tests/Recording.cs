using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Cydania.Gps;
using Cydania.Gps.Nmea;

namespace iLap.Tests
{
    /// <summary>
    /// Writes NMEA recordings of a car circling a 50 m radius round a centre, counter-clockwise,
    /// at 15 m/s, one fix a second, and replays them through the program's GpsReceiver.
    /// </summary>
    static class Recording
    {
        public const double Radius = 50, Speed = 15, EarthRadius = 6.372795477598e+06;
        public const double CentreLatitude = 48.2, CentreLongitude = 11.6;
        public static readonly DateTime Start = DateTime.UtcNow.Date.AddHours(10);
        public static double LapSeconds { get { return 2 * Math.PI * Radius / Speed; } }

        /// <summary>
        /// The point at angle theta (0 = east of the centre), with the heading of the car there.
        /// </summary>
        public static GPSPosition At(double theta, DateTime time)
        {
            double lat = CentreLatitude + Radius * Math.Sin(theta) / EarthRadius * 180 / Math.PI;
            double lon = CentreLongitude + Radius * Math.Cos(theta) / (EarthRadius * Math.Cos(lat * Math.PI / 180)) * 180 / Math.PI;
            double heading = (Math.Atan2(-Math.Sin(theta), Math.Cos(theta)) * 180 / Math.PI + 360) % 360;
            return new GPSPosition(GPSCoordinate.FromDegrees(lat), GPSCoordinate.FromDegrees(lon), time, Speed / 0.514444, heading, true);
        }

        public static List<string> Sentences(int seconds, DateTime start)
        {
            List<string> lines = new List<string>();
            for (int t = 0; t < seconds; t++)
            {
                GPSPosition p = At(-1.0 + t * Speed / Radius, start.AddSeconds(t));
                p.NumberOfSatellites = 8;
                p.Altitude = 520.5f;
                p.HorizontalDilutionOfPrecision = 0.9;
                lines.Add(new NmeaGPGGA(p).ToString());
                lines.Add(new NmeaGPSRMC(p).ToString());
            }
            return lines;
        }

        public static string Write(IEnumerable<string> lines)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".nmea");
            File.WriteAllLines(file, new List<string>(lines).ToArray());
            return file;
        }

        /// <summary>
        /// Replays the file at full speed and returns once the receiver has reached its end.
        /// </summary>
        public static void Replay(GpsReceiver gps, string file)
        {
            SerialPortConfig config = new SerialPortConfig();
            config.PortName = file;
            gps.SimulationRate = 0;
            gps.PortConfiguration = config;
            gps.BeginStartReception();
            WaitForDisconnect(gps);
        }

        public static void WaitForDisconnect(GpsReceiver gps)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            do
            {
                Thread.Sleep(20);
            } while (gps.Status != GpsStatus.Disconnected && DateTime.Now < until);
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Sites a component with the services a test hands it, as FormMain does for the program.
    /// </summary>
    class ServiceSite : ISite
    {
        public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        public IComponent Component { get { return null; } }
        public IContainer Container { get { return null; } }
        public bool DesignMode { get { return false; } }
        public string Name { get; set; }
        public object GetService(Type serviceType)
        {
            object service;
            return Services.TryGetValue(serviceType, out service) ? service : null;
        }
    }
}
