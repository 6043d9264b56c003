/*
 * Records one lap as a start split, a finish split and the splits between them, and reads and
 * writes it as XML. Only each split's name, pass time and speed are stored. Deserialize rebuilds
 * the elapsed and section times from the pass times. LapTime and FindSplit expect Start and Finish
 * to be set.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Cydania.iLap
{
	/// <summary>
	/// Summary description for Lap.
	/// </summary>

    [XmlRoot("Lap")]
	public class Lap
    {
        #region Start
		
		protected Split start;
			
        [XmlElement]
		public Split Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}

        #endregion
		
        #region Finish
		
		protected Split finish;

        [XmlElement]
		public Split Finish
		{
			get
			{
				return finish;
			}
			set
			{
				finish = value;
			}
		}
		
		#endregion
		
		#region Splits
		
        [XmlElement("Split")]
		public SplitList Splits
		{
			get
			{
				return splits;
			}
			set
			{
				splits = value;
			}
		}
		
		
		protected SplitList splits = new SplitList();
		
		#endregion
		
		#region LapTime
		
		public TimeSpan LapTime
		{
			get
			{
                return finish.Passed - start.Passed;
			}
		}
		
		#endregion

        #region Number

        protected int number;

        [XmlIgnore]
        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        #endregion

        #region Constructors

        public Lap()
        {
        }

        public Lap(int number, Split start, Split finish)
        {
            this.number = number;
            this.start = start;
            this.finish = finish;
        }

        #endregion

        #region FindSplit

        /// <summary>
        /// Checks Start, then Finish, then the splits in order, and returns the first split whose
        /// name matches, or null.
        /// </summary>
        public Split FindSplit(string name)
        {
            if (name == Start.Name)
            {
                return Start;
            }
            if (name == Finish.Name)
            {
                return Finish;
            }
            foreach (Split split in splits)
            {
                if (split.Name == name)
                    return split;
            }
            return null;
        }

        #endregion




        /// <summary>
        /// Created on first use and then shared by all laps, because building an XmlSerializer for
        /// a type is costly.
        /// </summary>
        protected static XmlSerializer serializer;

        public static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(Lap));
                }

                return serializer;
            }
        }

        /// <summary>
        /// Expects the splits to be stored in passing order, since each section time is measured
        /// from the previous split. Example: start 10:00:00, splits at 10:00:30 and 10:01:10,
        /// finish at 10:01:40. The splits get elapsed times of 30 s and 70 s and section times of
        /// 30 s and 40 s. The finish gets an elapsed time of 100 s and a section time of 30 s.
        /// </summary>
        public static Lap Deserialize(StreamReader sr)
        {
            Lap lap = Serializer.Deserialize(sr) as Lap;
            DateTime last = lap.Start.Passed;
            foreach (Split split in lap.Splits)
            {
                split.ElapsedTime = split.Passed - lap.Start.Passed;
                split.SectionTime = split.Passed - last;
                last = split.Passed;
            }
            lap.Finish.ElapsedTime = lap.LapTime;
            lap.Finish.SectionTime = lap.Finish.Passed - last;
            return lap;
        }

        public static void Serialize(Lap lap, XmlWriter w)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding xsi
            // and xsd declarations to the root.
            ns.Add("", "");
            Serializer.Serialize(w, lap, ns);
        }
	}
}
