using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace OffsetPath
{
    public class OffsetPathMainClass
    {
        public const double MathHalfPi = 1.5707963267948966;
        public const double HalfPiAsDegree = 0.0;

        public static void AggiustaAngolo(ref double angle)
        {
            // The chamfer angle must lie in [0, pi/2] radians; very small values are raised to the
            // minimum from ClassAtAs so later comparisons do not act on a near-zero angle.
            if (angle > 1.5707963267948966 || angle < 0)
            {
                throw new ArgumentException("acute angle should be in [" + 0.0.ToString() + "," + 1.5707963267948966.ToString() + "] radian.");
            }
            if (Math.Abs(angle) < ClassAtAs.MethodA())
            {
                angle = ClassAtAs.MethodA();
            }
        }

        private static PolygonalShape MethodA(ClassZ group)
        {
            if (group.MethodC() == null)
            {
                throw new CustomException("Bad border polygon group rim (null).");
            }
            PolygonalShape poligonoGroupRim = new PolygonalShape((OffsetProfilo2D)group.MethodC());
            foreach (ClassN hole in group.MethodB())
            {
                poligonoGroupRim.MethodA1((OffsetProfilo2D)new ClassN(hole));
            }
            return poligonoGroupRim;
        }

        private static void MethodA(ClassAa_OssaSkeletro node, Dictionary<ClassF, bool> profiles)
        {
            if (node.MethodM() == 0)
            {
                profiles[node.MethodW().MethodC()] = true;
                profiles[node.MethodC().MethodC()] = true;
            }
            for (int i = 0; i < node.MethodM(); i++)
            {
                ClassAa_OssaSkeletro child = node.MethodA(i);
                profiles[child.MethodW().MethodC()] = true;
                profiles[child.MethodC().MethodC()] = true;
                MethodA(child, profiles);
            }
        }

        private static bool MethodA(ClassAa_OssaSkeletro node, SkeletroBaseLineaClasseI edge)
        {
            if (node.MethodM() != 2)
            {
                return false;
            }
            ClassAa_OssaSkeletro first = node.MethodA(0);
            ClassAa_OssaSkeletro second = node.MethodA(1);
            return (first.MethodW() == edge && second.MethodC() == edge) || (first.MethodC() == edge && second.MethodW() == edge);
        }

        private static PuntoDueD CalcoloAngoloOffset(ClassAa_OssaSkeletro node, double offset)
        {
            // Nodes whose height lies above the requested offset (beyond tolerance) have no point
            // on that offset level, so callers skip them.
            if (node.MethodH() > offset + ClassAtAs.MethodB())
            {
                return null;
            }

            _ = node.MethodJ().AngleStart;
            var baseLine = node.GetLineaImp();
            var pointOftriangle = node.MethodW().b;
            var angle2 = baseLine.b.e(pointOftriangle);
            // Remaining distance to travel from the node's own height up to the requested offset;
            // never negative here because nodes higher than offset plus tolerance were already
            // rejected.
            var angle1 = offset - node.MethodH();
            ClassAtPuntoIncrementale puntoIncrementale = new ClassAtPuntoIncrementale(node.GetLineaImp().b);
            // Moving along the bisector by the remaining height divided by the sine of the angle
            // to the triangle point converts a perpendicular offset into a distance along the
            // bisector; with a remaining height of 1 and an angle of pi/6 the step is 2.
            puntoIncrementale.MethodA(angle1 / Math.Sin(angle2));
            PuntoDueD puntoDueD = new PuntoDueD(node.MethodJ());
            puntoDueD.p(puntoIncrementale);
            AuxArc arc;
            // When the base line starts an arc, the offset point is moved onto the circle around
            // the arc end point at radius equal to the remaining offset, picking whichever of the
            // two opposite candidates lies nearer the straight-line point.
            if (ArcPatch.IsArcStart(node.GetLineaImp().a, out arc))
            {
                var ang = arc.CurrentAngle;
                var nearPoint = ds(puntoDueD, ang, angle1, arc.EndPoint);
                var jsjj = Math.Atan2(nearPoint.Y - arc.EndPoint.Y, nearPoint.X - arc.EndPoint.X);
                var zzz = Math.Atan2(puntoDueD.Y - baseLine.a.Y, puntoDueD.X - baseLine.a.X);
                var deltaAngle = GetDeltaAngle(jsjj, zzz);
                // An arc-following point replaces the straight offset point only when the two
                // directions, measured from the arc end and from the base line start, agree within
                // about two degrees (0.0349 rad) after folding.
                if (deltaAngle < 0.034904013961605584)
                {
                    return nearPoint;
                }
            }
            if (ArcPatch.IsArcEnd(baseLine, pointOftriangle, out arc))
            {
                var pppp = arc.CurrentAngle;
                var nearPoint = ds(puntoDueD, pppp, angle1, arc.EndPoint);
                var jsjj = Math.Atan2(nearPoint.Y - arc.EndPoint.Y, nearPoint.X - arc.EndPoint.X);
                var zzz = Math.Atan2(puntoDueD.Y - baseLine.a.Y, puntoDueD.X - baseLine.a.X);
                var deltaAngle = GetDeltaAngle(jsjj, zzz);
                if (deltaAngle < 0.034904013961605584)
                {
                    return nearPoint;
                }
            }
            return puntoDueD;
        }

        private static double GetDeltaAngle(double startAngle, double endAngle)
        {
            // Folds each angle into a non-negative value by adding pi until it is no longer below
            // zero, so directions that differ by pi compare as the same line; -pi/2 becomes pi/2.
            for (; startAngle < 0; startAngle += Math.PI) ;
            for (; endAngle < 0; endAngle += Math.PI) ;
            // The modulo binds before the doubling, so the remainder below pi is doubled; a raw
            // gap of pi/4 gives pi/2, and a gap of 3pi/4 gives 3pi/2, which the next step folds
            // back to pi/2.
            var deltaAngle = Math.Abs(startAngle - endAngle) % Math.PI * 2;
            if (deltaAngle > Math.PI)
            {
                deltaAngle = Math.PI * 2 - deltaAngle;
            }

            return deltaAngle;
        }

        /// <summary>
        /// Returns whichever of the two points at the given distance from p1, along the angle or
        /// the opposite direction, lies closer to nearPoint.
        /// </summary>
        private static PuntoDueD ds(PuntoDueD nearPoint, double angle, double distance, PuntoDueD p1)
        {
            var p11 = GetCoordinate(angle, distance, p1);
            angle += Math.PI;
            var p12 = GetCoordinate(angle, distance, p1);
            var dis1 = Distance(nearPoint, p11);
            var dis2 = Distance(nearPoint, p12);
            return dis1 < dis2 ? p11 : p12;
        }

        private static double Distance(PuntoDueD p1, PuntoDueD p2)
        {
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
        }

        public static PuntoDueD GetCoordinate(double angle, double distance, PuntoDueD startPnt = null)
        {
            double x = Math.Cos(angle) * distance;
            double y = Math.Sin(angle) * distance;
            if (startPnt != null)
            {
                x += startPnt.X;
                y += startPnt.Y;
            }
            return new PuntoDueD(x, y, false);
        }

        /// <summary>
        /// Processes skeleton events in priority order until the queue is empty; with singleStep it
        /// returns after one handled event so callers can stop when the next event height exceeds
        /// their offset.
        /// </summary>
        public static void MethodA(PresuntoSkeletroClassAe skeleton, bool singleStep)
        {
            while (true)
            {
                ClassAa_OssaSkeletro priorityPoint = skeleton.MethodH();
                if (priorityPoint == null)
                {
                    return;
                }
                ClassAa_OssaSkeletro ch1 = (priorityPoint.MethodM() > 0) ? priorityPoint.MethodA(0) : null;
                ClassAa_OssaSkeletro ch2 = (!priorityPoint.MethodD() && priorityPoint.MethodM() > 1) ? priorityPoint.MethodA(1) : null;
                double h = priorityPoint.MethodH();
                // Events with a NaN or infinite height are dropped without changes to their
                // children, and the loop moves on to the next one.
                if (!double.IsNaN(h))
                {
                    if (!double.IsInfinity(h))
                    {
                        // Events not marked valid only attach their children to this point and end
                        // the step.
                        if (!priorityPoint.MethodI())
                        {
                            if (ch1 != null)
                            {
                                ch1.MethodD(priorityPoint);
                            }
                            if (ch2 != null)
                            {
                                ch2.MethodD(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        // When neither child is still active, or only one of them is, the event
                        // just links the children and nothing in the wavefront is split or merged.
                        if (!ch1.MethodAa() && !(ch2 != null && ch2.MethodAa()))
                        {
                            ch1.MethodD(priorityPoint);
                            if (ch2 != null)
                            {
                                ch2.MethodD(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        if (!ch1.MethodAa() || (ch2 != null && !ch2.MethodAa()))
                        {
                            ch1.MethodD(priorityPoint);
                            if (ch2 != null)
                            {
                                ch2.MethodD(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        // Before a normal merge, rings small enough to collapse (two or three
                        // nodes) are closed at this point; if that happens the event is finished
                        // and the queue is refreshed at height h.
                        if (!priorityPoint.MethodD())
                        {
                            OffsetPathMainClass.MethodA(ch1, ch2, priorityPoint, out var ch1Overcame, out var ch2Overcame);
                            if (ch1Overcame || ch2Overcame)
                            {
                                skeleton.MethodA(priorityPoint, h);
                                skeleton.MethodA(h);
                                if (!singleStep)
                                {
                                    continue;
                                }
                                return;
                            }
                        }
                        ClassAa_OssaSkeletro newCh1 = null;
                        ClassAa_OssaSkeletro newCh2 = null;
                        if (!priorityPoint.MethodD())
                        {
                            newCh1 = priorityPoint;
                            // The two children must be neighbours in one order or the other; any
                            // other arrangement means the queue is inconsistent and an exception
                            // is raised.
                            if (ch1.Method() == ch2)
                            {
                                ch1.MethodF(priorityPoint);
                                ch1.MethodC().MethodD(priorityPoint);
                                ch1.MethodW().MethodD(priorityPoint);
                                ch2.MethodW().MethodD(priorityPoint);
                            }
                            else
                            {
                                if (ch2.Method() != ch1)
                                {
                                    throw new CustomException("Invalid Priority point.");
                                }
                                ch2.MethodF(priorityPoint);
                                ch2.MethodC().MethodD(priorityPoint);
                                ch2.MethodW().MethodD(priorityPoint);
                                ch1.MethodW().MethodD(priorityPoint);
                            }
                            ch1.MethodO();
                            ch2.MethodO();
                            skeleton.MethodB(priorityPoint, ch1, ch2, h);
                        }
                        else
                        {
                            // A split event on the same ring as ch1 divides that ring into two
                            // child rings; on a different ring the two rings are joined instead.
                            // If the split or join fails, ch1 is retired at height h and the loop
                            // continues.
                            if (priorityPoint.MethodP().MethodS() == ch1.MethodS())
                            {
                                ClassAr childProfile;
                                ClassAr childProfile2;
                                if (!ch1.MethodS().MethodA(priorityPoint, priorityPoint.MethodP(), out newCh1, out newCh2, out childProfile, out childProfile2))
                                {
                                    ch1.MethodD(priorityPoint);
                                    skeleton.MethodB(ch1, h);
                                    ch1.MethodO();
                                    skeleton.MethodA(h);
                                    if (!singleStep)
                                    {
                                        continue;
                                    }
                                    return;
                                }
                                skeleton.MethodB(ch1, h);
                                skeleton.MethodA(priorityPoint.MethodP(), newCh1, newCh2, childProfile, childProfile2, h);
                            }
                            else
                            {
                                ch1.MethodS();
                                if (!ch1.MethodS().MethodA(priorityPoint, priorityPoint.MethodP(), out newCh1, out newCh2))
                                {
                                    ch1.MethodD(priorityPoint);
                                    skeleton.MethodB(ch1, h);
                                    ch1.MethodO();
                                    skeleton.MethodA(h);
                                    if (!singleStep)
                                    {
                                        continue;
                                    }
                                    return;
                                }
                                skeleton.MethodB(ch1, h);
                                skeleton.MethodA(priorityPoint.MethodP(), newCh1, newCh2, h);
                            }
                            newCh1.MethodC().MethodD(newCh1);
                            newCh2.MethodW().MethodD(newCh2);
                            priorityPoint.MethodP().MethodW().MethodD(newCh1);
                            priorityPoint.MethodP().MethodW().MethodD(newCh2);
                            ch1.MethodD(priorityPoint);
                            ch1.MethodC(newCh1);
                            ch1.MethodC(newCh2);
                        }
                        // New nodes whose check succeeds queue a further event produced from them,
                        // so the wavefront keeps advancing from the points just created.
                        if (newCh1.MethodF())
                        {
                            ClassAa_OssaSkeletro pthis = newCh1.MethodK();
                            if (pthis != null)
                            {
                                skeleton.MethodB(pthis);
                            }
                        }
                        if (newCh2 != null && newCh2.MethodF())
                        {
                            ClassAa_OssaSkeletro pthis = newCh2.MethodK();
                            if (pthis != null)
                            {
                                skeleton.MethodB(pthis);
                            }
                        }
                        skeleton.MethodA(h);
                        if (singleStep)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges every group already owning one of the profiles into a single group, creates a
        /// fresh group (added to groups) when none exists, then assigns unowned profiles and
        /// registers each profile's data with that group.
        /// </summary>
        public static ClassZ MethodA(Dictionary<ClassF, bool> profiles, List<ClassZ> groups)
        {
            ClassZ result = null;
            foreach (KeyValuePair<ClassF, bool> current in profiles)
            {
                ClassZ group = current.Key.MethodB();
                if (group != null)
                {
                    if (result == null)
                    {
                        result = group;
                    }
                    else
                    {
                        if (result != group)
                        {
                            result.MethodA(group);
                        }
                    }
                }
            }
            if (result == null)
            {
                result = new ClassZ();
                groups.Add(result);
            }
            foreach (ClassF current2 in profiles.Keys)
            {
                if (current2.MethodB() == null)
                {
                    current2.MethodA(result);
                    result.MethodA(current2);
                }
                if (current2.MethodA())
                {
                    result.MethodA(current2.MethodD());
                }
                else
                {
                    result.MethodA(current2.MethodD(), true);
                }
            }
            return result;
        }

        public static bool MethodA(ClassC shape, PresuntoSkeletroClassAe skeleton)
        {
            return CreaSkeleton(shape, 0, skeleton);
        }

        /// <summary>
        /// Builds the strip swept by one original edge: the skeleton nodes on the edge plus their
        /// offset points, sorted along the edge, then the end nodes. Fewer than three points gives
        /// null.
        /// </summary>
        private static ClassN MethodA(SkeletroBaseLineaClasseI edge, double offset)
        {
            List<PuntoDueD> list = new List<PuntoDueD>();
            for (int i = 0; i < edge.MethodJ(); i++)
            {
                ClassAa_OssaSkeletro node = edge.MethodA(i);
                list.Add(new PuntoDueD(node.MethodJ()));
                if (node.MethodAa() && !MethodA(node, edge))
                {
                    PuntoDueD pointByOffset = CalcoloAngoloOffset(node, offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
            }
            MethodA(list, edge);
            if (edge.MethodB() != null)
            {
                if (edge.MethodB().MethodAa())
                {
                    PuntoDueD pointByOffset = CalcoloAngoloOffset(edge.MethodB(), offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
                list.Add(new PuntoDueD(edge.MethodB().MethodJ()));
            }
            if (edge.MethodE() != null)
            {
                list.Add(new PuntoDueD(edge.MethodE().MethodJ()));
                if (edge.MethodE().MethodAa())
                {
                    PuntoDueD pointByOffset = CalcoloAngoloOffset(edge.MethodE(), offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
            }
            if (list.Count < 3)
            {
                return null;
            }
            return new ClassN(list, false);
        }

        /// <summary>
        /// Sorts points by their projection onto the edge direction, larger projections first; ties
        /// within tolerance fall back to the signed distance from the edge, negated for points
        /// nearer the edge start than its end.
        /// </summary>
        private static void MethodA(List<PuntoDueD> points, SkeletroBaseLineaClasseI edge)
        {
            List<SubClassA> list = new List<SubClassA>();
            PuntoDueD puntoDueD = edge.i();
            PuntoDueD puntoDueD2 = new PuntoDueD();
            for (int i = 0; i < points.Count; i++)
            {
                SubClassA subClassA = new SubClassA();
                PuntoDueD puntoDueD3 = points[i];
                subClassA.a = puntoDueD3;
                subClassA.b = (puntoDueD3.X - edge.a.X) * edge.b.a + (puntoDueD3.Y - edge.a.Y) * edge.b.b;
                subClassA.c = edge.MethodB(puntoDueD3, puntoDueD2);
                if (puntoDueD2.MethodC(edge.a) < puntoDueD2.MethodC(puntoDueD))
                {
                    subClassA.c = -subClassA.c;
                }
                list.Add(subClassA);
            }
            list.Sort(new Comparison<SubClassA>(MethodA));
            for (int i = 0; i < list.Count; i++)
            {
                points[i] = list[i].a;
            }
        }

        public static bool MethodA(ClassN profile, PresuntoSkeletroClassAe skeleton)
        {
            return MethodA(profile, 0, skeleton);
        }

        /// <summary>
        /// Points with a NaN or infinite projection sort before valid ones; equal projections are
        /// ordered by the signed distance c, smaller first.
        /// </summary>
        private static int MethodA(SubClassA subClassA0, SubClassA subClassA1)
        {
            if (subClassA0 != subClassA1)
            {
                bool firstInvalid = double.IsNaN(subClassA0.b) || double.IsInfinity(subClassA0.b);
                bool secondInvalid = double.IsNaN(subClassA1.b) || double.IsInfinity(subClassA1.b);
                if (firstInvalid && !secondInvalid)
                {
                    return -1;
                }
                if (!firstInvalid && secondInvalid)
                {
                    return 1;
                }
                if ((firstInvalid && secondInvalid) || Math.Abs(subClassA0.b - subClassA1.b) <= ClassAtAs.MethodB())
                {
                    if (subClassA0.c > subClassA1.c)
                    {
                        return 1;
                    }
                    if (subClassA0.c < subClassA1.c)
                    {
                        return -1;
                    }
                }
                else
                {
                    if (subClassA0.b > subClassA1.b)
                    {
                        return -1;
                    }
                    if (subClassA0.b < subClassA1.b)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Advances the skeleton up to offset, then builds one level. Outer rings become shapes;
        /// hole rings are attached to every shape that contains their first point. If offset is at
        /// or beyond the skeleton's limit, nothing is added.
        /// </summary>
        private static void MethodA(PresuntoSkeletroClassAe skeleton, double offset, ContenitoreLivello level)
        {
            while (skeleton.MethodB() > 0 && skeleton.MethodB(skeleton.MethodB() - 1).MethodH() <= offset)
            {
                MethodA(skeleton, true);
            }
            if (skeleton.MethodA() > 0 && offset >= skeleton.MethodA())
            {
                return;
            }
            ClassV mInnerBorderPresunto = new ClassV();
            MethodA(skeleton, offset, mInnerBorderPresunto);
            List<ClassN> list = new List<ClassN>();
            foreach (ClassO_List_LineArco ring in mInnerBorderPresunto)
            {
                // Rings with fewer than three segments cannot enclose an area and are dropped.
                if (ring.Count >= 3)
                {
                    if (ClassAtAs.MethodA(ring))
                    {
                        ClassN classN = new ClassN();
                        classN.MethodB(ring);
                        level.Add(new ClassC(classN));
                    }
                    else
                    {
                        ClassN classN = new ClassN();
                        classN.MethodB(ring);
                        list.Add(classN);
                    }
                }
            }
            foreach (ClassN current in list)
            {
                PuntoDueD point = current.GetListaLineaArco()[0].h();
                foreach (ClassC current2 in level)
                {
                    if (current2.MethodA1(point))
                    {
                        current2.b(current);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the offset points of each wavefront ring into a loop of segments; rings of size 1
        /// and rings yielding fewer than three points are skipped. The rings collection is cleared
        /// first.
        /// </summary>
        public static void MethodA(PresuntoSkeletroClassAe skeleton, double offset, ClassV rings)
        {
            if (offset < 0)
            {
                throw new ArgumentException();
            }
            rings.Clear();
            foreach (ClassAr current in skeleton.MethodF())
            {
                if (current.MethodD() != 1)
                {
                    ClassAq classAq = new ClassAq();
                    foreach (ClassAa_OssaSkeletro current2 in current.MethodC())
                    {
                        PuntoDueD pointByOffset = CalcoloAngoloOffset(current2, offset);
                        if (pointByOffset != null)
                        {
                            classAq.Add(pointByOffset);
                        }
                    }
                    if (classAq.Count >= 3)
                    {
                        ClassO_List_LineArco classO_List_LineArco = new ClassO_List_LineArco();
                        for (int i = 0; i < classAq.Count; i++)
                        {
                            ForseLineaClassA segment = new ForseLineaClassA(classAq[i], classAq[(i + 1) % classAq.Count]);
                            classO_List_LineArco.Add(segment);
                        }
                        rings.Add(classO_List_LineArco);
                    }
                }
            }
        }

        /// <summary>
        /// The outer border is required: if it has fewer than three segments the call fails, while
        /// degenerate holes are ignored. Events are initialised only after every border has been
        /// loaded.
        /// </summary>
        public static bool CreaSkeleton(ClassC shape, double angle, PresuntoSkeletroClassAe skeleton)
        {
            AggiustaAngolo(ref angle);
            skeleton.MethodI();
            if (!Smussa(shape.a(), false, angle, skeleton))
            {
                return false;
            }
            for (int i = 0; i < shape.holesCount(); i++)
            {
                Smussa(shape.b(i), true, angle, skeleton);
            }
            skeleton.MethodC();
            skeleton.MethodA(shape.a().z());
            skeleton.MethodE().h(ClassAtAs.MethodC());
            skeleton.MethodG();
            return true;
        }

        public static bool MethodA(ClassC shape, double offset, Dictionary<ForseLineaClassA, IList<ClassN>> result)
        {
            return ElaborateBrokenBorder(shape, offset, 0, false, result);
        }

        public static bool MethodA(ClassC shape, double offset, ContenitoreLivello result)
        {
            return MethodA(shape, offset, 0, false, result);
        }

        /// <summary>
        /// Creates the corner node between two edges. When their endpoints do not meet within
        /// tolerance, the intersection of the edges is used, or their midpoint when the edges have
        /// no intersection.
        /// </summary>
        private static void MethodA(SkeletroBaseLineaClasseI previous, SkeletroBaseLineaClasseI current, List<ClassAa_OssaSkeletro> nodes)
        {
            var mAngleStart = current.a.AngleStart;
            PuntoDueD puntoDueD = previous.i();
            if (Math.Abs(puntoDueD.X - current.a.X) > ClassAtAs.MethodB() || Math.Abs(puntoDueD.Y - current.a.Y) > ClassAtAs.MethodB())
            {
                PuntoDueD puntoDueD2 = ClassAtAs.MethodB(previous, current);
                if (puntoDueD2 == null)
                {
                    puntoDueD = new PuntoDueD((puntoDueD.X + current.a.X) / 2, (puntoDueD.Y + current.a.Y) / 2, mAngleStart);
                }
                else
                {
                    puntoDueD = puntoDueD2;
                }
            }
            ClassAa_OssaSkeletro classAa_OssaSkeletro = new ClassAa_OssaSkeletro(puntoDueD, previous, current);
            nodes.Add(classAa_OssaSkeletro);
        }

        private static void MethodA(SkeletroBaseLineaClasseI edge, double offset, Dictionary<ForseLineaClassA, IList<ClassN>> result)
        {
            if (edge.n() != null)
            {
                ClassN classN = MethodA(edge, offset);
                if (classN != null)
                {
                    IList<ClassN> list = null;
                    result.TryGetValue(edge.n(), out list);
                    if (list == null)
                    {
                        list = new List<ClassN>();
                        result[edge.n()] = list;
                    }
                    list.Add(classN);
                }
            }
        }

        public static bool MethodA(ClassN profile, double angle, PresuntoSkeletroClassAe skeleton)
        {
            AggiustaAngolo(ref angle);
            skeleton.MethodI();
            if (!Smussa(profile, false, angle, skeleton))
            {
                return false;
            }
            skeleton.MethodC();
            skeleton.MethodA(profile.z());
            skeleton.MethodE().h(ClassAtAs.MethodC());
            skeleton.MethodG();
            return true;
        }

        public static bool MethodA(ClassN profile, double offset, Dictionary<ForseLineaClassA, IList<ClassN>> result)
        {
            return MethodA(profile, offset, 0, result);
        }

        public static bool MethodA(ClassN profile, double offset, ContenitoreLivello result)
        {
            return MethodA(profile, offset, 0, result);
        }

        private static void CalcoloBrokenBorder(PresuntoSkeletroClassAe skeleton, double offset, Dictionary<ForseLineaClassA, IList<ClassN>> result, bool applyFilter)
        {
            while (skeleton.MethodB() > 0 && skeleton.MethodB(skeleton.MethodB() - 1).MethodH() <= offset)
            {
                MethodA(skeleton, true);
            }
            for (int num = 0; num < skeleton.MethodD(); num++)
            {
                ClassF profile = skeleton.MethodA(num);
                if (profile.MethodA() || !applyFilter)
                {
                    foreach (SkeletroBaseLineaClasseI current in profile.MethodC())
                    {
                        MethodA(current, offset, result);
                    }
                }
            }
        }

        private static void CalcoloInnerBorder(PresuntoSkeletroClassAe skeleton, double offset, ContenitoreLivello result, bool applyFilter)
        {
            while (skeleton.MethodB() > 0 && skeleton.MethodB(skeleton.MethodB() - 1).MethodH() <= offset)
            {
                MethodA(skeleton, true);
            }
            // Clears each profile's group before regrouping, so groups from an earlier call are
            // not merged into this result.
            for (int num = 0; num < skeleton.MethodD(); num++)
            {
                skeleton.MethodA(num).MethodA(null);
            }
            List<ClassZ> list = new List<ClassZ>();
            foreach (ClassAr current in skeleton.MethodF())
            {
                ClassAq classAq = new ClassAq();
                Dictionary<ClassF, bool> dictionary = new Dictionary<ClassF, bool>();
                foreach (ClassAa_OssaSkeletro current2 in current.MethodC())
                {
                    MethodA(current2, dictionary);
                    PuntoDueD pointByOffset = CalcoloAngoloOffset(current2, offset);
                    if (pointByOffset != null)
                    {
                        classAq.Add(pointByOffset);
                    }
                }
                ClassZ classZ = MethodA(dictionary, list);
                if (classAq.Count >= 3)
                {
                    ClassO_List_LineArco classO_List_LineArco = new ClassO_List_LineArco();
                    for (int i = 0; i < classAq.Count; i++)
                    {
                        ForseLineaClassA segment = new ForseLineaClassA(classAq[i], classAq[(i + 1) % classAq.Count]);
                        classO_List_LineArco.Add(segment);
                    }
                    // Hole rings become holes of their group and outer rings become its rim; each
                    // group is then turned into one shape with its holes.
                    bool isHoleRing = ClassAtAs.MethodA(classO_List_LineArco);
                    ClassN classN = new ClassN();
                    classN.MethodA(classO_List_LineArco);
                    if (isHoleRing)
                    {
                        classZ.MethodA(classN);
                    }
                    else
                    {
                        classZ.MethodA(classN, false);
                    }
                }
            }
            for (int j = 0; j < list.Count; j++)
            {
                ClassZ classZ = list[j];
                if (!classZ.MethodD())
                {
                    // Groups failing the first check are skipped, and with applyFilter groups
                    // passing the second check are also dropped.
                    if (classZ.Method() && applyFilter)
                    {
                        continue;
                    }
                    PolygonalShape polygonalShape = MethodA(classZ);
                    if (polygonalShape != null)
                    {
                        result.Add(polygonalShape);
                    }
                }
            }
        }

        /// <summary>
        /// Level i sits at (i+1)*offset, so with offset 2 the levels are at 2, 4, 6 and so on. A
        /// levelCount of 0 means no limit; generation stops at the first empty level.
        /// </summary>
        private static void CalcoloOffset(PresuntoSkeletroClassAe skeleton, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            int i = 0;
            while (i < levelCount || levelCount == 0)
            {
                ContenitoreLivello classZE = new ContenitoreLivello();
                MethodA(skeleton, (double)((i + 1) * offset), classZE);
                if (classZE.Count == 0)
                {
                    break;
                }
                levels.Add(classZE);
                i++;
            }
        }

        public static bool MethodA(ClassC shape, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            return MethodA(shape, offset, levelCount, 0, levels);
        }

        /// <summary>
        /// The outer border and the holes are walked in opposite directions, chosen by comparing
        /// the profile's orientation with isHole. Segments whose direction is near zero length are
        /// skipped.
        /// </summary>
        private static bool Smussa(ClassN profile, bool isHole, double angolo, PresuntoSkeletroClassAe skeleton)
        {
            if (profile.GetListaLineaArco().Count < 3)
            {
                return false;
            }
            LinkedList<SkeletroBaseLineaClasseI> linkedList = new LinkedList<SkeletroBaseLineaClasseI>();
            bool isLast = profile.j() == isHole;
            int startSegment = isLast ? profile.GetListaLineaArco().Count - 1 : 0;
            int endSegment = isLast ? 0 : profile.GetListaLineaArco().Count - 1;
            int controller = isLast ? -1 : 1;
            for (int i = startSegment; (isLast) ? i >= endSegment : i <= endSegment; i += controller)
            {
                ForseLineaClassA forseLineaClassA = profile.GetListaLineaArco()[i] as ForseLineaClassA;
                if (Math.Abs(forseLineaClassA.b.a) > ClassAtAs.MethodB() || Math.Abs(forseLineaClassA.b.b) > ClassAtAs.MethodB())
                {
                    SkeletroBaseLineaClasseI skeletroBaseLineaClasseI = null;
                    if (isLast)
                    {
                        skeletroBaseLineaClasseI = new SkeletroBaseLineaClasseI(forseLineaClassA.i(), forseLineaClassA.a);
                    }
                    else
                    {
                        skeletroBaseLineaClasseI = new SkeletroBaseLineaClasseI(forseLineaClassA);
                    }
                    skeletroBaseLineaClasseI.MethodA(forseLineaClassA);
                    linkedList.AddLast(skeletroBaseLineaClasseI);
                }
            }
            List<ClassAa_OssaSkeletro> list = new List<ClassAa_OssaSkeletro>();
            for (LinkedListNode<SkeletroBaseLineaClasseI> linkedListNode = linkedList.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
            {
                SkeletroBaseLineaClasseI value = linkedListNode.Value;
                LinkedListNode<SkeletroBaseLineaClasseI> previousNode = linkedListNode.Previous;
                if (previousNode == null)
                {
                    previousNode = linkedList.Last;
                }
                SkeletroBaseLineaClasseI value2 = previousNode.Value;
                // A corner sharper than the chamfer angle is cut by a short extra edge. The cut
                // length is a twelfth of the shorter adjacent edge, capped by the ClassAtAs limit:
                // edges of 24 and 36 give 2 before the cap.
                if (angolo > ClassAtAs.MethodB())
                {
                    double num = value2.b.c(value.b);
                    if (num > Math.PI)
                    {
                        num -= Math.PI;
                        if (num < angolo)
                        {
                            double g = value.g();
                            double g2 = value2.g();
                            double num2 = Math.Min(g, g2) / 12.0;
                            num2 = Math.Min(num2, ClassAtAs.MethodC());
                            ClassAtPuntoIncrementale classAtPuntoIncrementale = new ClassAtPuntoIncrementale(value.b);
                            classAtPuntoIncrementale.MethodA();
                            classAtPuntoIncrementale.d(num2);
                            value.a.p(classAtPuntoIncrementale);
                            value.b.a -= classAtPuntoIncrementale.a;
                            value.b.b -= classAtPuntoIncrementale.b;
                            (value2 as ForseLineaClassA).MethodA((double)(g2 - num2));
                            SkeletroBaseLineaClasseI skeletroBaseLineaClasseI = new SkeletroBaseLineaClasseI(value2.i(), value.a);
                            skeletroBaseLineaClasseI.MethodA(value.n());
                            MethodA(value2, skeletroBaseLineaClasseI, list);
                            MethodA(skeletroBaseLineaClasseI, value, list);
                            // The chamfer edge goes in before the current node, and continue skips
                            // the default corner, because both corners around the chamfer were
                            // already created.
                            linkedList.AddBefore(linkedListNode, skeletroBaseLineaClasseI);
                            continue;
                        }
                    }
                }
                MethodA(value2, value, list);
            }
            // Links every edge to its neighbours in both directions, wrapping from the first edge
            // to the last, so the loop is closed before the profile is registered.
            for (LinkedListNode<SkeletroBaseLineaClasseI> linkedListNode2 = linkedList.First; linkedListNode2 != null; linkedListNode2 = linkedListNode2.Next)
            {
                LinkedListNode<SkeletroBaseLineaClasseI> previousNode = linkedListNode2.Previous;
                if (previousNode == null)
                {
                    previousNode = linkedList.Last;
                }
                previousNode.Value.MethodA(linkedListNode2.Value);
                linkedListNode2.Value.MethodB(previousNode.Value);
            }
            skeleton.MethodA(new ClassF(profile, linkedList, isHole));
            for (int i = 0; i < list.Count; i++)
            {
                ClassAa_OssaSkeletro classAa_OssaSkeletro = list[i];
                classAa_OssaSkeletro.MethodW().MethodE(classAa_OssaSkeletro);
                classAa_OssaSkeletro.MethodC().MethodA(classAa_OssaSkeletro);
            }
            ClassAr classAr = new ClassAr(list, isHole);
            classAr.MethodA();
            skeleton.MethodA(classAr);
            return true;
        }

        public static bool MethodA(ClassN profile, double offset, double angle, Dictionary<ForseLineaClassA, IList<ClassN>> result)
        {
            if (profile == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!MethodA(profile, angle, classAe))
            {
                return false;
            }
            CalcoloBrokenBorder(classAe, offset, result, false);
            return true;
        }

        public static bool MethodA(ClassN profile, double offset, double angle, ContenitoreLivello result)
        {
            if (profile == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!MethodA(profile, angle, classAe))
            {
                return false;
            }
            CalcoloInnerBorder(classAe, offset, result, false);
            return true;
        }

        public static bool MethodA(ClassN profile, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            return MethodA(profile, offset, levelCount, 0, levels);
        }

        /// <summary>
        /// Closes any ring of two or three nodes at the priority point. When only one of the
        /// children's rings closes, the other child is attached to the priority point so it is
        /// still linked.
        /// </summary>
        private static void MethodA(ClassAa_OssaSkeletro first, ClassAa_OssaSkeletro second, ClassAa_OssaSkeletro priorityPoint, out bool firstOvercame, out bool secondOvercame)
        {
            firstOvercame = false;
            secondOvercame = false;
            if (first == null || priorityPoint == null)
            {
                throw new ArgumentNullException();
            }
            ClassAr classAr = first.MethodS();
            ClassAr classAr2 = (second == null) ? null : second.MethodS();
            if (classAr.MethodD() <= 3 && classAr.MethodD() > 1)
            {
                firstOvercame = true;
                classAr.MethodA(priorityPoint);
                if (classAr2 == classAr)
                {
                    secondOvercame = true;
                    return;
                }
            }
            if (second != null)
            {
                if (classAr2.MethodD() <= 3 && classAr2.MethodD() > 1)
                {
                    secondOvercame = true;
                    classAr2.MethodA(priorityPoint);
                }
                if (firstOvercame && !secondOvercame)
                {
                    second.MethodD(priorityPoint);
                    return;
                }
                if (!firstOvercame && secondOvercame)
                {
                    first.MethodD(priorityPoint);
                }
            }
        }

        public static bool MethodA(ClassC shape, double offset, double angle, bool applyFilter, ContenitoreLivello result)
        {
            if (shape == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!CreaSkeleton(shape, angle, classAe))
            {
                return false;
            }
            CalcoloInnerBorder(classAe, offset, result, applyFilter);
            return true;
        }

        public static bool ElaborateBrokenBorder(ClassC profilo, double offsetDistanceAbsolute, double angleChamfer, bool applyFilter, Dictionary<ForseLineaClassA, IList<ClassN>> dictionaryRslt)
        {
            if (profilo == null || dictionaryRslt == null)
            {
                throw new ArgumentNullException();
            }
            if (offsetDistanceAbsolute < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!CreaSkeleton(profilo, angleChamfer, classAe))
            {
                return false;
            }
            CalcoloBrokenBorder(classAe, offsetDistanceAbsolute, dictionaryRslt, applyFilter);
            return true;
        }

        public static bool MethodA(ClassC shape, double offset, int levelCount, double angleToChamfer, IList<ContenitoreLivello> levels)
        {
            if (shape == null || levels == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException();
            }
            levels.Clear();
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!CreaSkeleton(shape, angleToChamfer, classAe))
            {
                return false;
            }
            CalcoloOffset(classAe, offset, levelCount, levels);
            return true;
        }

        public static bool MethodA(ClassN profile, double offset, ContenitoreLivello offsetResult, Dictionary<ForseLineaClassA, IList<ClassN>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            return MethodA(profile, offset, 0, offsetResult, brokenBorderResult, innerBorderResult);
        }

        public static bool MethodA(ClassN profile, double offset, int levelCount, double angleToChamfer, IList<ContenitoreLivello> levels)
        {
            if (profile == null || levels == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("delfat offset size should be large than 0.0");
            }
            levels.Clear();
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!MethodA(profile, angleToChamfer, classAe))
            {
                return false;
            }
            CalcoloOffset(classAe, offset, levelCount, levels);
            return true;
        }

        public static bool MethodA(ClassC shape, double offset, bool applyFilter, ContenitoreLivello offsetResult, Dictionary<ForseLineaClassA, IList<ClassN>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            return MethodA(shape, offset, 0, applyFilter, offsetResult, brokenBorderResult, innerBorderResult);
        }

        public static bool MethodA(ClassN profile, double offset, double angle, ContenitoreLivello offsetResult, Dictionary<ForseLineaClassA, IList<ClassN>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            if (profile == null || (offsetResult == null && brokenBorderResult == null && innerBorderResult == null))
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetAll offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!MethodA(profile, angle, classAe))
            {
                return false;
            }
            // All three outputs share one skeleton. The inner-offset pass advances it to the
            // offset first, so the later passes find no events left below that height.
            if (offsetResult != null)
            {
                MethodA(classAe, offset, offsetResult);
            }
            if (brokenBorderResult != null)
            {
                CalcoloBrokenBorder(classAe, offset, brokenBorderResult, false);
            }
            if (innerBorderResult != null)
            {
                CalcoloInnerBorder(classAe, offset, innerBorderResult, false);
            }
            return true;
        }

        public static bool MethodA(ClassC shape, double offset, double angle, bool applyFilter, ContenitoreLivello offsetResult, Dictionary<ForseLineaClassA, IList<ClassN>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            if (shape == null || (offsetResult == null && brokenBorderResult == null && innerBorderResult == null))
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetAll offset size should be large than 0.0");
            }
            PresuntoSkeletroClassAe classAe = new PresuntoSkeletroClassAe();
            if (!CreaSkeleton(shape, angle, classAe))
            {
                return false;
            }
            if (offsetResult != null)
            {
                MethodA(classAe, offset, offsetResult);
            }
            if (brokenBorderResult != null)
            {
                CalcoloBrokenBorder(classAe, offset, brokenBorderResult, applyFilter);
            }
            if (innerBorderResult != null)
            {
                CalcoloInnerBorder(classAe, offset, innerBorderResult, applyFilter);
            }
            return true;
        }

        private class SubClassA
        {
            public PuntoDueD a;

            public double b;

            public double c;
        }

        // Form2 passes sizes with a sign (its defaults are negative); the entry points take the
        // magnitude and throw below zero.
        public static bool Elaborate(ClassC shape, double offset, double angle, ContenitoreLivello result)
        {
            return MethodA(shape, Math.Abs(offset), angle, false, result);
        }

        public static bool Elaborate(ClassC shape, double offset, double angle, Dictionary<ForseLineaClassA, IList<ClassN>> result)
        {
            return ElaborateBrokenBorder(shape, Math.Abs(offset), angle, false, result);
        }

        /// <summary>
        /// No offset level lies at distance 0, so a zero distance gives none.
        /// </summary>
        public static bool Elaborate(ClassC shape, double offset, int times, double angle, IList<ContenitoreLivello> levels)
        {
            return offset != 0 && MethodA(shape, Math.Abs(offset), times, angle, levels);
        }
    }
}
