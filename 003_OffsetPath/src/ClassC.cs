using System.Collections.Generic;

namespace OffsetPath
{
    public class ClassC:PolygonalShape
    {
        #region Constructors
        public ClassC()
        {
            // A ClassC always starts with a ClassN outer outline, which a() depends on; a()
            // returns null otherwise.
            ExternProfile = new ClassN();
        }
        public ClassC(ClassC A_0)
        {
            ExternProfile = new ClassN(A_0.a());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassN(A_0.b(i)));
            }
        }
        public ClassC(PolygonalShape A_0)
        {
            ExternProfile = new ClassN(A_0.GetExternPolygon());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassN(A_0.GetHolesProfileAt(i)));
            }
        }
        public ClassC(ClassN A_0)
        {
            ExternProfile = new ClassN(A_0);
        }
        public ClassC(OffsetProfilo2D A_0)
        {
            ExternProfile = new ClassN(A_0);
        }
        #endregion
        public ClassN a()
        {
            return ExternProfile as ClassN;
        }
        /// <summary>
        /// Clears the holes before copying the outer outline and the holes of A_0, so nothing from
        /// the earlier state remains.
        /// </summary>
        public void a(PolygonalShape A_0)
        {
            PolygonHoles.Clear();
            ExternProfile = new ClassN(A_0.GetExternPolygon());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassN(A_0.GetHolesProfileAt(i)));
            }
        }
        public void a(ClassC A_0)
        {
            PolygonHoles.Clear();
            ExternProfile = new ClassN(A_0.a());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassN(A_0.b(i)));
            }
        }
        public void a(ClassN A_0)
        {
            ExternProfile = A_0;
        }
        /// <summary>
        /// Only ClassN holes are added; any other profile is dropped without notice.
        /// </summary>
        public void a(OffsetProfilo2D A_0)
        {
            if (A_0 is ClassN)
            {
                PolygonHoles.Add(A_0);
            }
        }
        /// <summary>
        /// Uses the point from c() as the reference for MethodA1.
        /// </summary>
        public void a(double A_0)
        {
            MethodA1(A_0, c());
        }
        public void a(int A_0)
        {
            PolygonHoles.RemoveAt(A_0);
        }
        public void a(int A_0, ClassN A_1)
        {
            PolygonHoles[A_0] = A_1;
        }
        public void a(int A_0, OffsetProfilo2D A_1)
        {
            if (A_1 is ClassN)
            {
                PolygonHoles[A_0] = A_1;
            }
        }
        public void a(ClassC A_0, List<ClassC> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            MethodA1(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassC(list[i]));
            }
        }
        /// <summary>
        /// Net area: outer n() minus each hole's n(); with no holes it is the outer area.
        /// </summary>
        public double b()
        {
            double num = 0.0;
            num += a().n();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                num -= b(i).n();
            }
            return num;
        }
        public void b(ClassN A_0)
        {
            PolygonHoles.Add(A_0);
        }
        /// <summary>
        /// Holes get the negated amount, so one call moves the outer outline and the holes in
        /// opposite directions.
        /// </summary>
        public void b(double A_0)
        {
            a().MethodB(A_0);
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                b(i).MethodB(-A_0);
            }
        }
        public ClassN b(int A_0)
        {
            return PolygonHoles[A_0] as ClassN;
        }
        public void b(ClassC A_0, List<ClassC> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            MethodB1(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassC(list[i]));
            }
        }
        /// <summary>
        /// Weighted centre: the average of the hole centres is taken first, then the outer centre
        /// is pushed away from it.
        /// </summary>
        public PuntoDueD c()
        {
            PuntoDueD pt = new PuntoDueD(0d, 0d, false);
            if (PolygonHoles.Count == 0)
                return a().q();
            PuntoDueD pt2 = a().q();
            double extArea = a().n();
            double totalHoleArea = 0;
            for (int i = 0; i < PolygonHoles.Count; i++)
                totalHoleArea += b(i).n();
            // With zero total hole area, or hole area equal to the outer area, this returns the
            // outer centre so that the division below cannot be by zero.
            if (totalHoleArea == 0 || totalHoleArea == extArea)
                return a().q();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                PuntoDueD pt3 = b(i).q();
                // Each hole centre is scaled by its share of the total hole area, so summing them
                // gives the area-weighted hole centre.
                pt3.MethodA(b(i).n() / totalHoleArea);
                pt = PuntoDueD.MethodB(pt, pt3);
            }
            ClassAtPuntoIncrementale at = new ClassAtPuntoIncrementale(pt, pt2);
            // Factor example: outer 100 and holes 20 give 20 / 80 = 0.25.
            at.d(totalHoleArea / (extArea - totalHoleArea));
            pt2.p(at);
            return pt2;
        }
        public void c(double A_0)
        {
            MethodB1(A_0, c());
        }
        public void c(ClassC A_0, List<ClassC> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            c((PolygonalShape)A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassC(list[i]));
            }
        }
        /// <summary>
        /// Returns true, keeping every hole, as soon as the outer outline meets d(A_0); otherwise
        /// removes the holes that meet it and returns false.
        /// </summary>
        public bool d(double A_0)
        {
            if (a() != null && a().d(A_0))
                return true;
            // i only advances when no item is removed, because RemoveAt moves the next hole into
            // slot i.
            for (int i = 0; i < PolygonHoles.Count;)
            {
                if (b(i).d(A_0))
                {
                    PolygonHoles.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            return false;
        }
        ~ClassC()
        {
        }
    }

}
