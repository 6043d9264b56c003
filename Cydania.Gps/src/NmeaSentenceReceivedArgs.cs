using System;

namespace Cydania.Gps
{
    /// <summary>
    /// Holds one NMEA sentence as received.
    /// </summary>
    public class NmeaSentenceReceivedArgs : EventArgs
    {
        private string sentence;

        public NmeaSentenceReceivedArgs(string sentence)
        {
            this.sentence = sentence;
        }

        public string Sentence
        {
            get { return sentence; }
        }
    }
}
