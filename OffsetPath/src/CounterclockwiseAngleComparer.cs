namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Same as ClockwiseAngleComparer but orders by referenceLine.direction.CounterClockwiseAngleTo instead of ClockwiseAngleTo; ties and the same instance compare as
    /// 0, so sorting leaves their order undefined.
    /// </summary>
    public class CounterclockwiseAngleComparer : IComparer<PuntoDueD>
    {
        public Line referenceLine;

        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // Same instance returns 0 at once, skipping both evaluations.
            if (first != second)
            {
                Vector toFirst = new Vector(this.referenceLine.startPoint, first);
                Vector toSecond = new Vector(this.referenceLine.startPoint, second);
                double firstAngle = this.referenceLine.direction.CounterClockwiseAngleTo(toFirst);
                double secondAngle = this.referenceLine.direction.CounterClockwiseAngleTo(toSecond);
                if (firstAngle > secondAngle)
                {
                    return 1;
                }
                if (firstAngle < secondAngle)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
