/*
 * Holds the serial settings a reading thread opens its port with, and round-trips them through a
 * registry key. Numbers are stored as integers and the two enums by name.
 */
using System;
using System.IO.Ports;
using Microsoft.Win32;

namespace Cydania.Gps
{
    /// <summary>
    /// The serial port settings of a GPS receiver. A PortName that names an existing file makes the
    /// receiver replay that recording.
    /// </summary>
    public class SerialPortConfig
    {
        private string portName = "COM1";
        private int baudRate = 4800;
        private int dataBits = 8;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;

        public string PortName
        {
            get { return portName; }
            set { portName = value; }
        }

        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        public int DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        public Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }

        public void WriteToRegistry(RegistryKey key)
        {
            key.SetValue("PortName", PortName);
            key.SetValue("BaudRate", BaudRate);
            key.SetValue("DataBits", DataBits);
            // Enums are stored by name so that CreateFrom can read them back with Enum.Parse.
            key.SetValue("Parity", Parity.ToString());
            key.SetValue("StopBits", StopBits.ToString());
        }

        /// <summary>
        /// Values missing from the key keep the defaults: COM1, 4800, 8, None, One.
        /// </summary>
        public static SerialPortConfig CreateFrom(RegistryKey key)
        {
            SerialPortConfig config = new SerialPortConfig();
            config.PortName = (string)key.GetValue("PortName", config.PortName);
            // Convert.ToInt32 accepts the stored integer as well as a number written as a string.
            config.BaudRate = Convert.ToInt32(key.GetValue("BaudRate", config.BaudRate));
            config.DataBits = Convert.ToInt32(key.GetValue("DataBits", config.DataBits));
            // A name in the key that is not an enum member makes Enum.Parse throw, so the whole
            // load fails rather than falling back to the default.
            config.Parity = (Parity)Enum.Parse(typeof(Parity), (string)key.GetValue("Parity", config.Parity.ToString()));
            config.StopBits = (StopBits)Enum.Parse(typeof(StopBits), (string)key.GetValue("StopBits", config.StopBits.ToString()));
            return config;
        }

        public override string ToString()
        {
            // With the defaults this gives "COM1, 4800 baud, 8 data bits, parity None, stop bits
            // One".
            return PortName + ", " + BaudRate + " baud, " + DataBits + " data bits, parity " + Parity + ", stop bits " + StopBits;
        }
    }
}
