/*
 * Gives a list of SplitTime values its own type name; it adds no behaviour.
 */
using System.Collections.Generic;

namespace Cydania.LapTimer
{
    public class SplitTimeList:List<SplitTime>
    {

        public SplitTimeList()
            : base()
        {
        }
    }
}
