/*
 * Names a set of gates on a track and holds its gate list, raising NameChanged or GatesChanged
 * when a setter receives a different value. Heats find a gate set by Name, so renaming one affects
 * later linking.
 */
using System;

using Cydania.LapTimer;

using System.Xml.Serialization;

namespace Cydania.iLap
{
	/// <summary>
	/// Summary description for GateSet.
	/// </summary>
	public class GateSet
	{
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
		
		#region Gates

		/// <summary>
		/// Starts as an empty list, so Gates is null only if null is assigned.
		/// </summary>
		protected GateList gates = new GateList();

        [XmlElement("Gate")]
		public GateList Gates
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
	}
}
