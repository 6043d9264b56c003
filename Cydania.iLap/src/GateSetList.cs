/*
 * List of gate sets, written as repeated GateSet elements by Track.
 */
using System.Xml.Serialization;

namespace Cydania.iLap
{
	public class GateSetList : System.Collections.Generic.List<GateSet>
    {

	}
}
