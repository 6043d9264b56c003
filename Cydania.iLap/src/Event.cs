/*
 * Describes a racing event with a name, a start and end time, a track and a list of heats. Each
 * setter raises its change event only when the new value differs. Each heat stores only the name
 * of its gate set. LinkHeatGates resolves that name against the track whenever Track or Heats is
 * replaced, and again through EndInit.
 */
using System;
using System.Xml.Serialization;

namespace Cydania.iLap {
	/// <summary>
	/// Summary description for Event.
	/// </summary>
	public class Event
	{
		#region Name
			
		protected string name;
		
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Equal values return early, so handlers fire only on real changes. Every setter
				// in this class uses the same guard.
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
		
		#region Start
			
		protected DateTime start;

        /// <summary>
        /// The time this event starts.
        /// </summary>
		
		public DateTime Start
		{
			
			get
			{
				return start;
			}
			
			set
			{
				if (value == start) return;
				start = value;
				OnStartChanged();
			}
			
		}
			
		public event EventHandler StartChanged;
		
		protected virtual void OnStartChanged()
		{
			if (StartChanged != null)
            {
				StartChanged(this, EventArgs.Empty);
			}
		}

		#endregion

        #region End

        protected DateTime end;

        /// <summary>
        /// The time this event ends.
        /// </summary>

        public DateTime End
        {

            get
            {
                return end;
            }

            set
            {
                if (value == end) return;
                end = value;
                OnEndChanged();
            }
        }

        public event EventHandler EndChanged;

        protected virtual void OnEndChanged()
        {
            if (EndChanged != null)
            {
                EndChanged(this, EventArgs.Empty);
            }
        }

        #endregion
		
		#region Track Control
			
		protected Track track;
        [XmlElement]
		public Track Track
		{
			get
			{
				return track;
			}
			set
			{
				if (value == track) return;
				track = value;
                // Relinking here lets a track that is assigned after the heats still resolve each
                // heat's gate set.
                LinkHeatGates();
				OnTrackChanged();
			}
			
		}
			
		public event EventHandler TrackChanged;
		
		protected virtual void OnTrackChanged()
		{
			if (TrackChanged != null){
				TrackChanged(this, EventArgs.Empty);
			}
		}

		#endregion
		

		
		#region Heats

		protected HeatList heats;

        [XmlElement("Heat")]
		public HeatList Heats
		{
			get
			{
				return heats;
			}

			set
			{
				if (value == heats) return;
				heats = value;
				LinkHeatGates();
				OnHeatsChanged();
			}
		}
			
		public event EventHandler HeatsChanged;
		
		protected virtual void OnHeatsChanged()
		{
			if (HeatsChanged != null){
				HeatsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Matches each heat's GateSetName to one of the track's gate sets. A heat whose name the
		/// track lacks has both its name and its gates cleared, so it keeps no gate set from an
		/// earlier track. Does nothing until both heats and track are set.
		/// </summary>
		private void LinkHeatGates()
		{
			if (heats != null && track != null)
			{
				foreach (Heat heat in heats)
				{
					if (track.ContainsGateSet(heat.GateSetName))
					{
						heat.Gates = track.GetGateSet(heat.GateSetName);
					}else{
						heat.GateSetName = null;
						heat.Gates = null;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Re-runs linking on demand. This is needed after heat names or the track's gate sets
		/// change in place, because those setters do not link by themselves.
		/// </summary>
		public void EndInit()
		{
			LinkHeatGates();
		}
	}
}
