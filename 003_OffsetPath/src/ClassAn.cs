namespace OffsetPath
{
    /// <summary>
    /// Arc element held in field a. Almost every member forwards to it or to its chord from
    /// GetLinea().
    /// </summary>
    public class ClassAn : ClassAk
    {
        protected ForseArco2ClassQ a = new ForseArco2ClassQ();

        public ClassAn() : base()
        {
        }

        public ClassAn(ForseArco2ClassQ arc) : base()
        {
            j().MethodA(arc);
        }

        public ClassAn(ForseLineaClassA line, double radius, bool firstFlag, bool secondFlag) : base()
        {
            j().MethodA(line, radius, firstFlag, secondFlag);
        }

        public ClassAn(PuntoDueD start, ClassAtPuntoIncrementale vector, double radius, bool firstFlag, bool secondFlag) : base()
        {
            j().MethodA(start, vector, radius, firstFlag, secondFlag);
        }

        public ClassAn(PuntoDueD start, PuntoDueD end, double radius, bool firstFlag, bool secondFlag) : base()
        {
            j().MethodA(start, end, radius, firstFlag, secondFlag);
        }

        /// <summary>
        /// Sets other to the arc on the same chord with the same radius and c, but with b inverted.
        /// </summary>
        public void MethodA(ClassAn other)
        {
            other.MethodA(j().GetLinea(), j().d, j().c, !j().b);
        }

        /// <summary>
        /// A point is inside when it is no farther than radius d from the centre and the chord test
        /// on it equals flag b. A point exactly at distance d counts as inside.
        /// </summary>
        public bool MethodA(PuntoDueD point)
        {
            var center = new PuntoDueD(e());
            if (point.MethodC(center) > j().d)
            {
                return false;
            }
            return j().GetLinea().MethodB(point) == j().b;
        }

        public void MethodA(ForseLineaClassA line, double radius, bool firstFlag, bool secondFlag)
        {
            j().MethodA(line, radius, firstFlag, secondFlag);
        }

        public void MethodA(PuntoDueD start, ClassAtPuntoIncrementale vector, double radius, bool firstFlag, bool secondFlag)
        {
            j().MethodA(start, vector, radius, firstFlag, secondFlag);
        }

        public void MethodA(PuntoDueD start, PuntoDueD end, double radius, bool firstFlag, bool secondFlag)
        {
            j().MethodA(start, end, radius, firstFlag, secondFlag);
        }

        public bool b()
        {
            return j().MethodD();
        }

        public double c()
        {
            return j().GetLinea().b.c() + j().g();
        }

        /// <summary>
        /// Inside points are at distance zero. Otherwise the nearer of arc and chord wins.
        /// </summary>
        public override double MethodC(PuntoDueD point)
        {
            if (MethodA(point))
            {
                return 0.0;
            }
            var arcDistance = j().MethodC(point);
            var chordDistance = j().GetLinea().MethodC(point);
            return System.Math.Min(arcDistance, chordDistance);
        }

        public PuntoDueD d()
        {
            return j().GetLinea().h();
        }

        public PuntoDueD e()
        {
            return j().e();
        }

        /// <summary>
        /// r²(θ − sin θ)/2 is the segment cut off by the chord. When c and b agree, r²·ClassK.s
        /// minus that segment is returned instead. Example: r = 2 and θ = π/2 give 4(1.5708 − 1)/2
        /// ≈ 1.142.
        /// </summary>
        public double f()
        {
            var angle = j().MethodC();
            var radius = j().d;
            if (j().c ^ j().b)
            {
                return radius * radius * (angle - System.Math.Sin(angle)) / 2.0;
            }
            return radius * radius * (ClassK.s - (angle - System.Math.Sin(angle)) / 2.0);
        }

        public override void f(ClassAb box)
        {
            j().f(box);
        }

        ~ClassAn() { }

        public ForseArco2ClassQ j()
        {
            return a;
        }

        public PuntoDueD k()
        {
            return j().GetLinea().i();
        }

        /// <summary>
        /// The chord's range is combined into the arc's range through MethodB, so the result
        /// reflects the chord as well.
        /// </summary>
        public override void k(ForseLineaClassA line, ClassAj range)
        {
            j().k(line, range);
            var chordRange = new ClassAj();
            j().GetLinea().k(line, chordRange);
            range.MethodB(chordRange);
        }

        /// <summary>
        /// Centroid of the area that f() measures. The segment centroid lies on the axis from the
        /// chord middle toward the centre.
        /// </summary>
        public PuntoDueD l()
        {
            var angle = j().MethodC();
            var sameSide = j().b == j().c;
            var radius = j().d;
            var radiusSquared = radius * radius;
            var circleArea = radiusSquared * ClassK.s;
            var segmentArea = radiusSquared * ((angle - System.Math.Sin(angle)) / 2.0);
            var chordLength = j().GetLinea().g();
            // A zero-length chord divides by zero here and gives a non-finite offset.
            var offset = segmentArea / chordLength;
            var chordMiddle = new PuntoDueD(j().GetLinea().p());
            var center = new PuntoDueD(j().e());
            var axis = new ForseLineaClassA(chordMiddle, center);
            axis.b.d();
            axis.b.MethodA(offset / 2.0);
            // When b equals c the area is the circle minus the segment, matching the split in f().
            // Its centroid is then (centre·A − segment centroid·a)/(A − a).
            if (sameSide)
            {
                // The segment centroid is read off the axis before center is scaled in place
                // below.
                var segmentCentroid = new PuntoDueD(axis.i());
                center.MethodA(circleArea);
                segmentCentroid.MethodA(segmentArea);
                var result = PuntoDueD.MethodA(center, segmentCentroid);
                result.MethodA(1.0 / (circleArea - segmentArea));
                return result;
            }
            return axis.i();
        }

        public override void l(ClassAtPuntoIncrementale vector, ClassAj range)
        {
            j().l(vector, range);
            var chordRange = new ClassAj();
            j().GetLinea().l(vector, chordRange);
            range.MethodB(chordRange);
        }

        public double n()
        {
            return j().g();
        }

        public override void n(ClassAg grid)
        {
            j().n(grid);
        }

        /// <summary>
        /// Returns zero unless b() holds.
        /// </summary>
        public double o()
        {
            if (!b())
            {
                return 0.0;
            }
            return j().MethodC();
        }

        public override void o(double factor, PuntoDueD origin)
        {
            j().o(factor, origin);
        }

        public ForseLineaClassA p()
        {
            return new ForseLineaClassA(j().GetLinea());
        }

        public override void p(ClassAtPuntoIncrementale vector)
        {
            j().p(vector);
        }

        /// <summary>
        /// Signed area: positive when b is set, negative otherwise.
        /// </summary>
        public double q()
        {
            if (j().b)
            {
                return f();
            }
            return -f();
        }

        public override void q(ForseLineaClassA line)
        {
            j().q(line);
        }

        public override void r(PuntoDueD point)
        {
            j().r(point);
        }

        public override void GetStartPoint(double factor, PuntoDueD origin)
        {
            j().GetStartPoint(factor, origin);
        }
    }
}
