/*
 * Describes a track by name and position and holds its named gate sets, which events use to
 * resolve each heat's gate set. Name and GateSets raise change events only on a different value,
 * but Position raises PositionChanged on every assignment. The gate set list starts empty but can
 * be replaced with null, so both lookups check for that first.
 */
using System;

using Cydania.Geometry;
using Cydania.LapTimer;

using System.Xml.Serialization;

namespace Cydania.iLap
{
	/// <summary>
	/// Summary description for Track.
	/// </summary>
	[XmlRoot("Track")]
	public class Track
	{
		/// <summary>
		/// Scans in list order with an ordinal, case-sensitive name comparison. A null name matches
		/// nothing.
		/// </summary>
		public bool ContainsGateSet(string name)
		{
            if (gateSets == null)
            {
                return false;
            }

			foreach (GateSet g in gateSets)
			{
				if (g.Name.Equals(name))
                {
					return true;
                }
			}

			return false;
		}
		
		/// <summary>
		/// Uses the same matching as ContainsGateSet and returns the first set with that name, so a
		/// duplicate name hides any later set.
		/// </summary>
		public GateSet GetGateSet(string name)
		{
            if (gateSets == null)
            {
                return null;
            }

			foreach (GateSet g in gateSets)
			{
				if (g.Name.Equals(name))
                {
					return g;
                }
			}

			return null;
		}

		#region Name
			
		protected string name = "";
		
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (value == name) return;
				name = value;
				OnNameChanged();
			}
		}
			
		public event EventHandler NameChanged;
		
		protected virtual void OnNameChanged()
		{
			if (NameChanged != null){
				NameChanged(this, EventArgs.Empty);
			}
			
		}
	
		#endregion

        #region Position

        protected AngularCoordinateD position = new AngularCoordinateD();

        public AngularCoordinateD Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                OnPositionChanged();
            }
        }

        public event EventHandler PositionChanged;

        protected virtual void OnPositionChanged()
        {
            if (PositionChanged != null)
            {
                PositionChanged(this, EventArgs.Empty);
            }

        }

        #endregion
		
		#region GateSets

		protected GateSetList gateSets = new GateSetList();

        [XmlElement("GateSet")]
		public GateSetList GateSets
		{
			get
			{
				return gateSets;
			}

			set
			{
				if (value == gateSets) return;
				gateSets = value;
				OnGateSetsChanged();
			}
		}
			
		public event EventHandler GateSetsChanged;
		
		protected virtual void OnGateSetsChanged()
		{
			if (GateSetsChanged != null){
				GateSetsChanged(this, EventArgs.Empty);
			}
			
		}
		#endregion
	}
}
