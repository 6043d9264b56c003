/*
 * Holds one timing point of a lap: its name, when it was passed and the speed, all stored as XML
 * attributes. ElapsedTime and SectionTime are not stored. They come from the five-argument
 * constructor or are recomputed by Lap.Deserialize. Unlike the track and event types, these
 * properties raise no change events.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cydania.LapTimer;
using Cydania.Geometry;

namespace Cydania.iLap {
	public class Split
	{
        #region Name

        protected string name = "";

        [XmlAttribute]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
				

        #endregion

		#region Passed
		
		protected DateTime passed;
		
        [XmlAttribute]
		public DateTime Passed
		{
			get
			{
				return passed;
			}
			set
			{
				passed = value;
			}
		}

        #endregion

        #region Speed

        protected double speed;

        [XmlAttribute]
        public double Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

		#endregion

        #region ElapsedTime

        protected TimeSpan elapsedTime;

        /// <summary>
        /// Time since the lap's start split was passed.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ElapsedTime
        {
            get
            {
                return elapsedTime;
            }
            set
            {
                elapsedTime = value;
            }
        }

        #endregion

        #region SectionTime

        protected TimeSpan sectionTime;

        /// <summary>
        /// Time since the previous split was passed, or since the start for the first split.
        /// </summary>
        [XmlIgnore]
        public TimeSpan SectionTime
        {
            get
            {
                return sectionTime;
            }
            set
            {
                sectionTime = value;
            }
        }
		
		#endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create splits while reading.
        /// </summary>
        public Split()
        {
        }

        public Split(string name, DateTime passed, double speed, TimeSpan elapsed, TimeSpan section)
        {
            this.name = name;
            this.passed = passed;
            this.speed = speed;
            this.elapsedTime = elapsed;
            this.sectionTime = section;
        }
	}
}
