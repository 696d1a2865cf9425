using System.Collections.Generic;

namespace OffsetPath
{
    public class ClassD : PolygonalShape
    {
        public ClassD()
        {
            ExternProfile = new ClassAl();
        }
        /// <summary>
        /// Deep-copies the outer outline and every hole into new ClassAl instances, so later edits
        /// do not reach A_0.
        /// </summary>
        public ClassD(PolygonalShape A_0)
        {
            ExternProfile = new ClassAl(A_0.GetExternPolygon());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassAl(A_0.GetHolesProfileAt(i)));
            }
        }
        public ClassD(ClassAl A_0)
        {
            ExternProfile = new ClassAl(A_0);
        }
        public ClassD(ClassD A_0)
        {
            ExternProfile = new ClassAl(A_0.MethodA());
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassAl(A_0.MethodB(i)));
            }
        }
        public ClassD(OffsetProfilo2D A_0)
        {
            ExternProfile = new ClassAl(A_0);
        }
        public ClassAl MethodA()
        {
            return ExternProfile as ClassAl;
        }
        /// <summary>
        /// Overwrites the outer outline in place, then replaces all holes with copies of those of
        /// A_0.
        /// </summary>
        public void MethodA(PolygonalShape A_0)
        {
            ExternProfile.MethodA(A_0.GetExternPolygon());
            PolygonHoles.Clear();
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassAl(A_0.GetHolesProfileAt(i)));
            }
        }
        /// <summary>
        /// Stores A_0 itself, not a copy, so changes made by the caller show up in this shape.
        /// </summary>
        public void MethodA(ClassAl A_0)
        {
            ExternProfile = A_0;
        }
        public void MethodA(ClassD A_0)
        {
            ExternProfile.MethodA(A_0.MethodA());
            PolygonHoles.Clear();
            for (int i = 0; i < A_0.holesCount(); i++)
            {
                PolygonHoles.Add(new ClassAl(A_0.MethodB(i)));
            }
        }
        /// <summary>
        /// A hole that is not a ClassAl is ignored without any error.
        /// </summary>
        public void MethodA(OffsetProfilo2D A_0)
        {
            if (A_0 is ClassAl)
            {
                PolygonHoles.Add(A_0);
            }
        }
        public void MethodA(int A_0)
        {
            PolygonHoles.RemoveAt(A_0);
        }
        public void MethodA(int A_0, ClassAl A_1)
        {
            PolygonHoles[A_0] = A_1;
        }
        public void MethodA(int A_0, OffsetProfilo2D A_1)
        {
            if (A_1 is ClassAl)
            {
                PolygonHoles[A_0] = A_1;
            }
        }
        /// <summary>
        /// Results arrive as PolygonalShape and are each copied into a new ClassD before being
        /// added to A_1.
        /// </summary>
        public void MethodA(ClassD A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            MethodA1(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }
        /// <summary>
        /// Takes each hole's area and centre away from the running area and point, so the centre
        /// moves away from the holes.
        /// </summary>
        private PuntoDueD MethodB()
        {
            PuntoDueD p = MethodA().c();
            double d = MethodA().d();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                ClassAtPuntoIncrementale at = new ClassAtPuntoIncrementale(p, MethodB(i).c());
                double num = MethodB(i).d();
                // Weight example: remaining 40 and hole 10 give -10 / 30, a step away from the hole.
                double tt = -num / (d - num);
                at.d(tt);
                p.X += at.a;
                p.Y += at.b;
                d -= num;
            }
            return p;
        }
        public void MethodB(ClassAl A_0)
        {
            PolygonHoles.Add(A_0);
        }
        public ClassAl MethodB(int A_0)
        {
            return PolygonHoles[A_0] as ClassAl;
        }
        public void MethodB(ClassD A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            MethodB1(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }
        /// <summary>
        /// Net value: the outer outline's d() minus the d() of every hole; with no holes it is just
        /// the outer value.
        /// </summary>
        public double c()
        {
            double num = 0.0;
            num += MethodA().d();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                num -= MethodB(i).d();
            }
            return num;
        }
        public void c(ClassD A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            c((PolygonalShape)A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }
    }
}
