using System;
using System.Collections.Generic;

namespace OffsetPath
{
    public static class ClassAtAs
    {
        private static double minimumLength = 0.1;
        private static double epsilon = ClassK.e;
        private static double tolerance = 1.0E-4;
        public static double MethodA()
        {
            return tolerance;
        }
        public static bool MethodA(ClassO_List_LineArco profile)
        {
            return MethodB(profile) < 0.0;
        }
        public static void MethodA(double value)
        {
            tolerance = System.Math.Abs(value);
        }
        public static PuntoDueD MethodA(ForseLineaClassA firstLine, ForseLineaClassA secondLine)
        {
            PuntoDueD result = ClassAtAs.MethodA(firstLine.a, firstLine.b, secondLine.a, secondLine.b);
            return result;
        }
        public static double MethodA(ForseLineaClassA line, PuntoDueD point)
        {
            double numerator = System.Math.Abs(line.b.a * (line.a.Y - point.Y) - line.b.b * (line.a.X - point.X));
            double length = System.Math.Sqrt(line.b.a * line.b.a + line.b.b * line.b.b);
            double result = 0.0;
            result = numerator / length;
            // A zero direction vector gives a zero length; NaN or infinity then becomes 0.
            if (!double.IsInfinity(result) && !double.IsNaN(result))
            {
                return result;
            }
            return 0.0;
        }
        public static bool MethodA(ClasseBaseLineaArcoClassAf element, PuntoDueD point)
        {
            if (element is ForseLineaClassA forseLineaClassA)
            {
                forseLineaClassA.d(point);
                return true;
            }
            if (!(element is ForseArco2ClassQ forseArco2ClassQ))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD linestart = forseArco2ClassQ.e();
            ForseLineaClassA forseLineaClassA2 = new ForseLineaClassA(forseArco2ClassQ.h(), point);
            // The arc is rebuilt from the new start to its old end with the same radius and sense;
            // the old centre picks which of the two possible centres is kept.
            ForseArco2ClassQ forseArco2ClassQ2 = new ForseArco2ClassQ(forseLineaClassA2, forseArco2ClassQ.d, forseLineaClassA2.MethodB(linestart), forseArco2ClassQ.b);
            // If no arc fits the new endpoints the element stays as it was and false is returned.
            if (!forseArco2ClassQ2.MethodD())
            {
                return false;
            }
            forseArco2ClassQ.MethodA(forseArco2ClassQ2);
            return true;
        }
        public static void MethodA(ContenitoreLivello shapes, List<OffsetProfilo2D> profiles)
        {
            // When a profile lies within a shape, the shape is replaced in place by the pieces it
            // is cut into and the profile is consumed; the same index is then run again, starting
            // with the first piece.
            for (int i = 0; i < shapes.Count && profiles.Count > 0; i++)
            {
                PolygonalShape polygonalShape = shapes[i];
                for (int j = 0; j < profiles.Count; j++)
                {
                    List<PolygonalShape> polygonalShapeToAdd = new List<PolygonalShape>();
                    if (ClassAtAs.MethodA(polygonalShape, profiles[j], polygonalShapeToAdd) && polygonalShapeToAdd.Count > 0)
                    {
                        profiles.RemoveAt(j);
                        j--;
                        // Inserting in reverse at i+1 keeps the pieces in the order they were
                        // produced.
                        for (int k = polygonalShapeToAdd.Count - 1; k >= 0; k--)
                        {
                            shapes.Insert(i + 1, polygonalShapeToAdd[k]);
                        }
                        shapes.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
        }
        public static ClassAtPuntoIncrementale MethodA(ClassAtPuntoIncrementale first, ClassAtPuntoIncrementale second)
        {
            double firstLength = first.c();
            double secondLength = second.c();
            // Each vector is scaled by the length of the other, so for two vectors of any length
            // the sum points along the bisector of their angle.
            return new ClassAtPuntoIncrementale(firstLength * second.a + secondLength * first.a, firstLength * second.b + secondLength * first.b);
        }
        public static bool MethodA(ForseLineaClassA firstLine, ForseLineaClassA secondLine, PuntoDueD result)
        {
            if (!ClassAtAs.MethodA(firstLine, secondLine, out var x, out var y))
            {
                return false;
            }
            result.MethodA(x, y);
            return true;
        }
        public static bool MethodA(ForseLineaClassA line, PuntoDueD point, bool inclusive = false)
        {
            // The sign is a cross product, so it tells which side of the line the point is on;
            // points on the line count only when inclusive.
            double side = line.b.b * (point.X - line.a.X) - line.b.a * (point.Y - line.a.Y);
            if (inclusive)
            {
                return side >= 0.0;
            }
            return side > 0.0;
        }
        public static bool MethodA(ClasseBaseLineaArcoClassAf element, bool left, double distance)
        {
            if (element is ForseLineaClassA forseLineaClassA)
            {
                ClassAtPuntoIncrementale classAtPuntoIncrementale = new ClassAtPuntoIncrementale(forseLineaClassA.b);
                if (left)
                {
                    // The direction is turned to the chosen side, scaled to the distance, and the
                    // whole line is shifted by it.
                    classAtPuntoIncrementale.e();
                }
                else
                {
                    classAtPuntoIncrementale.MethodB();
                }
                classAtPuntoIncrementale.MethodA(distance);
                forseLineaClassA.p(classAtPuntoIncrementale);
                return true;
            }
            if (!(element is ForseArco2ClassQ forseArco2ClassQ))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD puntoDueD = forseArco2ClassQ.e();
            double radius = forseArco2ClassQ.d;
            ClassAtPuntoIncrementale classAtPuntoIncrementale2 = new ClassAtPuntoIncrementale(puntoDueD, forseArco2ClassQ.h());
            ClassAtPuntoIncrementale classAtPuntoIncrementale3 = new ClassAtPuntoIncrementale(puntoDueD, forseArco2ClassQ.i());
            // The radius grows when the offset side is away from the centre for the arc's turning
            // sense, and shrinks otherwise.
            if (left == !forseArco2ClassQ.b)
            {
                radius += distance;
            }
            else
            {
                radius -= distance;
            }
            // An arc whose radius would drop below the minimum length collapses, and the element
            // is left unchanged.
            if (radius < MethodC())
            {
                return false;
            }
            classAtPuntoIncrementale2.MethodA(radius);
            classAtPuntoIncrementale3.MethodA(radius);
            PuntoDueD puntoDueD2 = new PuntoDueD(puntoDueD);
            puntoDueD2.p(classAtPuntoIncrementale2);
            PuntoDueD puntoDueD3 = new PuntoDueD(puntoDueD);
            puntoDueD3.p(classAtPuntoIncrementale3);
            // The radius is at least half the chord, otherwise the new endpoints could not lie on
            // any circle of that radius.
            radius = System.Math.Max(radius, puntoDueD2.MethodC(puntoDueD3) / 2.0);
            forseArco2ClassQ.MethodA(puntoDueD2, puntoDueD3, radius, forseArco2ClassQ.c, forseArco2ClassQ.b);
            return true;
        }
        public static bool MethodA(PolygonalShape shape, OffsetProfilo2D profile, List<PolygonalShape> result)
        {
            result.Clear();
            if (profile.GetListaLineaArco().Count == 0)
            {
                return false;
            }
            // The profile must overlap the outer boundary or have its first point inside it;
            // otherwise the shape is not cut.
            if (!shape.GetExternPolygon().MethodC(profile) && !shape.GetExternPolygon().d(profile.GetListaLineaArco()[0].h()))
            {
                return false;
            }
            PolygonalShape polygonalShape = new PolygonalShape(profile);
            var ag = new ClassAg();
            ag.c = ClassAg.EnumA.c;
            shape.MethodA1(polygonalShape, result, false, true, ag);
            return true;
        }
        public static void MethodA(ForseArco2ClassQ arc, int segments, List<ClasseBaseLineaArcoClassAf> result)
        {
            // Zero or one segment gives a single copy of the arc.
            if (segments <= 1)
            {
                result.Add(arc.MethodA());
                return;
            }
            PuntoDueD puntoDueD = arc.e();
            PuntoDueD puntoDueD2 = arc.h();
            PuntoDueD puntoDueD3 = arc.i();
            ClassAtPuntoIncrementale startVector = new ClassAtPuntoIncrementale(puntoDueD, puntoDueD2);
            ClassAtPuntoIncrementale endVector = new ClassAtPuntoIncrementale(puntoDueD, puntoDueD3);
            double sweep = 0.0;
            sweep = ((!arc.b) ? startVector.c(endVector) : startVector.d(endVector));
            double step = sweep / (double)segments;
            // A step under the minimum length divided by the radius would give pieces shorter than
            // the minimum, so the step is raised to it; for radius 10 and minimum 0.1 that is
            // 0.01.
            double minimumStep = MethodC() / arc.d;
            step = System.Math.Max(step, minimumStep);
            List<PuntoDueD> list = new List<PuntoDueD>();
            ClassAtPuntoIncrementale classAtPuntoIncrementale = new ClassAtPuntoIncrementale(startVector);
            double angle = step;
            // Stopping one minimum step short of the sweep keeps the last piece from becoming a
            // sliver at the end point.
            while (angle < sweep - minimumStep)
            {
                if (arc.b)
                {
                    classAtPuntoIncrementale.c(step);
                }
                else
                {
                    classAtPuntoIncrementale.MethodB(step);
                }
                PuntoDueD puntoDueD4 = new PuntoDueD(puntoDueD);
                puntoDueD4.p(classAtPuntoIncrementale);
                list.Add(puntoDueD4);
                angle += step;
            }
            arc.j(list, result);
        }
        public static bool MethodA(ForseLineaClassA firstLine, ForseLineaClassA secondLine, out double resultX, out double resultY)
        {
            double x = firstLine.a.X;
            double y = firstLine.a.Y;
            double endX = x + firstLine.b.a;
            double endY = y + firstLine.b.b;
            double x2 = secondLine.a.X;
            double y2 = secondLine.a.Y;
            double endX2 = x2 + secondLine.b.a;
            double endY2 = y2 + secondLine.b.b;
            double t = (endX2 - x2) * (y - y2) - (endY2 - y2) * (x - x2);
            // The denominator is the cross product of the two direction vectors; for (1,0) and
            // (0,1) it is 1, and it is zero when the lines are parallel.
            double denominator = (endY2 - y2) * (endX - x) - (endX2 - x2) * (endY - y);
            if (System.Math.Abs(denominator) <= MethodB())
            {
                resultX = 0.0;
                resultY = 0.0;
                // Near-parallel lines fail here, before the division, so the result is never a
                // point far off at the edge of double range.
                return false;
            }
            t /= denominator;
            if (double.IsInfinity(t) || double.IsNaN(t))
            {
                resultX = 0.0;
                resultY = 0.0;
                return false;
            }
            resultX = x + t * firstLine.b.a;
            resultY = y + t * firstLine.b.b;
            if (!double.IsInfinity(resultX) && !double.IsNaN(resultX) && !double.IsInfinity(resultY) && !double.IsNaN(resultY))
            {
                return true;
            }
            resultX = 0.0;
            resultY = 0.0;
            return false;
        }
        public static void MethodA(ClassO_List_LineArco profile, bool negative, ClassV matching, ClassV others)
        {
            List<PuntoDueD> list = new List<PuntoDueD>();
            List<int> list2 = new List<int>();
            List<int> list3 = new List<int>();
            profile.MethodA(list, list2, list3);
            // With no self-crossing left the loop goes to a list by the sign of its signed area,
            // so the negative flag picks which orientation counts as matching.
            if (list.Count == 0)
            {
                if (negative == ClassAtAs.MethodA(profile))
                {
                    matching.Add(profile);
                }
                else
                {
                    others.Add(profile);
                }
                return;
            }
            ClassV classV = new ClassV();
            // Only the first crossing is split; each half is handled again recursively until no
            // crossing remains.
            ClassAtAs.MethodA(profile, list[0], list2[0], list3[0], classV);
            foreach (ClassO_List_LineArco item in classV)
            {
                ClassAtAs.MethodA(item, negative, matching, others);
            }
        }
        public static PuntoDueD MethodA(PuntoDueD firstPoint, ClassAtPuntoIncrementale firstDirection, PuntoDueD secondPoint, ClassAtPuntoIncrementale secondDirection)
        {
            double x = firstPoint.X;
            double y = firstPoint.Y;
            double endX = x + firstDirection.a;
            double endY = y + firstDirection.b;
            double x2 = secondPoint.X;
            double y2 = secondPoint.Y;
            double endX2 = x2 + secondDirection.a;
            double endY2 = y2 + secondDirection.b;
            double t = (endX2 - x2) * (y - y2) - (endY2 - y2) * (x - x2);
            double denominator = (endY2 - y2) * (endX - x) - (endX2 - x2) * (endY - y);
            // Parallel directions: a result is given only when the two points also lie on one
            // line, otherwise null.
            if (System.Math.Abs(denominator) <= MethodB())
            {
                ClassAtPuntoIncrementale classAtPuntoIncrementale = new ClassAtPuntoIncrementale(firstPoint, secondPoint);
                if (System.Math.Abs(classAtPuntoIncrementale.g(firstDirection)) <= MethodB())
                {
                    // Opposite directions on one line meet halfway: points (0,0) and (4,0) give
                    // (2,0).
                    if (firstDirection.MethodB(secondDirection) <= 0.0)
                    {
                        return new PuntoDueD((x + x2) / 2.0, (y + y2) / 2.0, false);
                    }
                    // Same direction on one line: the point that lies further along the first
                    // direction is returned.
                    if (classAtPuntoIncrementale.MethodB(firstDirection) > 0.0)
                    {
                        return new PuntoDueD(secondPoint);
                    }
                    return new PuntoDueD(firstPoint);
                }
                return null;
            }
            t /= denominator;
            // Only crossings ahead of the first point count, and a crossing must also lie ahead of
            // the second point on each axis, within epsilon, to be returned.
            if (!(t >= 0.0) || double.IsInfinity(t) || double.IsNaN(t))
            {
                return null;
            }
            double intersectionX = x + t * firstDirection.a;
            double intersectionY = y + t * firstDirection.b;
            if (double.IsInfinity(intersectionX) || double.IsNaN(intersectionX) || double.IsInfinity(intersectionY) || double.IsNaN(intersectionY))
            {
                return null;
            }
            if ((intersectionX - x2) * secondDirection.a > 0.0 - MethodB() && (intersectionY - y2) * secondDirection.b > 0.0 - MethodB())
            {
                return new PuntoDueD(intersectionX, intersectionY, false);
            }
            return null;
        }
        public static void MethodA(ClassO_List_LineArco profile, PuntoDueD point, int firstIndex, int secondIndex, ClassV result)
        {
            // The two indices must differ and both lie inside the profile, since each names one of
            // the two elements that cross.
            if (firstIndex == secondIndex || firstIndex < 0 || secondIndex < 0 || firstIndex >= profile.Count || secondIndex >= profile.Count)
            {
                throw new ArgumentException();
            }
            result.Clear();
            ClassO_List_LineArco classO_List_LineArco = new ClassO_List_LineArco();
            // Walks the loop from the second index back round to the first, so the piece closes at
            // the crossing point; the second element is cut to start at the point and the first to
            // end there.
            for (int i = secondIndex; true; i++)
            {
                if (i >= profile.Count)
                {
                    i = 0;
                }
                if (i == secondIndex)
                {
                    ClasseBaseLineaArcoClassAf classeBaseLineaArcoClassAf = profile[secondIndex].MethodA();
                    ClassAtAs.MethodB(classeBaseLineaArcoClassAf, point);
                    classO_List_LineArco.Add(classeBaseLineaArcoClassAf);
                    continue;
                }
                if (i == firstIndex)
                {
                    ClasseBaseLineaArcoClassAf classeBaseLineaArcoClassAf2 = profile[firstIndex].MethodA();
                    ClassAtAs.MethodA(classeBaseLineaArcoClassAf2, point);
                    classO_List_LineArco.Add(classeBaseLineaArcoClassAf2);
                    break;
                }
                classO_List_LineArco.Add(profile[i]);
            }
            // A piece with fewer than three elements encloses no area and is dropped.
            if (classO_List_LineArco.Count >= 3)
            {
                result.Add(classO_List_LineArco);
            }
            ClassO_List_LineArco classO_List_LineArco2 = new ClassO_List_LineArco();
            // Same walk the other way round, from the first index to the second, giving the other
            // half of the loop.
            for (int i = firstIndex; true; i++)
            {
                if (i >= profile.Count)
                {
                    i = 0;
                }
                if (i == firstIndex)
                {
                    ClasseBaseLineaArcoClassAf classeBaseLineaArcoClassAf3 = profile[firstIndex].MethodA();
                    ClassAtAs.MethodB(classeBaseLineaArcoClassAf3, point);
                    classO_List_LineArco2.Add(classeBaseLineaArcoClassAf3);
                    continue;
                }
                if (i == secondIndex)
                {
                    ClasseBaseLineaArcoClassAf classeBaseLineaArcoClassAf4 = profile[secondIndex].MethodA();
                    ClassAtAs.MethodA(classeBaseLineaArcoClassAf4, point);
                    classO_List_LineArco2.Add(classeBaseLineaArcoClassAf4);
                    break;
                }
                classO_List_LineArco2.Add(profile[i]);
            }
            if (classO_List_LineArco2.Count >= 3)
            {
                result.Add(classO_List_LineArco2);
            }
        }
        public static double MethodB()
        {
            return epsilon;
        }
        public static double MethodB(ClassO_List_LineArco profile)
        {
            // Shoelace sum over element endpoints: the square (0,0),(1,0),(1,1),(0,1) gives 1, and
            // clockwise order gives a negative value.
            double area = 0.0;
            for (int i = 0; i < profile.Count; i++)
            {
                PuntoDueD startPoint = profile[i].h();
                PuntoDueD endPoint = profile[i].i();
                area += startPoint.X * endPoint.Y - endPoint.X * startPoint.Y;
            }
            area /= 2.0;
            // The chord sum misses the area between each arc and its chord, so that amount is
            // added for every arc.
            for (int i = 0; i < profile.Count; i++)
            {
                if (profile[i] is ForseArco2ClassQ forseArco2ClassQ)
                {
                    ClassAn disegnatore = new ClassAn(forseArco2ClassQ);
                    area += disegnatore.q();
                }
            }
            return area;
        }
        public static void MethodB(double value)
        {
            epsilon = System.Math.Abs(value);
        }
        public static PuntoDueD MethodB(ForseLineaClassA firstLine, ForseLineaClassA secondLine)
        {
            if (!ClassAtAs.MethodA(firstLine, secondLine, out var x, out var y))
            {
                return null;
            }
            return new PuntoDueD(x, y, firstLine.a.AngleStart);
        }
        public static bool MethodB(ClasseBaseLineaArcoClassAf element, PuntoDueD point)
        {
            if (element is ForseLineaClassA forseLineaClassA)
            {
                forseLineaClassA.MethodA(point);
                return true;
            }
            if (!(element is ForseArco2ClassQ forseArco2ClassQ))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD linestart = forseArco2ClassQ.e();
            ForseLineaClassA forseLineaClassA2 = new ForseLineaClassA(point, forseArco2ClassQ.i());
            ForseArco2ClassQ forseArco2ClassQ2 = new ForseArco2ClassQ(forseLineaClassA2, forseArco2ClassQ.d, forseLineaClassA2.MethodB(linestart), forseArco2ClassQ.b);
            if (!forseArco2ClassQ2.MethodD())
            {
                return false;
            }
            forseArco2ClassQ.MethodA(forseArco2ClassQ2);
            return true;
        }
        public static double MethodC()
        {
            return minimumLength;
        }
        public static void MethodC(double value)
        {
            minimumLength = System.Math.Abs(value);
        }
    }
}
