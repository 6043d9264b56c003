using System.Xml.Serialization;

namespace Cydania.iLap {
	/// <summary>
	/// Summary description for HeatList.
	/// </summary>
	public class HeatList : System.Collections.Generic.List<Heat>
    {

	}
}
