using System.Xml.Serialization;

namespace Cydania.iLap {
	/// <summary>
	/// Summary description for LapList.
	/// </summary>
	public class LapList : System.Collections.Generic.List<Lap>
    {

	}
}
