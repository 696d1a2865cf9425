using System;
using System.Collections.Generic;

namespace OffsetPath
{
    public class ClassAl : OffsetProfilo2D
    {
        public ClassAl() { }
        public ClassAl(ClassAl A_0) : base(A_0) { }
        public ClassAl(OffsetProfilo2D A_0) : base(A_0) { }

        public void a(double A_0)
        {
            this.GetStartPoint(A_0, this.c());
        }

        /// <summary>
        /// Starts a new profile with a zero-length line whose start and end are the same object.
        /// The next b(PuntoDueD) or a(PuntoDueD,...) recognises it by that shared reference and
        /// replaces it instead of appending.
        /// </summary>
        public void a(PuntoDueD A_0)
        {
            this.e();
            ap.Add(new ForseLineaClassA(A_0, A_0));
        }

        public bool a(ClassAb A_0, int A_1, int A_2)
        {
            ClassN classN = new ClassN();
            // Returns false before the profile is touched if ClassN rejects the input.
            if (!classN.MathodA1(A_0, A_1, A_2))
            {
                return false;
            }
            ClassAm classAm = new ClassAm(0.0, 1.0);
            this.MethodA(classN);
            for (int i = 0; i < ap.Count; i++)
            {
                ClasseBaseLineaArcoClassAf segment = ap[i];
                bool positive = classAm.d() > 0;
                double length = segment.g();
                ClassAm range = new ClassAm(length, length * 3.0);
                ForseArco2ClassQ arco = new ForseArco2ClassQ(segment.h(), segment.i(), range.MethodA(), positive, !positive);
                if (!this.MethodB(arco))
                {
                    ap[i] = arco;
                    arco.f(w()[i]);
                    z().d(w()[i]);
                }
            }
            return true;
        }

        public void a(ClassAl A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list  = new List<PolygonalShape>();
            this.MethodA(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }

        /// <summary>
        /// Closes the profile with an arc from the last end back to the first start. Nothing
        /// happens on an empty profile.
        /// </summary>
        public void a(double A_0, bool A_1, bool A_2)
        {
            if (ap.Count != 0)
            {
                ap.Add(new ForseArco2ClassQ(ap[ap.Count - 1].i(), ap[0].h(), A_0, A_1, A_2));
                ab();
                y();
            }
        }

        public void a(PuntoDueD A_0, double A_1, bool A_2, bool A_3)
        {
            if (ap.Count != 0)
            {
                ForseArco2ClassQ arco = new ForseArco2ClassQ(ap[ap.Count - 1].i(), A_0, A_1, A_2, A_3);
                // Replaces the seed line from a(PuntoDueD) only when it is the only element and
                // its ends are the same instance. Equal coordinates in two distinct objects do not
                // count.
                if (ap.Count == 1 && ap[0] is ForseLineaClassA)
                {
                    ClasseBaseLineaArcoClassAf linea = ap[0];
                    if (object.ReferenceEquals(linea.i(), linea.h()))
                    {
                        ap[0] = arco;
                        return;
                    }
                }
                ap.Add(arco);
            }
        }

        /// <summary>
        /// Closes the profile with a straight line from the last end back to the first start.
        /// Nothing happens on an empty profile.
        /// </summary>
        public void b()
        {
            if (ap.Count != 0)
            {
                ap.Add(new ForseLineaClassA(ap[ap.Count - 1].i(), ap[0].h()));
                ab();
                y();
            }
        }

        /// <summary>
        /// Appends a line from the current end. Nothing happens until a(PuntoDueD) has seeded a
        /// start.
        /// </summary>
        public void b(PuntoDueD A_0)
        {
            if (ap.Count != 0)
            {
                ForseLineaClassA linea = new ForseLineaClassA(ap[ap.Count - 1].i(), A_0);
                if (ap.Count == 1 && ap[0] is ForseLineaClassA)
                {
                    if (object.ReferenceEquals(ap[0].i(), ap[0].h()))
                    {
                        ap[0] = linea;
                        return;
                    }
                }
                ap.Add(linea);
            }
        }

        public void b(ClassAl A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list  = new List<PolygonalShape>();
            this.MethodB(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }

        /// <summary>
        /// Area-weighted centroid. The first pass applies the shoelace formula to the chord polygon
        /// formed by segment endpoints. For the unit square (0,0)-(1,0)-(1,1)-(0,1) the cross terms
        /// sum to 2, so area is 1 and the centroid is (0.5,0.5). An empty or zero-area profile
        /// divides by zero here.
        /// </summary>
        public PuntoDueD c()
        {
            PuntoDueD centroid = new PuntoDueD(0.0, 0.0, false);
            double area = 0.0;
            for (int i = 0; i < ap.Count; i++)
            {
                PuntoDueD start = ap[i].h();
                PuntoDueD end = ap[i].i();
                centroid.X += (start.X + end.X) * (start.X * end.Y - end.X * start.Y);
                centroid.Y += (start.Y + end.Y) * (start.X * end.Y - end.X * start.Y);
                area += start.X * end.Y - end.X * start.Y;
            }
            // The area is still signed, so the sign follows the winding direction. The same sign
            // carries into the division by 6*area.
            area /= 2.0;
            centroid.X /= 6.0 * area;
            centroid.Y /= 6.0 * area;
            List<double> segmentAreas = new List<double>();
            double totalArea = area;
            List<PuntoDueD> segmentCentroids = new List<PuntoDueD>();
            // Each arc adds the area between its chord and the curve, as a separate part with its
            // own centroid. The parts are combined below, weighted by their areas.
            for (int j = 0; j < ap.Count; j++)
            {
                if (ap[j] is ForseArco2ClassQ)
                {
                    ClassAn classAn = new ClassAn(ap[j] as ForseArco2ClassQ);
                    double segmentArea = classAn.q();
                    totalArea += segmentArea;
                    segmentAreas.Add(segmentArea);
                    segmentCentroids.Add(classAn.l());
                }
            }
            centroid.MethodA(area);
            for (int k = 0; k < segmentAreas.Count; k++)
            {
                centroid.X += segmentCentroids[k].X * segmentAreas[k];
                centroid.Y += segmentCentroids[k].Y * segmentAreas[k];
            }
            // The arc parts are added to the signed chord area, so totalArea can reach zero and
            // make this factor infinite.
            centroid.MethodA(1.0 / totalArea);
            return centroid;
        }

        public void c(ClassAl A_0, List<ClassD> A_1, ClassAg A_2)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            this.MethodC(A_0, list, A_2);
            for (int i = 0; i < list.Count; i++)
            {
                A_1.Add(new ClassD(list[i]));
            }
        }

        /// <summary>
        /// Chord-polygon area plus each arc's segment area. The sum is signed until the final
        /// Math.Abs, so the segment areas must keep the sign convention of the shoelace term.
        /// </summary>
        public double d()
        {
            double area = 0.0;
            for (int i = 0; i < ap.Count; i++)
            {
                PuntoDueD start = ap[i].h();
                PuntoDueD end = ap[i].i();
                area += start.X * end.Y - end.X * start.Y;
            }
            area /= 2.0;
            for (int j = 0; j < ap.Count; j++)
            {
                if (ap[j] is ForseArco2ClassQ)
                {
                    ForseArco2ClassQ arco = ap[j] as ForseArco2ClassQ;
                    ClassAn classAn = new ClassAn(arco);
                    area += classAn.q();
                }
            }
            return Math.Abs(area);
        }

        ~ClassAl()
        {
        }
    }
}
