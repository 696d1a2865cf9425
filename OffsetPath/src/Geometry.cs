/*
 * Static geometry helpers for the offset code: line and ray intersections, distance and side
 * tests, offsetting and trimming single lines and arcs, splitting arcs, and breaking self-crossing
 * loops into simple loops sorted by winding. CutShapes and CutShape use the profile boolean
 * operation to split shapes along profiles. minimumLength, epsilon and tolerance are process-wide
 * static state read through getters; each setter stores the absolute value and affects every later
 * call.
 */
using System;
using System.Collections.Generic;

namespace OffsetPath
{
    public static class Geometry
    {
        /// <summary>
        /// Read by OffsetElement as the smallest allowed arc radius, and by SplitArc to derive the
        /// smallest angular step.
        /// </summary>
        private static double minimumLength = 0.1;
        /// <summary>
        /// Threshold for the near-zero denominators and cross products that mark parallel or
        /// collinear lines.
        /// </summary>
        private static double epsilon = Constants.epsilon;
        private static double tolerance = 1.0E-4;
        public static double GetTolerance()
        {
            return tolerance;
        }
        /// <summary>
        /// Negative signed area from SignedArea counts as clockwise; a zero area counts as not
        /// clockwise.
        /// </summary>
        public static bool IsClockwise(ElementLoop profile)
        {
            return SignedArea(profile) < 0.0;
        }
        public static void SetTolerance(double value)
        {
            tolerance = System.Math.Abs(value);
        }
        public static PuntoDueD RayIntersection(Line firstLine, Line secondLine)
        {
            return Geometry.RayIntersection(firstLine.startPoint, firstLine.direction, secondLine.startPoint, secondLine.direction);
        }
        /// <summary>
        /// Cross product magnitude divided by the direction length. Example: start (0,0), direction
        /// (2,0), point (1,3) gives 6 / 2 = 3. A zero-length direction yields NaN or infinity,
        /// which comes back as 0.
        /// </summary>
        public static double DistanceToLine(Line line, PuntoDueD point)
        {
            double numerator = System.Math.Abs(line.direction.dx * (line.startPoint.Y - point.Y) - line.direction.dy * (line.startPoint.X - point.X));
            double length = System.Math.Sqrt(line.direction.dx * line.direction.dx + line.direction.dy * line.direction.dy);
            double result = 0.0;
            result = numerator / length;
            if (!double.IsInfinity(result) && !double.IsNaN(result))
            {
                return result;
            }
            return 0.0;
        }
        /// <summary>
        /// A line simply gets its new end. An arc is rebuilt from its start to point with the same
        /// radius and direction, with the centre side taken from where the old centre lies relative
        /// to the new chord. If that arc is not valid, false is returned and the arc is unchanged.
        /// Any other element type throws.
        /// </summary>
        public static bool CutEndAt(PathElement element, PuntoDueD point)
        {
            if (element is Line line)
            {
                line.SetEnd(point);
                return true;
            }
            if (!(element is Arc arc))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD linestart = arc.Centre();
            Line line2 = new Line(arc.Start(), point);
            Arc arc2 = new Arc(line2, arc.radius, line2.IsPointOnRight(linestart), arc.counterClockwise);
            if (!arc2.IsValid())
            {
                return false;
            }
            arc.CopyFrom(arc2);
            return true;
        }
        /// <summary>
        /// Consumes profiles: each profile cuts at most one shape and is then removed. The shape at
        /// i is replaced in place by its pieces, inserted in reverse at i + 1 so they keep their
        /// order. i-- makes the next pass start on the first piece, so the remaining profiles can
        /// cut it again.
        /// </summary>
        public static void CutShapes(ContenitoreLivello shapes, List<OffsetProfilo2D> profiles)
        {
            for (int i = 0; i < shapes.Count && profiles.Count > 0; i++)
            {
                PolygonalShape polygonalShape = shapes[i];
                for (int j = 0; j < profiles.Count; j++)
                {
                    List<PolygonalShape> polygonalShapeToAdd = new List<PolygonalShape>();
                    if (Geometry.CutShape(polygonalShape, profiles[j], polygonalShapeToAdd) && polygonalShapeToAdd.Count > 0)
                    {
                        profiles.RemoveAt(j);
                        j--;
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
        /// <summary>
        /// Each vector is scaled by the other's length, so both have equal weight and the sum
        /// points along the bisector. Example: (2,0) and (0,1) give (2,2), at 45 degrees. The
        /// length is not normalised.
        /// </summary>
        public static Vector Bisector(Vector first, Vector second)
        {
            double firstLength = first.Length();
            double secondLength = second.Length();
            return new Vector(firstLength * second.dx + secondLength * first.dx, firstLength * second.dy + secondLength * first.dy);
        }
        public static bool LineIntersection(Line firstLine, Line secondLine, PuntoDueD result)
        {
            // result is written only on success and left untouched when the lines are parallel.
            if (!Geometry.LineIntersection(firstLine, secondLine, out var x, out var y))
            {
                return false;
            }
            result.Set(x, y);
            return true;
        }
        public static bool IsOnRightSide(Line line, PuntoDueD point, bool inclusive = false)
        {
            // Example: a line along +x, with dx 1 and dy 0, and the point (0,-1) give side 1, so
            // the point is on the right. inclusive also accepts points on the line.
            double side = line.direction.dy * (point.X - line.startPoint.X) - line.direction.dx * (point.Y - line.startPoint.Y);
            if (inclusive)
            {
                return side >= 0.0;
            }
            return side > 0.0;
        }
        /// <summary>
        /// A line moves sideways by distance, perpendicular to its direction. An arc keeps its
        /// centre and changes its radius instead.
        /// </summary>
        public static bool OffsetElement(PathElement element, bool left, double distance)
        {
            if (element is Line line)
            {
                Vector vector = new Vector(line.direction);
                if (left)
                {
                    vector.TurnLeft();
                }
                else
                {
                    vector.TurnRight();
                }
                vector.SetLength(distance);
                line.Translate(vector);
                return true;
            }
            if (!(element is Arc arc))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD puntoDueD = arc.Centre();
            double radius = arc.radius;
            Vector vector2 = new Vector(puntoDueD, arc.Start());
            Vector vector3 = new Vector(puntoDueD, arc.End());
            // Offsetting toward the centre shrinks the radius. For example, offsetting a
            // counter-clockwise arc to the left, where its centre lies, subtracts distance.
            if (left == !arc.counterClockwise)
            {
                radius += distance;
            }
            else
            {
                radius -= distance;
            }
            // A radius below GetMinimumLength makes the offset fail with the arc unchanged.
            if (radius < GetMinimumLength())
            {
                return false;
            }
            vector2.SetLength(radius);
            vector3.SetLength(radius);
            PuntoDueD puntoDueD2 = new PuntoDueD(puntoDueD);
            puntoDueD2.Translate(vector2);
            PuntoDueD puntoDueD3 = new PuntoDueD(puntoDueD);
            puntoDueD3.Translate(vector3);
            // New ends sit on the old radial directions; raising the radius to at least half the
            // chord keeps an arc through both ends possible.
            radius = System.Math.Max(radius, puntoDueD2.DistanceTo(puntoDueD3) / 2.0);
            arc.Set(puntoDueD2, puntoDueD3, radius, arc.centreOnRight, arc.counterClockwise);
            return true;
        }
        /// <summary>
        /// result is always cleared first. false means the profile was empty, or the outer outline
        /// is neither crossed by it nor contains its first start point. true may still leave result
        /// empty, which is why CutShapes also checks the count.
        /// </summary>
        public static bool CutShape(PolygonalShape shape, OffsetProfilo2D profile, List<PolygonalShape> result)
        {
            result.Clear();
            if (profile.GetListaLineaArco().Count == 0)
            {
                return false;
            }
            if (!shape.GetExternPolygon().IsCrossedBy(profile) && !shape.GetExternPolygon().Contains(profile.GetListaLineaArco()[0].Start()))
            {
                return false;
            }
            PolygonalShape polygonalShape = new PolygonalShape(profile);
            var settings = new Settings();
            settings.mode = Settings.Mode.c;
            shape.BooleanOperation(polygonalShape, result, false, true, settings);
            return true;
        }
        public static void SplitArc(Arc arc, int segmentCount, List<PathElement> result)
        {
            if (segmentCount <= 1)
            {
                result.Add(arc.Clone());
                return;
            }
            PuntoDueD puntoDueD = arc.Centre();
            PuntoDueD puntoDueD2 = arc.Start();
            PuntoDueD puntoDueD3 = arc.End();
            Vector startVector = new Vector(puntoDueD, puntoDueD2);
            Vector endVector = new Vector(puntoDueD, puntoDueD3);
            double sweep = 0.0;
            // The sweep is the angle from the centre-to-start vector to the centre-to-end vector,
            // measured in the arc's own turning direction.
            sweep = ((!arc.counterClockwise) ? startVector.ClockwiseAngleTo(endVector) : startVector.CounterClockwiseAngleTo(endVector));
            double step = sweep / segmentCount;
            double minimumStep = GetMinimumLength() / arc.radius;
            // minimumStep is the angle whose arc length equals the minimum length, so no piece is
            // shorter than that.
            step = System.Math.Max(step, minimumStep);
            List<PuntoDueD> list = new List<PuntoDueD>();
            Vector vector = new Vector(startVector);
            double angle = step;
            // Example: radius 10, sweep about 1.571 and 4 segments give a step of about 0.393.
            // Points are placed at 0.393, 0.785 and 1.178; 1.571 is not below 1.561, so 3 cut
            // points give 4 pieces.
            while (angle < sweep - minimumStep)
            {
                if (arc.counterClockwise)
                {
                    vector.RotateCounterClockwise(step);
                }
                else
                {
                    vector.RotateClockwise(step);
                }
                PuntoDueD puntoDueD4 = new PuntoDueD(puntoDueD);
                puntoDueD4.Translate(vector);
                list.Add(puntoDueD4);
                angle += step;
            }
            arc.Split(list, result);
        }
        /// <summary>
        /// Both lines are treated as infinite through their start and start plus direction; t is
        /// the parameter along the first line. Example: (0,0) dir (1,1) and (0,2) dir (1,-1) give t
        /// = -2 / -2 = 1, so the crossing is at (1,1). Outputs are zero on failure.
        /// </summary>
        public static bool LineIntersection(Line firstLine, Line secondLine, out double resultX, out double resultY)
        {
            double x = firstLine.startPoint.X;
            double y = firstLine.startPoint.Y;
            double endX = x + firstLine.direction.dx;
            double endY = y + firstLine.direction.dy;
            double x2 = secondLine.startPoint.X;
            double y2 = secondLine.startPoint.Y;
            double endX2 = x2 + secondLine.direction.dx;
            double endY2 = y2 + secondLine.direction.dy;
            double t = (endX2 - x2) * (y - y2) - (endY2 - y2) * (x - x2);
            double denominator = (endY2 - y2) * (endX - x) - (endX2 - x2) * (endY - y);
            if (System.Math.Abs(denominator) <= GetEpsilon())
            {
                resultX = 0.0;
                resultY = 0.0;
                return false;
            }
            t /= denominator;
            if (double.IsInfinity(t) || double.IsNaN(t))
            {
                resultX = 0.0;
                resultY = 0.0;
                return false;
            }
            resultX = x + t * firstLine.direction.dx;
            resultY = y + t * firstLine.direction.dy;
            if (!double.IsInfinity(resultX) && !double.IsNaN(resultX) && !double.IsInfinity(resultY) && !double.IsNaN(resultY))
            {
                return true;
            }
            resultX = 0.0;
            resultY = 0.0;
            return false;
        }
        /// <summary>
        /// Splits only at the first crossing found, then recurses on each piece until none
        /// self-cross. matching and others are appended to, never cleared.
        /// </summary>
        public static void SplitAndSortByWinding(ElementLoop profile, bool clockwise, ElementLoopList matching, ElementLoopList others)
        {
            List<PuntoDueD> list = new List<PuntoDueD>();
            List<int> list2 = new List<int>();
            List<int> list3 = new List<int>();
            profile.FindSelfIntersections(list, list2, list3);
            // With no self-crossing left the loop goes to a list by the sign of its signed area,
            // so the clockwise flag picks which orientation counts as matching.
            if (list.Count == 0)
            {
                if (clockwise == Geometry.IsClockwise(profile))
                {
                    matching.Add(profile);
                }
                else
                {
                    others.Add(profile);
                }
                return;
            }
            ElementLoopList elementLoopList = new ElementLoopList();
            Geometry.SplitAtCrossing(profile, list[0], list2[0], list3[0], elementLoopList);
            foreach (ElementLoop item in elementLoopList)
            {
                Geometry.SplitAndSortByWinding(item, clockwise, matching, others);
            }
        }
        /// <summary>
        /// Rays, not lines: the crossing must lie ahead of the first point (t ≥ 0). Every non-null
        /// result is a new point object.
        /// </summary>
        public static PuntoDueD RayIntersection(PuntoDueD firstPoint, Vector firstDirection, PuntoDueD secondPoint, Vector secondDirection)
        {
            double x = firstPoint.X;
            double y = firstPoint.Y;
            double endX = x + firstDirection.dx;
            double endY = y + firstDirection.dy;
            double x2 = secondPoint.X;
            double y2 = secondPoint.Y;
            double endX2 = x2 + secondDirection.dx;
            double endY2 = y2 + secondDirection.dy;
            double t = (endX2 - x2) * (y - y2) - (endY2 - y2) * (x - x2);
            double denominator = (endY2 - y2) * (endX - x) - (endX2 - x2) * (endY - y);
            // Parallel directions: a result is given only when the two points also lie on one
            // line, otherwise null.
            if (System.Math.Abs(denominator) <= GetEpsilon())
            {
                Vector vector = new Vector(firstPoint, secondPoint);
                if (System.Math.Abs(vector.Cross(firstDirection)) <= GetEpsilon())
                {
                    // Opposite collinear rays meet at the midpoint of the two start points. For
                    // same-direction rays, the start point lying further along the direction is
                    // copied and returned.
                    if (firstDirection.Dot(secondDirection) <= 0.0)
                    {
                        return new PuntoDueD((x + x2) / 2.0, (y + y2) / 2.0, false);
                    }
                    if (vector.Dot(firstDirection) > 0.0)
                    {
                        return new PuntoDueD(secondPoint);
                    }
                    return new PuntoDueD(firstPoint);
                }
                return null;
            }
            t /= denominator;
            if (!(t >= 0.0) || double.IsInfinity(t) || double.IsNaN(t))
            {
                return null;
            }
            double intersectionX = x + t * firstDirection.dx;
            double intersectionY = y + t * firstDirection.dy;
            if (double.IsInfinity(intersectionX) || double.IsNaN(intersectionX) || double.IsInfinity(intersectionY) || double.IsNaN(intersectionY))
            {
                return null;
            }
            // The second ray is checked per coordinate: each offset from secondPoint must share
            // the sign of the matching direction component, within epsilon.
            if ((intersectionX - x2) * secondDirection.dx > 0.0 - GetEpsilon() && (intersectionY - y2) * secondDirection.dy > 0.0 - GetEpsilon())
            {
                return new PuntoDueD(intersectionX, intersectionY, false);
            }
            return null;
        }
        /// <summary>
        /// Rejects equal or out-of-range indices with ArgumentException. The two loops share the
        /// crossing point: one runs from secondIndex around to firstIndex, the other from
        /// firstIndex to secondIndex. Example: 6 elements crossing between 1 and 4 give 4',5,0,1'
        /// and 1',2,3,4'.
        /// </summary>
        public static void SplitAtCrossing(ElementLoop profile, PuntoDueD point, int firstIndex, int secondIndex, ElementLoopList result)
        {
            if (firstIndex == secondIndex || firstIndex < 0 || secondIndex < 0 || firstIndex >= profile.Count || secondIndex >= profile.Count)
            {
                throw new ArgumentException();
            }
            result.Clear();
            ElementLoop elementLoop = new ElementLoop();
            for (int i = secondIndex; true; i++)
            {
                if (i >= profile.Count)
                {
                    i = 0;
                }
                if (i == secondIndex)
                {
                    // Only the two cut elements are cloned; the elements between them are added as
                    // the same objects held by profile.
                    PathElement pathElement = profile[secondIndex].Clone();
                    Geometry.CutStartAt(pathElement, point);
                    elementLoop.Add(pathElement);
                    continue;
                }
                if (i == firstIndex)
                {
                    PathElement pathElement2 = profile[firstIndex].Clone();
                    Geometry.CutEndAt(pathElement2, point);
                    elementLoop.Add(pathElement2);
                    break;
                }
                elementLoop.Add(profile[i]);
            }
            // A piece with fewer than 3 elements is dropped, so result can hold 0, 1 or 2 loops.
            if (elementLoop.Count >= 3)
            {
                result.Add(elementLoop);
            }
            ElementLoop elementLoop2 = new ElementLoop();
            for (int i = firstIndex; true; i++)
            {
                if (i >= profile.Count)
                {
                    i = 0;
                }
                if (i == firstIndex)
                {
                    PathElement pathElement3 = profile[firstIndex].Clone();
                    Geometry.CutStartAt(pathElement3, point);
                    elementLoop2.Add(pathElement3);
                    continue;
                }
                if (i == secondIndex)
                {
                    PathElement pathElement4 = profile[secondIndex].Clone();
                    Geometry.CutEndAt(pathElement4, point);
                    elementLoop2.Add(pathElement4);
                    break;
                }
                elementLoop2.Add(profile[i]);
            }
            if (elementLoop2.Count >= 3)
            {
                result.Add(elementLoop2);
            }
        }
        public static double GetEpsilon()
        {
            return epsilon;
        }
        /// <summary>
        /// Chord shoelace plus each arc's signed segment area; positive means counter-clockwise, as
        /// IsClockwise reads it. Example: the unit square listed counter-clockwise gives 1, and
        /// listed the other way gives -1.
        /// </summary>
        public static double SignedArea(ElementLoop profile)
        {
            double area = 0.0;
            for (int i = 0; i < profile.Count; i++)
            {
                PuntoDueD startPoint = profile[i].Start();
                PuntoDueD endPoint = profile[i].End();
                area += startPoint.X * endPoint.Y - endPoint.X * startPoint.Y;
            }
            area /= 2.0;
            for (int i = 0; i < profile.Count; i++)
            {
                if (profile[i] is Arc arc)
                {
                    CircularSegment disegnatore = new CircularSegment(arc);
                    area += disegnatore.SignedArea();
                }
            }
            return area;
        }
        public static void SetEpsilon(double value)
        {
            epsilon = System.Math.Abs(value);
        }
        public static PuntoDueD LineIntersection(Line firstLine, Line secondLine)
        {
            if (!Geometry.LineIntersection(firstLine, secondLine, out var x, out var y))
            {
                return null;
            }
            // The new point takes its AngleStart from the first line's start point; parallel lines
            // give null.
            return new PuntoDueD(x, y, firstLine.startPoint.AngleStart);
        }
        /// <summary>
        /// Mirror of CutEndAt: the arc is rebuilt from point to its old end, and the arc is left
        /// unchanged when the rebuilt one is not valid.
        /// </summary>
        public static bool CutStartAt(PathElement element, PuntoDueD point)
        {
            if (element is Line line)
            {
                line.SetStart(point);
                return true;
            }
            if (!(element is Arc arc))
            {
                throw new ArgumentException("linebase");
            }
            PuntoDueD linestart = arc.Centre();
            Line line2 = new Line(point, arc.End());
            Arc arc2 = new Arc(line2, arc.radius, line2.IsPointOnRight(linestart), arc.counterClockwise);
            if (!arc2.IsValid())
            {
                return false;
            }
            arc.CopyFrom(arc2);
            return true;
        }
        public static double GetMinimumLength()
        {
            return minimumLength;
        }
        public static void SetMinimumLength(double value)
        {
            minimumLength = System.Math.Abs(value);
        }
    }
}
