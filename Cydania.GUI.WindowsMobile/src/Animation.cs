using System;

namespace Cydania.GUI.WindowsMobile
{
    /// <summary>
    /// Moves a value from start to end in a fixed number of equal steps.
    /// </summary>
    public class Animation
    {
        private readonly float start;
        private readonly float end;
        private readonly int steps;
        private int step;

        public Animation(float start, float end, int steps)
        {
            this.start = start;
            this.end = end;
            this.steps = Math.Max(1, steps);
        }

        /// <summary>
        /// The value of the next step; the last step returns end.
        /// </summary>
        public float Next
        {
            get
            {
                if (step < steps)
                {
                    step++;
                }
                return (step == steps) ? end : start + (end - start) * step / steps;
            }
        }

        public bool IsFinished
        {
            get
            {
                return step >= steps;
            }
        }
    }
}
