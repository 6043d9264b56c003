/*
 * A named dictionary type that maps unit ids to units and adds no behavior.
 */
using System;
using System.Collections.Generic;

namespace Cydania.UnitConverter
{
    public class MeasurementUnitDictionary : Dictionary<String, IMeasurementUnit>
    {
    }
}
