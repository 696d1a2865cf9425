namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Orders points by the value that classA.b.c gives for the increment from classA.a to each
    /// point; equal values and the same instance compare as 0, so a sort gives no order among ties.
    /// </summary>
    public class ClassR : IComparer<PuntoDueD>
    {
        public ForseLineaClassA classA;

        public int Compare(PuntoDueD P1, PuntoDueD P2)
        {
            // Same instance short-circuits to 0 without building increments or evaluating
            // classA.b.c.
            if (P1 != P2)
            {
                ClassAtPuntoIncrementale incremental = new ClassAtPuntoIncrementale(this.classA.a, P1);
                ClassAtPuntoIncrementale incremental2 = new ClassAtPuntoIncrementale(this.classA.a, P2);
                double num = this.classA.b.c(incremental);
                double num2 = this.classA.b.c(incremental2);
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
