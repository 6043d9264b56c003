/*
 * List of a lap's intermediate splits, written as repeated Split elements.
 */
using System.Xml.Serialization;

namespace Cydania.iLap
{
	public class SplitList : System.Collections.Generic.List<Split>
    {

	}
}
