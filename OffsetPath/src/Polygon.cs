/*
 * Models a closed outline made of straight edges on top of OffsetProfilo2D. It can be built from
 * point lists, from profiles with arcs replaced by chords, or as random, regular and interpolated
 * shapes, and BuildFromPoints stores the result clockwise (negative signed area). Beyond area,
 * centroid, convex hull, enclosing circle and minimum-area rectangle, it can offset edges, cut
 * sharp corners, drop collinear vertices and untangle self-crossings by reversing vertex runs. It
 * can also split itself recursively into convex parts held in firstPart and secondPart. The
 * transform overrides pass each change down to those parts, and several calls that reshape the
 * outline discard them. Separation, closest-point search and the set operations take a second
 * Polygon and report through their parameters or result lists.
 */
using System.Collections.Generic;
using System;


namespace OffsetPath
{
    /// <summary>
    /// Edge i starts at vertex i, so vertex and edge indices match throughout, and GetVertex reads
    /// vertices from the edge list.
    /// </summary>
    public class Polygon : OffsetProfilo2D
    {

        /// <summary>
        /// First piece of a convex split. Only when secondPart is also set is this polygon treated
        /// as split by CollectConvexParts, FindSeparation and CutCorners.
        /// </summary>
        private Polygon firstPart;

        /// <summary>
        /// Second piece of the split. SplitAt builds it from the far end of the diagonal back round
        /// to its start, so both pieces share the diagonal as an edge.
        /// </summary>
        private Polygon secondPart;

        /// <summary>
        /// Sort order for the candidate edges of the closest-point sweeps.
        /// </summary>
        public class SweepEntryComparer : IComparer<SweepEntry>
        {

            /// <summary>
            /// Orders entries by the X of their bounds' top-left corner and returns 0 for the same
            /// object or an equal X. List.Sort is not stable, so entries with equal X end up in no
            /// fixed order.
            /// </summary>
            public int Compare(SweepEntry first, SweepEntry second)
            {
                if (first == second)
                {
                    return 0;
                }
                if (first.bounds.GetTopLeft().X > second.bounds.GetTopLeft().X)
                {
                    return 1;
                }
                if (first.bounds.GetTopLeft().X == second.bounds.GetTopLeft().X)
                {
                    return 0;
                }
                return -1;

            }

        }
        /// <summary>
        /// One candidate edge in the closest-point sweep: the edge, the bounds entry it was read
        /// from, and which polygon it came from.
        /// </summary>
        public class SweepEntry
        {
            public Line edge;

            public Box bounds;
            /// <summary>
            /// Only pairs with one own entry and one other entry are measured, so this flag decides
            /// which pairs are compared.
            /// </summary>
            public bool isOwn = true;
        }

        public Polygon() : base()
        {
        }

        /// <summary>
        /// Deep copy that also rebuilds the split tree.
        /// </summary>
        public Polygon(Polygon source) : base()
        {
            CopyFromWithParts(source);
        }

        /// <summary>
        /// Copies each element of the profile, keeping lines and replacing each arc by its chord,
        /// then refreshes per-edge and overall bounds. Unlike BuildFromPoints, it keeps the
        /// orientation of the profile as it is.
        /// </summary>
        public Polygon(OffsetProfilo2D profile) : base()
        {
            Clear();
            for (int index = 0; index < profile.GetListaLineaArco().Count; index++)
            {
                if (profile.GetListaLineaArco()[index] is Line)
                {
                    GetListaLineaArco().Add(new Line(profile.GetListaLineaArco()[index] as Line));
                }
                else
                {
                    Arc arc = profile.GetListaLineaArco()[index] as Arc;
                    GetListaLineaArco().Add(new Line(arc.GetChord()));
                }
            }
            UpdateElementBounds();
            UpdateBounds();
        }
        /// <summary>
        /// Builds through BuildFromPoints; fixShape asks for a self-crossing outline to be
        /// untangled. The boolean result is not kept, so fewer than 3 points add no edges.
        /// </summary>
        public Polygon(List<PuntoDueD> points, bool fixShape)
        {
            firstPart = null;
            secondPart = null;
            BuildFromPoints(points, fixShape);
        }
        /// <summary>
        /// Fills circle with the enclosing circle that PointList computes for the edge start
        /// points.
        /// </summary>
        public void GetEnclosingCircle(Circle circle)
        {
            PointList points = new PointList();
            CollectVertices(points);
            points.GetEnclosingCircle(circle);
        }
        /// <summary>
        /// Rebuilds this outline from the convex hull of source's vertices without untangling. The
        /// result is BuildFromPoints' result, which is false when the hull has fewer than 3 points.
        /// </summary>
        public bool SetToConvexHull(Polygon source)
        {
            Clear();
            PointList points = new PointList();
            source.CollectVertices(points);
            PointList copy = new PointList();
            copy.SetToConvexHull(points);
            return BuildFromPoints(copy, false);
        }
        /// <summary>
        /// Appends the leaves of the split tree depth-first, first part before second. A polygon
        /// that was never split, or has only one part set, adds itself.
        /// </summary>
        public void CollectConvexParts(List<Polygon> parts)
        {
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                GetFirstPart().CollectConvexParts(parts);
                GetSecondPart().CollectConvexParts(parts);
                return;
            }
            parts.Add(this);
        }
        /// <summary>
        /// Same chord conversion as the OffsetProfilo2D constructor, applied to an existing
        /// polygon. Clear also drops any split parts.
        /// </summary>
        public void CopyWithArcsAsChords(OffsetProfilo2D profile)
        {
            Clear();
            for (int index = 0; index < profile.GetListaLineaArco().Count; index++)
            {
                if (profile.GetListaLineaArco()[index] is Line)
                {
                    GetListaLineaArco().Add(new Line(profile.GetListaLineaArco()[index] as Line));
                }
                else
                {
                    GetListaLineaArco().Add(new Line((profile.GetListaLineaArco()[index] as Arc).GetChord()));
                }
            }
            UpdateElementBounds();
            UpdateBounds();
        }
        /// <summary>
        /// Turns n points into n edges, each from a point to the next and the last back to the
        /// first: p0, p1, p2 give p0p1, p1p2, p2p0. No bounds are refreshed and no orientation is
        /// checked, so callers follow with UpdateElementBounds and UpdateBounds.
        /// </summary>
        public void SetEdgesFromPoints(List<PuntoDueD> points)
        {
            GetListaLineaArco().Clear();
            for (int index = 0; index < points.Count; index++)
            {
                int next = index + 1;
                if (next == points.Count)
                {
                    next = 0;
                }
                GetListaLineaArco().Add(new Line(points[index], points[next]));
            }
        }
        /// <summary>
        /// Rotates about the area centroid; the Rotate override turns the split parts with it.
        /// </summary>
        public void RotateAboutCentroid(double angle)
        {
            Rotate(angle, GetCentroid());
        }
        /// <summary>
        /// Returns the start of edge index modulo the edge count, so index + 1 at the last vertex
        /// wraps to vertex 0. With no edges it returns a new default point. Callers pass
        /// non-negative indices, since % keeps the sign of a negative one.
        /// </summary>
        private PuntoDueD GetVertex(int index)
        {
            if (GetListaLineaArco().Count == 0)
            {
                return new PuntoDueD();
            }
            return GetListaLineaArco()[index % GetListaLineaArco().Count].Start();
        }
        /// <summary>
        /// Writes the lowest index whose corner IsConcaveVertex reports, and leaves vertexIndex
        /// untouched when none is found.
        /// </summary>
        private bool FindConcaveVertex(ref int vertexIndex)
        {
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                if (IsConcaveVertex(index))
                {
                    vertexIndex = index;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rotating-calipers search for the smallest-area enclosing rectangle. frame receives one
        /// side as a Line whose direction has the rectangle width as its length, and frameHeight
        /// receives the other side. A non-convex outline is handed to its convex hull, and an empty
        /// one leaves both outputs untouched.
        /// </summary>
        public void FindMinimumAreaRectangle(Line frame, ref double frameHeight)
        {
            if (GetListaLineaArco().Count == 0)
            {
                return;
            }
            if (!IsConvex())
            {
                Polygon copy = new Polygon();
                copy.SetToConvexHull(this);
                copy.FindMinimumAreaRectangle(frame, ref frameHeight);
                return;
            }
            // Finds the vertices with extreme Y and X. Strict comparisons keep the first index on
            // ties, and the else stops a later vertex from being taken as both lowest and highest.
            int bottomIndex = 0;
            int topIndex = 0;
            int leftIndex = 0;
            int rightIndex = 0;
            double minY = GetListaLineaArco()[0].Start().Y;
            double maxY = minY;
            double minX = GetListaLineaArco()[0].Start().X;
            double maxX = minX;
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD vertex = GetListaLineaArco()[index].Start();
                if (vertex.Y < minY)
                {
                    minY = vertex.Y;
                    bottomIndex = index;
                }
                else if (vertex.Y > maxY)
                {
                    maxY = vertex.Y;
                    topIndex = index;
                }
                if (vertex.X < minX)
                {
                    minX = vertex.X;
                    leftIndex = index;
                    continue;
                }
                if (vertex.X <= maxX)
                {
                    continue;
                }
                maxX = vertex.X;
                rightIndex = index;
            }
            // rotated sums the full steps taken. bestArea starts near the largest double, so any
            // finite first area replaces it.
            double rotated = 0;
            double bestArea = 1.7E+308;
            // Each caliper starts along the axis direction that a clockwise outline follows at its
            // extreme vertex: leftwards at the bottom, rightwards at the top, upwards on the left
            // and downwards on the right.
            Line bottomCaliper = new Line(GetListaLineaArco()[bottomIndex].Start(),
                new Vector(-1, 0));
            Line topCaliper = new Line(GetListaLineaArco()[topIndex].Start(),
                new Vector(1, 0));
            Line leftCaliper = new Line(GetListaLineaArco()[leftIndex].Start(),
                new Vector(0, 1));
            Line rightCaliper = new Line(GetListaLineaArco()[rightIndex].Start(),
                new Vector(0, -1));
            // Stops after the calipers have turned through the angle in Constants.pi in total. Indices
            // keep growing and are wrapped with % count when used.
            while (rotated < Constants.pi)
            {
                // Each angle is how far a caliper must turn clockwise to lie along the edge
                // leaving its current vertex; every edge is read as a Line.
                int count = GetListaLineaArco().Count;
                double bottomAngle = bottomCaliper.direction.ClockwiseAngleTo((GetListaLineaArco()[bottomIndex % count] as Line).direction);
                double topAngle = topCaliper.direction.ClockwiseAngleTo((GetListaLineaArco()[topIndex % count] as Line).direction);
                double leftAngle = leftCaliper.direction.ClockwiseAngleTo((GetListaLineaArco()[leftIndex % count] as Line).direction);
                double rightAngle = rightCaliper.direction.ClockwiseAngleTo((GetListaLineaArco()[rightIndex % count] as Line).direction);
                double step;
                // The caliper with the smallest angle reaches its edge first and moves on to that
                // edge's end vertex. On ties the strict tests pass the choice down the chain,
                // ending at the right caliper.
                if (bottomAngle < topAngle && bottomAngle < leftAngle && bottomAngle < rightAngle)
                {
                    step = bottomAngle;
                    bottomIndex++;
                    bottomCaliper.startPoint = GetListaLineaArco()[bottomIndex % GetListaLineaArco().Count].Start();
                }
                else if (topAngle < leftAngle && topAngle < rightAngle)
                {
                    step = topAngle;
                    topIndex++;
                    topCaliper.startPoint = GetListaLineaArco()[topIndex % GetListaLineaArco().Count].Start();
                }
                else if (leftAngle < rightAngle)
                {
                    step = leftAngle;
                    leftIndex++;
                    leftCaliper.startPoint = GetListaLineaArco()[leftIndex % GetListaLineaArco().Count].Start();
                }
                else
                {

                    step = rightAngle;
                    rightIndex++;
                    rightCaliper.startPoint = GetListaLineaArco()[rightIndex % GetListaLineaArco().Count].Start();
                }
                // rotated grows by the full step, but the calipers turn 1e-8 less. A caliper with
                // the same angle as the chosen one therefore stays a tiny positive angle short of
                // its edge instead of passing it through round-off.
                rotated += step;
                step -= 1E-08;
                bottomCaliper.direction.RotateClockwise(step);
                topCaliper.direction.RotateClockwise(step);
                leftCaliper.direction.RotateClockwise(step);
                rightCaliper.direction.RotateClockwise(step);
                // Height is measured from the bottom caliper line to the top caliper's vertex, and
                // width from the left line to the right caliper's vertex; the four caliper lines
                // bound the rectangle.
                double height = bottomCaliper.DistanceToLine(topCaliper.startPoint);
                double width = leftCaliper.DistanceToLine(rightCaliper.startPoint);
                double area = height * width;
                if (!(area < bestArea))
                {
                    continue;
                }
                bestArea = area;
                // The calipers stay perpendicular, so projecting the bottom caliper's start onto
                // the right caliper line gives the corner where those two sides meet. The side
                // recorded runs from there along the bottom caliper for width.
                frame.CopyFrom(bottomCaliper);
                frame.startPoint.ProjectOntoLine(rightCaliper);
                frame.direction.SetLength(width);
                frameHeight = height;
            }
        }
        /// <summary>
        /// Discards split parts and refuses fewer than 3 points with false. Otherwise it builds the
        /// edges and per-edge bounds and reverses a counterclockwise result so the outline is
        /// stored clockwise. With fixShape, a self-crossing outline goes through Untangle and that
        /// result is returned; otherwise the result is true.
        /// </summary>
        public bool BuildFromPoints(List<PuntoDueD> points, bool fixShape)
        {
            firstPart = null;
            secondPart = null;
            if (points.Count < 3)
            {
                return false;
            }
            SetEdgesFromPoints(points);
            UpdateElementBounds();
            if (!IsClockwise())
            {
                Reverse();
            }
            UpdateBounds();
            return !fixShape || !HasSelfIntersections() || Untangle();
        }
        /// <summary>
        /// Looks for a translation, written to separation, that moves this polygon clear of other.
        /// With fewer than 2 edges on either side, or disjoint bounds, it returns false and leaves
        /// separation unchanged.
        /// </summary>
        public bool FindSeparation(Polygon other, Vector separation)
        {
            if (GetListaLineaArco().Count < 2 || other.GetListaLineaArco().Count < 2)
            {
                return false;
            }
            if (!overallBounds.Intersects(other.GetBounds()))
            {
                return false;
            }
            // A split polygon is handled part by part. The vectors are summed when both parts find
            // one; otherwise whichever was found is used, and the result is true if either part
            // found one.
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                Vector firstVector = new Vector();
                Vector secondVector = new Vector();
                bool firstFound = GetFirstPart().FindSeparation(other, firstVector);
                bool secondFound = GetSecondPart().FindSeparation(other, secondVector);
                if (firstFound && secondFound)
                {
                    separation.CopyFrom(Vector.Add(firstVector, secondVector));
                }
                else if (firstFound)
                {
                    separation.CopyFrom(firstVector);
                }
                else if (secondFound)
                {
                    separation.CopyFrom(secondVector);
                }
                if (!firstFound)
                {
                    return secondFound;
                }
                return true;
            }
            // When only other is split, the roles are swapped and the vector negated, so it still
            // moves this polygon rather than other.
            if (other.GetFirstPart() != null && other.GetSecondPart() != null)
            {
                bool found = other.FindSeparation(this, separation);
                if (found)
                {
                    separation.Negate();
                }
                return found;
            }
            Interval ownRange = new Interval();
            Interval otherRange = new Interval();
            Line edge = new Line();
            bool hasResult = false;
            // Indices below this polygon's edge count name its own edges and the rest name other's
            // edges, so the normal of every edge of both outlines is tried as an axis.
            for (int index = 0; index < GetListaLineaArco().Count + other.GetListaLineaArco().Count; index++)
            {
                if (index < GetListaLineaArco().Count)
                {
                    edge.Set(GetVertex(index), GetVertex(index + 1));
                }
                else
                {
                    edge.Set(other.GetVertex(index - GetListaLineaArco().Count),
                        other.GetVertex(index - GetListaLineaArco().Count + 1));
                }
                // The edge direction, turned a right angle and normalized, is the axis; both
                // outlines are projected onto it as intervals.
                edge.direction.TurnRight();
                edge.direction.Normalize();
                ProjectOntoAxis(edge.direction, ownRange);
                other.ProjectOntoAxis(edge.direction, otherRange);
                // This projection lies before the other one on this axis. The gap otherRange.min -
                // ownRange.max is kept only when it is the smallest so far.
                if (ownRange.max < otherRange.min && ownRange.min > otherRange.min)
                {
                    if (hasResult && !(otherRange.min - ownRange.max < separation.Length()))
                    {
                        continue;
                    }
                    separation.CopyFrom(edge.direction);
                    separation.SetLength(otherRange.min - ownRange.max);
                    separation.Scale(1.001);
                    hasResult = true;
                }
                else
                {
                    if (otherRange.max >= ownRange.min || otherRange.min <= ownRange.min)
                    {
                        return false;
                    }
                    if (hasResult && !(ownRange.min - otherRange.max < separation.Length()))
                    {
                        continue;
                    }
                    separation.CopyFrom(edge.direction);
                    separation.SetLength(ownRange.min - otherRange.max);
                    separation.Negate();
                    separation.Scale(1.001);
                    hasResult = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes sharp corners. Where two edges meet at an angle below minAngle (converted by
        /// Constants.toRadian), or within that margin of Constants.twoPi, the corner is cut. The corner vertex
        /// moves back along the incoming edge by ratio, and a new vertex is placed at 1-ratio along
        /// the outgoing edge.
        /// </summary>
        public void CutCorners(double minAngle, double ratio)
        {
            double threshold = minAngle * Constants.toRadian;
            int index = 0;
            if (GetListaLineaArco().Count < 3)
            {
                return;
            }
            int count = GetListaLineaArco().Count;
            // checkedCount counts corners passed in a row without a cut, and a cut resets it. The
            // loop therefore ends only after a full round of count corners needs no cut, which
            // also rechecks the two new corners each cut creates.
            int checkedCount = 0;
            while (checkedCount < count)
            {
                PathElement current = GetListaLineaArco()[index % GetListaLineaArco().Count];
                PathElement next = GetListaLineaArco()[(index + 1) % GetListaLineaArco().Count];
                Line currentLine = new Line(current.Start(), current.End());
                Line nextLine = new Line(next.Start(), next.End());
                // The angle is measured clockwise from the outgoing edge to the reversed incoming
                // edge, giving the angle at their shared vertex on one side.
                Vector reversed = new Vector(currentLine.direction);
                reversed.Negate();
                double angle = nextLine.direction.ClockwiseAngleTo(reversed);
                if (angle < threshold || angle > Constants.twoPi - threshold)
                {
                    // Vertex index + 1 is the corner itself. After the move and the insert, edge
                    // index ends at the moved corner, edge index + 1 is the short cutting edge,
                    // and edge index + 2 starts at the new vertex. With ratio 0.8 and an incoming
                    // edge of length 10, the corner moves to 8 along it.
                    MoveVertex(currentLine.PointAt(ratio), index + 1);
                    InsertVertex(index + 2, nextLine.PointAt((1d - ratio)));
                    count++;
                    // Skips both new corners for now; they are examined later in the round, since
                    // checkedCount was reset.
                    index += 2;
                    checkedCount = 0;
                }
                else
                {
                    index++;
                    checkedCount++;
                }
                // count follows the growing edge count, so index wraps back to the first edge.
                if (index >= count)
                {
                    index = 0;
                }
            }
            // Only the overall bounds need refreshing, because MoveVertex and InsertVertex kept
            // each edge's bounds entry current. A split polygon is split again because its outline
            // changed.
            UpdateBounds();
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                SplitIntoConvexParts();
            }
        }
        /// <summary>
        /// Exchanges two vertex positions through MoveVertex, reading the first vertex before
        /// either move. RemoveSelfIntersections uses it to reverse vertex runs.
        /// </summary>
        private void SwapVertices(int first, int second)
        {
            PuntoDueD firstVertex = GetVertex(first);
            MoveVertex(GetVertex(second), first);
            MoveVertex(firstVertex, second);
        }
        /// <summary>
        /// Inserts point before vertex index and keeps the edge-bounds list GetElementBounds() in step with the
        /// edges. Nothing is inserted when the previous item is not a line.
        /// </summary>
        private void InsertVertex(int index, PuntoDueD point)
        {
            // An index equal to the edge count becomes 0. The new edge then goes to the front, and
            // the last edge is shortened to end at point.
            index %= GetListaLineaArco().Count;
            int previous = 0;
            if (index == 0)
            {
                previous = GetListaLineaArco().Count - 1;
            }
            else
            {
                previous = index - 1;
            }
            // The new edge runs from point to the old vertex at index, and the previous edge is
            // cut short to end at point, so the chain stays closed.
            Line line = new Line(point, GetListaLineaArco()[index].Start());
            Box bounds = new Box();
            line.GetBounds(bounds);
            PathElement previousItem = GetListaLineaArco()[previous];
            if (previousItem is Line)
            {
                Line previousLine = previousItem as Line;
                previousLine.SetEnd(point);
                previousLine.GetBounds(GetElementBounds()[previous]);
                GetListaLineaArco().Insert(index, line);
                GetElementBounds().Insert(index, bounds);
            }
        }
        /// <summary>
        /// Moves vertex index to point: edge index now runs from point to the next vertex, the
        /// previous edge ends at point, and both bounds entries are refreshed. Nothing changes if
        /// edge index is not a Line, and the previous edge is left alone if it is not a Line.
        /// </summary>
        private void MoveVertex(PuntoDueD point, int index)
        {
            // Subtracts the count only once, which covers an index up to one turn past the end,
            // such as index + 1 from CutCorners.
            if (index >= GetListaLineaArco().Count)
            {
                index -= GetListaLineaArco().Count;
            }
            int previous;
            if (index == 0)
            {
                previous = GetListaLineaArco().Count - 1;
            }
            else
            {
                previous = index - 1;
            }
            int next;
            if (index == GetListaLineaArco().Count - 1)
            {
                next = 0;
            }
            else
            {
                next = index + 1;
            }
            PathElement currentItem = GetListaLineaArco()[index];
            if (currentItem is Line)
            {
                Line currentLine = currentItem as Line;
                currentLine.Set(point, GetListaLineaArco()[next].Start());
                currentLine.GetBounds(GetElementBounds()[index]);
                PathElement previousItem = GetListaLineaArco()[previous];
                if (previousItem is Line)
                {
                    Line previousLine = previousItem as Line;
                    previousLine.SetEnd(point);
                    previousLine.GetBounds(GetElementBounds()[previous]);
                }
            }
        }


        /// <summary>
        /// Picks a vertex count between minCount and maxCount as RandomRange gives it and fills
        /// bounds with that many random points. It builds with fixShape set, so a self-crossing
        /// result is untangled. Clear runs before the count checks, so a rejected count leaves the
        /// polygon cleared.
        /// </summary>
        public bool CreateRandom(Box bounds, int minCount, int maxCount)
        {
            Clear();
            if (minCount < 3)
            {
                return false;
            }
            if (minCount > maxCount)
            {
                return false;
            }
            int count = new RandomRange(minCount, maxCount).NextInt();
            PuntoDueD point = new PuntoDueD();
            RandomRange xRange = new RandomRange(bounds.GetTopLeft().X, bounds.GetBottomRight().X);
            // Y is drawn from the bottom-right Y to the top-left Y, matching a box whose top lies
            // above its bottom.
            RandomRange yRange = new RandomRange(bounds.GetBottomRight().Y, bounds.GetTopLeft().Y);
            PointList points = new PointList();
            for (int index = 0; index < count; index++)
            {
                point.X = xRange.NextDouble();
                point.Y = yRange.NextDouble();
                points.AddCopy(point);
            }
            return BuildFromPoints(points, true);
        }
        /// <summary>
        /// Morphs between two outlines: fraction 0 gives from's shape and 1 gives to's. Both need
        /// at least 3 vertices. When from has more vertices than to, the pair is swapped and 1 -
        /// fraction is used.
        /// </summary>
        public bool Interpolate(Polygon from, Polygon to, double fraction)
        {
            int fromCount = from.elements.Count;
            int toCount = to.elements.Count;
            if (toCount < 3 || fromCount < 3)
            {
                return false;
            }
            if (fromCount > toCount)
            {
                return Interpolate(to, from, 1d - fraction);
            }
            PointList points = new PointList();
            // Both vertex lists start at their leftmost vertex, so corresponding vertices pair up
            // by position.
            int fromStart = from.FindLeftmostVertex();
            for (int index = 0; index < from.GetListaLineaArco().Count; index++)
            {
                PuntoDueD vertex = new PuntoDueD();
                vertex.CopyFrom(from.GetListaLineaArco()[(index + fromStart) % from.GetListaLineaArco().Count].Start());
                points.Add(vertex);
            }
            // Midpoints are added until from has as many vertices as to. Each goes between
            // position and position + 1, then position jumps past the new point. Example: 4
            // against 6 vertices gives p0, m01, p1, m12, p2, p3. Position wraps to 0 before the
            // last point, so the closing edge is never split.
            int missing = toCount - fromCount;
            int added = 0;
            int position = 0;
            while (added < missing)
            {
                Line segment = new Line(points[position], points[position + 1]);
                PuntoDueD middle = new PuntoDueD();
                middle = segment.Midpoint();
                points.Insert(position + 1, middle);
                position += 2;
                added++;
                if (position > points.Count - 2)
                {
                    position = 0;
                }
            }
            int toStart = to.FindLeftmostVertex();
            // Each point moves fraction of the way to the matching vertex of to, and
            // BuildFromPoints then rebuilds the outline clockwise without untangling.
            for (int index = 0; index < toCount; index++)
            {
                Vector shift = new Vector(points[index],
                    to.GetListaLineaArco()[(toStart + index) % to.GetListaLineaArco().Count].Start());
                shift.Scale(fraction);
                points[index].Translate(shift);
            }
            return BuildFromPoints(points, false);
        }
        /// <summary>
        /// Runs the PolygonalShape overload and wraps each resulting shape in a PolygonWithHoles.
        /// The shapes are appended to results, and earlier entries stay in place.
        /// </summary>
        public void Union(Polygon other, List<PolygonWithHoles> results, Settings options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            Union(other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new PolygonWithHoles(shapes[index]));
            }
        }
        /// <summary>
        /// Clears first, then rejects a zero radius or fewer than 3 sides; a negative radius passes
        /// and starts below center. The first vertex is radius above center, and each later one is
        /// turned clockwise by twoPi / sides, so 6 sides step 60 degrees.
        /// </summary>
        public bool CreateRegularPolygon(PuntoDueD center, double radius, int sides)
        {
            Clear();
            if (radius == 0 || sides < 3)
            {
                return false;
            }
            double step = Constants.twoPi / sides;
            Vector radiusVector = new Vector(0, radius);
            // The spoke's end is center plus the radius vector, and turning its direction moves
            // that end round the circle.
            Line spoke = new Line(center, radiusVector);
            PointList points = new PointList();
            for (int index = 0; index < sides; index++)
            {
                PuntoDueD vertex = new PuntoDueD();
                vertex.CopyFrom(spoke.End());
                points.Add(vertex);
                spoke.direction.RotateClockwise(step);
            }
            return BuildFromPoints(points, false);
        }
        /// <summary>
        /// Closest-edge search between two outlines using a sweep over candidates. Only edges whose
        /// bounds touch the other outline are paired, always one own edge with one other edge, and
        /// only while they overlap in X after sorting. Both outlines need an up-to-date GetElementBounds() list
        /// with one entry per edge, or the search fails.
        /// </summary>
        public bool FindClosestPoints(Polygon other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            Box otherBounds = other.GetBounds();
            if (!GetBounds().OverlapsBox(otherBounds))
            {
                return false;
            }
            // Bounds entries are read by edge index, so each edge must have its own entry at the
            // same position.
            int ownCount = GetListaLineaArco().Count;
            if (ownCount != GetElementBounds().Count)
            {
                return false;
            }
            int otherCount = other.GetListaLineaArco().Count;
            if (otherCount != other.GetElementBounds().Count)
            {
                return false;
            }
            // Only edges whose bounds reach the other outline's box become candidates, which
            // limits the number of pairs measured.
            List<SweepEntry> candidates = new List<SweepEntry>();
            int index;
            for (index = 0; index < ownCount; index++)
            {
                if (GetElementBounds()[index].OverlapsBox(otherBounds))
                {
                    SweepEntry entry = new SweepEntry();
                    entry.edge = GetListaLineaArco()[index] as Line;
                    entry.bounds = GetElementBounds()[index];
                    entry.isOwn = true;
                    candidates.Add(entry);
                }
            }
            for (int otherIndex = 0; otherIndex < otherCount; otherIndex++)
            {
                if (other.GetElementBounds()[otherIndex].IsOverlappedBy(GetBounds()))
                {
                    SweepEntry entry = new SweepEntry();
                    entry.edge = other.GetListaLineaArco()[otherIndex] as Line;
                    entry.bounds = other.GetElementBounds()[otherIndex];
                    entry.isOwn = false;
                    candidates.Add(entry);
                }
            }
            SweepEntryComparer comparer = new SweepEntryComparer();
            // After sorting, each candidate is paired with the following ones whose MinX lies
            // below its MaxX. The strict test skips bounds that only touch in X.
            candidates.Sort(comparer);
            bool found = false;
            for (int current = 0; current < candidates.Count; current++)
            {
                int next = current + 1;
                double limit = candidates[current].bounds.MaxX();
                while (next < candidates.Count && candidates[next].bounds.MinX() < limit)
                {
                    double candidateDistance = 0;
                    PuntoDueD candidateOwn = new PuntoDueD();
                    PuntoDueD candidateOther = new PuntoDueD();
                    bool hit = false;
                    // The own edge is always the one queried, so candidateOwn lies on this polygon
                    // and candidateOther on other; same-side pairs are skipped.
                    if (candidates[current].isOwn)
                    {
                        if (!candidates[next].isOwn && candidates[current].edge.FindClosestPoints(candidates[next].edge, ref candidateDistance, candidateOwn, candidateOther))
                        {
                            hit = true;
                        }
                    }
                    else if (candidates[next].isOwn && candidates[next].edge.FindClosestPoints(candidates[current].edge, ref candidateDistance, candidateOwn, candidateOther))
                    {
                        hit = true;
                    }
                    // The first hit is taken whatever distance held on entry; later hits replace
                    // it only when strictly closer.
                    if (hit && (candidateDistance < distance || !found))
                    {
                        found = true;
                        distance = candidateDistance;
                        ownPoint.CopyFrom(candidateOwn);
                        otherPoint.CopyFrom(candidateOther);
                        // A zero distance cannot be beaten, so both indices jump forward by the
                        // own edge count to cut the sweep short.
                        if (candidateDistance == 0d)
                        {
                            current += GetListaLineaArco().Count;
                            next += GetListaLineaArco().Count;
                        }
                    }
                    next++;
                }
            }
            return found;
        }
        /// <summary>
        /// Splits along the diagonal from vertex start to vertex end into two polygons that both
        /// hold it. Example with 6 vertices, start 1 and end 4: first gets 1, 2, 3, 4; start is
        /// then raised to 7, so second gets 4, 5, 0, 1. The result is true only if both builds
        /// succeed.
        /// </summary>
        private bool SplitAt(int start, int end, ref Polygon first, ref Polygon second)
        {
            first = new Polygon();
            second = new Polygon();
            // Raising end by whole turns lets the first range run forward from start across the
            // wrap, and GetVertex reduces the indices again.
            while (end < start)
            {
                end += GetListaLineaArco().Count;
            }
            PointList firstPoints = new PointList();
            for (int index = start; index <= end; index++)
            {
                firstPoints.Add(GetVertex(index));
            }
            bool firstBuilt = first.BuildFromPoints(firstPoints, false);
            while (start < end)
            {
                start += GetListaLineaArco().Count;
            }
            PointList secondPoints = new PointList();
            for (int index = end; index <= start; index++)
            {
                secondPoints.Add(GetVertex(index));
            }
            bool secondBuilt = second.BuildFromPoints(secondPoints, false);
            if (firstBuilt)
            {
                return secondBuilt;
            }
            return false;
        }

        private Polygon GetSecondPart()
        {
            return secondPart;
        }
        /// <summary>
        /// Appends the start of every edge, one point per vertex, without clearing points first.
        /// </summary>
        public void CollectVertices(List<PuntoDueD> points)
        {
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                points.Add(GetListaLineaArco()[index].Start());
            }
        }
        /// <summary>
        /// Copies the outline through CopyFrom, then builds new Polygon objects for every level of
        /// source's split tree.
        /// </summary>
        public void CopyFromWithParts(Polygon source)
        {
            Clear();
            CopyFrom(source);
            if (source.GetFirstPart() != null)
            {
                firstPart = new Polygon();
                firstPart.CopyFromWithParts(source.GetFirstPart());
            }
            if (source.GetSecondPart() != null)
            {
                secondPart = new Polygon();
                secondPart.CopyFromWithParts(source.GetSecondPart());
            }
        }
        /// <summary>
        /// Moves every edge by distance along its normal and rejoins neighbours. The normal turns
        /// left for a clockwise outline and right otherwise, so a given sign of distance moves each
        /// edge to the same side of the enclosed area whichever way the outline runs. Split parts
        /// are dropped first.
        /// </summary>
        public void OffsetEdges(double distance)
        {
            ClearSplitParts();
            bool clockwise = IsClockwise();
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                // Only Line edges can be offset; an arc stops the method at that point.
                if (!(GetListaLineaArco()[index] is Line))
                {
                    return;
                }
                Line line = GetListaLineaArco()[index] as Line;
                Vector normal = new Vector(line.direction);
                if (clockwise)
                {
                    normal.TurnLeft();
                }
                else
                {
                    normal.TurnRight();
                }
                normal.SetLength(distance);
                line.Translate(normal);
            }
            // Moved edges no longer share endpoints. Each is joined with the next, and the last
            // with the first, to close the chain again.
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                Line previousLine = GetListaLineaArco()[index - 1] as Line;
                Line currentLine = GetListaLineaArco()[index] as Line;
                previousLine.JoinWith(currentLine);
            }
            (GetListaLineaArco()[GetListaLineaArco().Count - 1] as Line).JoinWith(
                GetListaLineaArco()[0] as Line);
            UpdateElementBounds();
            UpdateBounds();
        }
        /// <summary>
        /// A corner counts as concave when the next vertex is not on the right of the edge from the
        /// previous vertex. Right turns are therefore convex, matching the clockwise order
        /// BuildFromPoints keeps. Only index 0 needs the explicit previous; GetVertex wraps larger
        /// indices.
        /// </summary>
        public bool IsConcaveVertex(int index)
        {
            int previous;
            if (index == 0)
            {
                previous = GetListaLineaArco().Count - 1;
            }
            else
            {
                previous = index - 1;
            }
            Line edge = new Line(GetVertex(previous), GetVertex(index));
            return !edge.IsPointOnRight(GetVertex(index + 1));
        }
        /// <summary>
        /// Tests whether the diagonal from vertex index to vertex end lies inside the corner at
        /// index, measured by angle from the outgoing edge, and crosses no edge. It is shortened to
        /// 0.99999 of its length so that touching the end vertex does not count as a crossing.
        /// </summary>
        public bool IsValidDiagonal(int index, int end)
        {
            int previous = 0;
            if (index == 0)
            {
                previous = GetListaLineaArco().Count - 1;
            }
            else
            {
                previous = index - 1;
            }
            // The diagonal is accepted when its clockwise angle from the outgoing edge is below
            // that of the reversed incoming edge, so it lies in the wedge swept clockwise from
            // toNext to toPrevious.
            Vector toPrevious = new Vector(GetVertex(index), GetVertex(previous));
            Vector toNext = new Vector(GetVertex(index), GetVertex(index + 1));
            Line diagonal = new Line(GetVertex(index), GetVertex(end));
            if (toNext.ClockwiseAngleTo(diagonal.direction) < toNext.ClockwiseAngleTo(toPrevious))
            {
                diagonal.ScaleLength(0.99999);
                if (!IsCrossedBy(diagonal))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same wrapping as Union, for the intersection results.
        /// </summary>
        public void Intersect(Polygon other, List<PolygonWithHoles> results, Settings options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            Intersect(other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new PolygonWithHoles(shapes[index]));
            }
        }
        /// <summary>
        /// Same sweep as the previous overload but with the other bounds test (SharesPointWith) and the other
        /// edge-pair query (FindClosestPair). distance must hold a starting value, and it is replaced only
        /// when a closer pair is found.
        /// </summary>
        public bool FindClosestPointsVariant(Polygon other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            Box otherBounds = other.GetBounds();
            if (!GetBounds().SharesPointWith(otherBounds))
            {
                return false;
            }
            int ownCount = GetListaLineaArco().Count;
            if (ownCount != GetElementBounds().Count)
            {
                return false;
            }
            int otherCount = other.GetListaLineaArco().Count;
            if (otherCount != other.GetElementBounds().Count)
            {
                return false;
            }
            List<SweepEntry> candidates = new List<SweepEntry>();
            int index;
            for (index = 0; index < ownCount; index++)
            {
                if (GetElementBounds()[index].SharesPointWith(otherBounds))
                {
                    SweepEntry entry = new SweepEntry();
                    entry.edge = GetListaLineaArco()[index] as Line;
                    entry.bounds = GetElementBounds()[index];
                    entry.isOwn = true;
                    candidates.Add(entry);
                }
            }
            for (int otherIndex = 0; otherIndex < otherCount; otherIndex++)
            {
                // The own and other edge boxes are both tested against a whole outline box with
                // SharesPointWith.
                if (other.GetElementBounds()[otherIndex].SharesPointWith(GetBounds()))
                {
                    SweepEntry entry = new SweepEntry();
                    entry.edge = other.GetListaLineaArco()[otherIndex] as Line;
                    entry.bounds = other.GetElementBounds()[otherIndex];
                    entry.isOwn = false;
                    candidates.Add(entry);
                }
            }
            SweepEntryComparer comparer = new SweepEntryComparer();
            candidates.Sort(comparer);
            bool found = false;
            for (int current = 0; current < candidates.Count; current++)
            {
                int next = current + 1;
                double limit = candidates[current].bounds.MaxX();
                while (next < candidates.Count && candidates[next].bounds.MinX() < limit)
                {
                    double candidateDistance = 0;
                    PuntoDueD candidateOwn = new PuntoDueD();
                    PuntoDueD candidateOther = new PuntoDueD();
                    bool hit = false;
                    if (candidates[current].isOwn)
                    {
                        if (!candidates[next].isOwn && candidates[current].edge.FindClosestPair(candidates[next].edge, ref candidateDistance, candidateOwn, candidateOther))
                        {
                            hit = true;
                        }
                    }
                    else if (candidates[next].isOwn && candidates[next].edge.FindClosestPair(candidates[current].edge, ref candidateDistance, candidateOwn, candidateOther))
                    {
                        hit = true;
                    }
                    if (hit && (candidateDistance < distance || !found))
                    {
                        found = true;
                        distance = candidateDistance;
                        ownPoint.CopyFrom(candidateOwn);
                        otherPoint.CopyFrom(candidateOther);
                        // A zero distance cannot be improved, so both indices are pushed forward
                        // to cut the sweep short.
                        if (candidateDistance == 0d)
                        {
                            current += GetListaLineaArco().Count;
                            next += GetListaLineaArco().Count;
                        }
                    }
                    next++;
                }
            }
            return found;
        }
        private Polygon GetFirstPart()
        {
            return firstPart;
        }
        /// <summary>
        /// Moves this polygon, split parts included through the Translate override, by the vector
        /// FindSeparation returns. Nothing moves when no vector is found.
        /// </summary>
        public void MoveApartFrom(Polygon other)
        {
            Vector separation = new Vector();
            if (FindSeparation(other, separation))
            {
                Translate(separation);
            }
        }
        /// <summary>
        /// Scales about the area centroid; the Scale override scales the split parts as well.
        /// </summary>
        public void ScaleAboutCentroid(double factor)
        {
            Scale(factor, GetCentroid());
        }
        /// <summary>
        /// Same wrapping as Union, for the subtraction results.
        /// </summary>
        public void Subtract(Polygon other, List<PolygonWithHoles> results, Settings options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            Subtract(other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new PolygonWithHoles(shapes[index]));
            }
        }

        /// <summary>
        /// Compares every pair of vertex starts with NearlyEquals, which is quadratic in the vertex
        /// count, and returns at the first match.
        /// </summary>
        private bool HasDuplicateVertices()
        {
            for (int first = 0; first < GetListaLineaArco().Count; first++)
            {
                for (int second = first + 1; second < GetListaLineaArco().Count; second++)
                {
                    if (GetListaLineaArco()[first].Start().NearlyEquals(GetListaLineaArco()[second].Start()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Merges an edge with the next while the triangle of its start, its end and the next
        /// edge's end has an absolute signed area below tolerance. It returns true when the outline
        /// falls to 2 edges or fewer and is cleared, or when a non-Line edge is met; otherwise it
        /// returns false, even if vertices were removed.
        /// </summary>
        public bool RemoveCollinearVertices(double tolerance)
        {
            ClearSplitParts();
            bool removed = false;
            // index is not advanced after a merge, so the longer edge is checked again against its
            // new neighbour. Example: edges (0,0)-(1,0) and (1,0)-(2,0) give zero area, so the
            // first becomes (0,0)-(2,0) and the second is removed.
            for (int index = 0; index < GetListaLineaArco().Count && GetListaLineaArco().Count > 2;)
            {
                int next = ((index + 1) % GetListaLineaArco().Count);
                if (Math.Abs(Triangle.SignedArea(GetListaLineaArco()[index].Start(), GetListaLineaArco()[index].End(),
                    GetListaLineaArco()[next].End())) < tolerance)
                {
                    if (!(GetListaLineaArco()[index] is Line))
                    {
                        return true;
                    }
                    (GetListaLineaArco()[index] as Line).SetEnd(
                        GetListaLineaArco()[((index + 1) % GetListaLineaArco().Count)].End());
                    // When index is the last edge, next is 0. Removing edge 0 shifts every index
                    // down, so index equals the new count and the loop ends.
                    GetListaLineaArco().RemoveAt(next);
                    removed = true;
                }
                else
                {
                    index++;
                }
            }
            if (GetListaLineaArco().Count <= 2)
            {
                Clear();
                return true;
            }
            // Bounds are refreshed once, at the end, rather than after each removal.
            if (removed)
            {
                UpdateElementBounds();
                UpdateBounds();
            }
            return false;
        }
        /// <summary>
        /// Hides the base Clear with new, so split parts are dropped only when Clear is called
        /// through a Polygon reference.
        /// </summary>
        public new void Clear()
        {
            ClearSplitParts();
            base.Clear();
        }
        /// <summary>
        /// Undoes crossings by reversing vertex runs: for each pair of non-adjacent edges that
        /// cross, the vertices between them are reversed, which reconnects the four endpoints.
        /// Passes repeat until one makes no change, at most 30. The result is false if the last
        /// pass still changed something.
        /// </summary>
        private bool RemoveSelfIntersections()
        {
            bool changed = true;
            int passes = 0;
            List<PuntoDueD> intersections = new List<PuntoDueD>();
            while (changed && passes < 30)
            {
                passes++;
                changed = false;
                for (int first = 0; first < GetListaLineaArco().Count; first++)
                {
                    for (int second = first + 2; second < GetListaLineaArco().Count; second++)
                    {
                        // Edge 0 and the last edge share vertex 0, so they are adjacent and
                        // skipped, just as first and first + 1 are.
                        if (first == 0 && second == GetListaLineaArco().Count - 1)
                        {
                            continue;
                        }
                        // The cheap bounds test runs first, so Intersect is called only for edges
                        // whose boxes meet. It relies on GetElementBounds, which MoveVertex keeps
                        // current during the swaps.
                        if (!GetElementBounds()[first].Intersects(GetElementBounds()[second]) || !GetListaLineaArco()[first].Intersect(GetListaLineaArco()[second], intersections))
                        {
                            continue;
                        }
                        // Vertices first + 1 to second are reversed by swapping inward from both
                        // ends. Example: first 1 and second 4 swap vertices 2 and 4, then 3 with
                        // itself, so edge 1 now ends at old vertex 4 and edge 4 starts at old
                        // vertex 2.
                        int from = first + 1;
                        int to = second;
                        int half = (to - from) / 2;
                        for (int step = 0; step <= half; step++)
                        {
                            SwapVertices(from + step, to - step);
                        }
                        changed = true;
                    }
                }
            }
            UpdateBounds();
            return !changed;
        }
        ~Polygon()
        {
        }
        /// <summary>
        /// Clockwise means negative signed area, so an outline with zero area is not clockwise.
        /// </summary>
        public bool IsClockwise()
        {
            return SignedArea() < 0d;
        }

        /// <summary>
        /// Shoelace sum over the edges. A counterclockwise unit square (0,0), (1,0), (1,1), (0,1)
        /// adds 0, 1, 1 and 0, giving 1. Only edge endpoints are used.
        /// </summary>
        public double SignedArea()
        {
            double area = 0;
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD start = GetListaLineaArco()[index].Start();
                PuntoDueD end = GetListaLineaArco()[index].End();
                area += start.X * end.Y - end.X * start.Y;
            }
            return area / 2d;
        }
        /// <summary>
        /// Rebuilds an outline with at least 4 edges. It starts from the convex hull, inserts every
        /// vertex through OutlineBuilder, and lets RemoveSelfIntersections undo any crossings left.
        /// With fewer than 4 edges it returns true and changes nothing.
        /// </summary>
        public bool Untangle()
        {
            if (GetListaLineaArco().Count >= 4)
            {
                PointList points = new PointList();
                CollectVertices(points);
                PointList hull = new PointList();
                hull.SetToConvexHull(points);
                // The hull is closed by repeating its first point before OutlineBuilder receives
                // it.
                hull.AddCopy(hull[0]);
                Box bounds = new Box();
                hull.GetBounds(bounds);
                // Points are sorted by distance from the centre of the hull's bounding box and
                // reversed, then taken from the end of the list one at a time.
                points.SortByDistanceFrom(bounds.GetCenter());
                points.Reverse();
                OutlineBuilder merger = new OutlineBuilder();
                merger.StartFromHull(hull);
                while (points.Count > 0)
                {
                    merger.InsertPoint(points.TakeAt(points.Count - 1));
                }
                merger.Close();
                merger.GetOutline(points);
                // The last outline point is dropped because SetEdgesFromPoints adds the closing
                // edge back to the first point itself.
                points.RemoveAt(points.Count - 1);
                SetEdgesFromPoints(points);
                UpdateElementBounds();
                if (!IsClockwise())
                {
                    Reverse();
                }
                UpdateBounds();
                if (!RemoveSelfIntersections())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Unsigned area, the same for either orientation.
        /// </summary>
        public double Area()
        {
            return Math.Abs(SignedArea());
        }
        /// <summary>
        /// Drops the split tree; only SplitIntoConvexParts builds it again.
        /// </summary>
        public void ClearSplitParts()
        {
            firstPart = null;
            secondPart = null;
        }
        /// <summary>
        /// Scales the outline, then each split part, about the same center, so the parts stay
        /// aligned with the outline.
        /// </summary>
        public override void Scale(double angle, PuntoDueD center)
        {
            base.Scale(angle, center);
            if (firstPart != null)
            {
                firstPart.Scale(angle, center);
            }
            if (secondPart != null)
            {
                secondPart.Scale(angle, center);
            }
        }
        /// <summary>
        /// Returns the index of the vertex with the smallest X; the &gt;= test keeps the earliest
        /// vertex among equal X values. Fewer than 2 edges give 0.
        /// </summary>
        public int FindLeftmostVertex()
        {
            if (GetListaLineaArco().Count < 2)
            {
                return 0;
            }
            int leftmost = 0;
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                if (GetListaLineaArco()[index].Start().X >= GetListaLineaArco()[leftmost].Start().X)
                {
                    continue;
                }
                leftmost = index;
            }
            return leftmost;
        }
        /// <summary>
        /// Moves the outline, then each split part, by the same offset.
        /// </summary>
        public override void Translate(Vector offset)
        {
            base.Translate(offset);
            if (firstPart != null)
            {
                firstPart.Translate(offset);
            }
            if (secondPart != null)
            {
                secondPart.Translate(offset);
            }
        }
        /// <summary>
        /// Area-weighted centroid: each edge adds its cross term times its summed coordinates, and
        /// the sums are divided by 6 times the signed area. Example: square (0,0), (2,0), (2,2),
        /// (0,2) has cross terms 0, 4, 4, 0, area 4 and an X sum of 24, so X is 24 / 24 = 1, and
        /// likewise Y. Zero area gives infinite or NaN coordinates.
        /// </summary>
        public PuntoDueD GetCentroid()
        {
            PuntoDueD centroid = new PuntoDueD(0, 0, false);
            double area = 0;
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD start = GetListaLineaArco()[index].Start();
                PuntoDueD end = GetListaLineaArco()[index].End();
                centroid.X += (start.X + end.X)*(start.X*end.Y - end.X*start.Y);
                centroid.Y += (start.Y + end.Y)*(start.X*end.Y - end.X*start.Y);
                area += start.X*end.Y - end.X*start.Y;
            }
            area /= 2d;
            centroid.X /= 6*area;
            centroid.Y /= 6*area;
            return centroid;
        }
        /// <summary>
        /// Mirrors the outline, then each split part, about the same axis.
        /// </summary>
        public override void Mirror(Line axis)
        {
            base.Mirror(axis);
            if (firstPart != null)
            {
                firstPart.Mirror(axis);
            }
            if (secondPart != null)
            {
                secondPart.Mirror(axis);
            }
        }
        /// <summary>
        /// Splits the outline recursively along diagonals from concave vertices into a tree of
        /// parts, whose leaves CollectConvexParts reads. Fewer than 4 edges, or no concave vertex,
        /// count as done and return true. It returns false when concave vertices exist but no
        /// diagonal can be grown in either direction.
        /// </summary>
        public bool SplitIntoConvexParts()
        {
            firstPart = null;
            secondPart = null;
            int count = GetListaLineaArco().Count;
            if (count < 4)
            {
                return true;
            }
            bool hasConcave = false;
            for (int index = 0; index < count; index++)
            {
                if (IsConcaveVertex(index))
                {
                    hasConcave = true;
                    // The first candidate diagonal skips exactly one vertex.
                    int end = index + 2;
                    bool extending = true;
                    while (extending)
                    {
                        // The part is grown while the three turns around its closing edge keep the
                        // same sense and the diagonal still passes the check in IsValidDiagonal(index,
                        // end). The first failure steps end back to the last accepted vertex.
                        if (Triangle.TurnsClockwise(GetVertex(end - 2), GetVertex(end - 1), GetVertex(end)) &&
                            Triangle.TurnsClockwise(GetVertex(end - 1), GetVertex(end), GetVertex(index)) &&
                            Triangle.TurnsClockwise(GetVertex(end), GetVertex(index), GetVertex(index + 1)) && IsValidDiagonal(index, end))
                        {
                            end++;
                        }
                        else
                        {
                            end--;
                            extending = false;
                        }
                    }
                    // If even the first candidate fails, end falls back to index + 1, which is an
                    // edge rather than a diagonal, and the next concave vertex is tried.
                    if (end >= index + 2)
                    {
                        // The & operator evaluates both sides, so both parts are split further
                        // even after a failed step; the result is true only if every step
                        // succeeded.
                        bool result = SplitAt(index, end, ref firstPart, ref secondPart) & GetFirstPart().SplitIntoConvexParts();
                        return result & GetSecondPart().SplitIntoConvexParts();
                    }
                }
            }
            if (!hasConcave)
            {
                return true;
            }
            // Second pass, run backwards with the turn tests inverted, grows end downwards.
            // Indices run from 2 * count - 1 to count, the same vertices shifted by one turn, so
            // index - 2 and below stay non-negative for GetVertex.
            for (int index = 2*count - 1; index >= count; index--)
            {
                if (IsConcaveVertex(index))
                {
                    hasConcave = true;
                    int end = index - 2;
                    bool extending = true;
                    while (extending)
                    {
                        if (!Triangle.TurnsClockwise(GetVertex(end + 2), GetVertex(end + 1), GetVertex(end)) &&
                            !Triangle.TurnsClockwise(GetVertex(end + 1), GetVertex(end), GetVertex(index)) &&
                            !Triangle.TurnsClockwise(GetVertex(end), GetVertex(index), GetVertex(index - 1)) && IsValidDiagonal(index, end))
                        {
                            end--;
                        }
                        else
                        {
                            end++;
                            extending = false;
                        }
                    }
                    // As in the forward pass, end must have stepped at least two vertices away for
                    // a real diagonal.
                    if (end <= index - 2)
                    {
                        bool result = SplitAt(index, end, ref firstPart, ref secondPart) & GetFirstPart().SplitIntoConvexParts();
                        return result & GetSecondPart().SplitIntoConvexParts();
                    }
                }
            }
            // Reached only when concave vertices exist and no split could be made.
            return false;
        }
        /// <summary>
        /// Reflects the outline, then each split part, through the same point.
        /// </summary>
        public override void ReflectThrough(PuntoDueD point)
        {
            base.ReflectThrough(point);
            if (firstPart != null)
            {
                firstPart.ReflectThrough(point);
            }
            if (secondPart != null)
            {
                secondPart.ReflectThrough(point);
            }
        }
        /// <summary>
        /// Default corner cut, with minAngle 144 and ratio 0.8.
        /// </summary>
        public void CutCorners()
        {
            CutCorners(144d, 0.8d);
        }
        /// <summary>
        /// Rotates the outline, then each split part, about the same center.
        /// </summary>
        public override void Rotate(double angle, PuntoDueD center)
        {
            base.Rotate(angle, center);
            if (firstPart != null)
            {
                firstPart.Rotate(angle, center);
            }
            if (secondPart != null)
            {
                secondPart.Rotate(angle, center);
            }
        }
        /// <summary>
        /// Fewer than 4 edges count as convex; otherwise the outline is convex when
        /// FindConcaveVertex finds no concave corner.
        /// </summary>
        public bool IsConvex()
        {
            if (GetListaLineaArco().Count < 4)
            {
                return true;
            }
            int index = 0;
            return !FindConcaveVertex(ref index);
        }
    }
}
