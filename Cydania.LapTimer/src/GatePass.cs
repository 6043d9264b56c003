/*
 * Holds a gate and a time together as a plain record of one pass through that gate. Both values
 * can be replaced later through the properties.
 */
using System;

namespace Cydania.LapTimer
{
    public class GatePass
    {
        private Gate gate;
        private DateTime time;

        public GatePass(Gate gate,DateTime time)
        {
            this.gate = gate;
            this.time = time;
        }
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }
   
        public Gate Gate
        {
            get { return gate; }
            set { gate = value; }
        }
    }
}
