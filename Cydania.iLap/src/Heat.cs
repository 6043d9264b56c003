/*
 * Describes one heat of an event: its name, its start and end times, and the gate set it runs on.
 * Each setter raises its own change event only when the value differs. The gate set is stored in
 * XML only by name, in the Gates element. The GateSet object is ignored by serialization and is
 * filled in by the owning event's linking step. Gates and GateSetName are separate fields, so
 * setting one does not update the other.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using Cydania.LapTimer;
using System.Xml;

namespace Cydania.iLap
{
	/// <summary>
	/// Summary description for Heat.
	/// </summary>
	public class Heat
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
			if (StartChanged != null){
				StartChanged(this, EventArgs.Empty);
			}
		}

		#endregion

        #region End

        protected DateTime end;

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

		#region Gates
		
		protected GateSet gates;
		
        /// <summary>
        /// Not serialized. After loading it stays null until the event matches GateSetName against
        /// its track.
        /// </summary>
        [XmlIgnore]
		public GateSet Gates
		{
			get
			{
				
				return gates;
			}
			set
			{
				if (value == gates) return;
				gates = value;
				OnGatesChanged();
			}
			
		}
			
		public event EventHandler GatesChanged;
		
		protected virtual void OnGatesChanged()
		{
			if (GatesChanged != null){
				GatesChanged(this, EventArgs.Empty);
			}
		}
		#endregion
		
		#region GateSetName
		
		protected string gateSetName;

        /// <summary>
        /// Stored under the element name Gates, so that XML element holds this string and not the
        /// gate list.
        /// </summary>
        [XmlElement("Gates")]
		public string GateSetName
		{
			get
			{
				return gateSetName;
			}
			set
			{
				if (value == gateSetName) return;
				gateSetName = value;
				OnGateSetNameChanged();
			}
			
		}
		
		public event EventHandler GateSetNameChanged;
		
		protected virtual void OnGateSetNameChanged()
		{
			if (GateSetNameChanged != null)
			{
				GateSetNameChanged(this, EventArgs.Empty);
			}
		}

		#endregion






	}
}
