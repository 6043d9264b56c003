/*
 * Wraps a measurement unit so that a combo box item can display it, and lets the unit be swapped
 * later.
 */
using Cydania.UnitConverter;

namespace Cydania.iLap.WindowsMobile.Controls
{
    public class MeasurementUnitComboBoxWrapper
    {
        protected IMeasurementUnit unit;

        public MeasurementUnitComboBoxWrapper( IMeasurementUnit unit )
        {
            this.unit = unit;
        }

        public IMeasurementUnit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// The display text is the abbreviation followed by the name in parentheses, so "m" and
        /// "metre" give "m (metre)".
        /// </summary>
        public override string ToString()
        {
            return unit.Abbreviation + " (" + unit.Name + ")";
        }
    }
}
