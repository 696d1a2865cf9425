namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Orders points by the value that classA.b.c gives for the increment from classA.a to each
    /// point; equal values and the same instance compare as 0, so a sort gives no order among ties.
    /// </summary>
    public class ClockwiseAngleComparer : IComparer<PuntoDueD>
    {
        public Line referenceLine;

        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // Same instance short-circuits to 0 without building increments or evaluating
            // classA.b.c.
            if (first != second)
            {
                Vector incremental = new Vector(this.referenceLine.startPoint, first);
                Vector incremental2 = new Vector(this.referenceLine.startPoint, second);
                double num = this.referenceLine.direction.ClockwiseAngleTo(incremental);
                double num2 = this.referenceLine.direction.ClockwiseAngleTo(incremental2);
                if (num > num2)
                {
                    return 1;
                }
                if (num < num2)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
