using System.Collections.Generic;
using System;


namespace OffsetPath
{
    public class ClassN : OffsetProfilo2D
    {

        private ClassN firstPart;

        private ClassN secondPart;

        /// <summary>
        /// Orders sweep entries by the X of the end corner of their bounds. Equal X compares as
        /// equal, so List.Sort may leave such entries in any order.
        /// </summary>
        public class ah : IComparer<al>
        {

            public int Compare(al L1, al L2)
            {
                if (L1 == L2)
                {
                    return 0;
                }
                if (L1.c.GetEndPnt().X > L2.c.GetEndPnt().X)
                {
                    return 1;
                }
                if (L1.c.GetEndPnt().X == L2.c.GetEndPnt().X)
                {
                    return 0;
                }
                return -1;

            }

        }
        public class al
        {
            public ForseLineaClassA b1;

            public ClassAb c;
            public bool a = true;
        }

        public ClassN() : base()
        {
        }

        public ClassN(ClassN source) : base()
        {
            MethodB(source);
        }

        /// <summary>
        /// Arcs are replaced by their chord line, because all polygon operations here assume
        /// straight edges.
        /// </summary>
        public ClassN(OffsetProfilo2D profile) : base()
        {
            e();
            for (int index = 0; index < profile.GetListaLineaArco().Count; index++)
            {
                if (profile.GetListaLineaArco()[index] is ForseLineaClassA)
                {
                    GetListaLineaArco().Add(new ForseLineaClassA(profile.GetListaLineaArco()[index] as ForseLineaClassA));
                }
                else
                {
                    ForseArco2ClassQ arc = profile.GetListaLineaArco()[index] as ForseArco2ClassQ;
                    GetListaLineaArco().Add(new ForseLineaClassA(arc.GetLinea()));
                }
            }
            ab();
            y();
        }
        public ClassN(List<PuntoDueD> points, bool fixShape)
        {
            firstPart = null;
            secondPart = null;
            MathodA1(points, fixShape);
        }
        public void MathodA1(ClassG target)
        {
            ClassAq points = new ClassAq();
            MethodB(points);
            points.a(target);
        }
        public bool MathodA1(ClassN source)
        {
            e();
            ClassAq points = new ClassAq();
            source.MethodB(points);
            ClassAq copy = new ClassAq();
            copy.b(points);
            return MathodA1(copy, false);
        }
        /// <summary>
        /// Collects the convex leaves of the split tree, or this outline itself if it was never
        /// split.
        /// </summary>
        public void MathodA1(List<ClassN> parts)
        {
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                GetFirstPart().MathodA1(parts);
                GetSecondPart().MathodA1(parts);
                return;
            }
            parts.Add(this);
        }
        public void MathodA1(OffsetProfilo2D profile)
        {
            e();
            for (int index = 0; index < profile.GetListaLineaArco().Count; index++)
            {
                if (profile.GetListaLineaArco()[index] is ForseLineaClassA)
                {
                    GetListaLineaArco().Add(new ForseLineaClassA(profile.GetListaLineaArco()[index] as ForseLineaClassA));
                }
                else
                {
                    GetListaLineaArco().Add(new ForseLineaClassA((profile.GetListaLineaArco()[index] as ForseArco2ClassQ).GetLinea()));
                }
            }
            ab();
            y();
        }
        public void MathodA1(List<PuntoDueD> points)
        {
            GetListaLineaArco().Clear();
            for (int index = 0; index < points.Count; index++)
            {
                int next = index + 1;
                if (next == points.Count)
                {
                    next = 0;
                }
                GetListaLineaArco().Add(new ForseLineaClassA(points[index], points[next]));
            }
        }
        public void MathodA1(double angle)
        {
            GetStartPoint(angle, q());
        }
        private PuntoDueD GetVertex(int index)
        {
            if (GetListaLineaArco().Count == 0)
            {
                return new PuntoDueD();
            }
            return GetListaLineaArco()[index % GetListaLineaArco().Count].h();
        }
        private bool FindConcaveVertex(ref int vertexIndex)
        {
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                if (MethodB(index))
                {
                    vertexIndex = index;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rotating calipers on a convex outline: four support lines start at the extreme vertices
        /// and rotate together by the smallest angle to the next edge. The smallest width × height
        /// seen is kept. Concave outlines are handled by a copy, which rebuilds the outline first.
        /// </summary>
        public void MathodA1(ForseLineaClassA frame, ref double frameHeight)
        {
            if (GetListaLineaArco().Count == 0)
            {
                return;
            }
            if (!t())
            {
                ClassN copy = new ClassN();
                copy.MathodA1(this);
                copy.MathodA1(frame, ref frameHeight);
                return;
            }
            int bottomIndex = 0;
            int topIndex = 0;
            int leftIndex = 0;
            int rightIndex = 0;
            double minY = GetListaLineaArco()[0].h().Y;
            double maxY = minY;
            double minX = GetListaLineaArco()[0].h().X;
            double maxX = minX;
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD vertex = GetListaLineaArco()[index].h();
                // Uses else-if, so on the first vertex only one of min and max Y can update. This
                // is harmless because both start at vertex 0.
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
            double rotated = 0;
            // Starts close to double.MaxValue, so the first computed rectangle always replaces it.
            double bestArea = 1.7E+308;
            ForseLineaClassA bottomCaliper = new ForseLineaClassA(GetListaLineaArco()[bottomIndex].h(),
                new ClassAtPuntoIncrementale(-1, 0));
            ForseLineaClassA topCaliper = new ForseLineaClassA(GetListaLineaArco()[topIndex].h(),
                new ClassAtPuntoIncrementale(1, 0));
            ForseLineaClassA leftCaliper = new ForseLineaClassA(GetListaLineaArco()[leftIndex].h(),
                new ClassAtPuntoIncrementale(0, 1));
            ForseLineaClassA rightCaliper = new ForseLineaClassA(GetListaLineaArco()[rightIndex].h(),
                new ClassAtPuntoIncrementale(0, -1));
            // Stops after the calipers have turned through the angle in ClassK.s in total. Indices
            // keep growing and are wrapped with % count when used.
            while (rotated < ClassK.s)
            {
                int count = GetListaLineaArco().Count;
                double bottomAngle = bottomCaliper.b.c((GetListaLineaArco()[bottomIndex % count] as ForseLineaClassA).b);
                double topAngle = topCaliper.b.c((GetListaLineaArco()[topIndex % count] as ForseLineaClassA).b);
                double leftAngle = leftCaliper.b.c((GetListaLineaArco()[leftIndex % count] as ForseLineaClassA).b);
                double rightAngle = rightCaliper.b.c((GetListaLineaArco()[rightIndex % count] as ForseLineaClassA).b);
                double step;
                if (bottomAngle < topAngle && bottomAngle < leftAngle && bottomAngle < rightAngle)
                {
                    step = bottomAngle;
                    bottomIndex++;
                    bottomCaliper.a = GetListaLineaArco()[bottomIndex % GetListaLineaArco().Count].h();
                }
                else if (topAngle < leftAngle && topAngle < rightAngle)
                {
                    step = topAngle;
                    topIndex++;
                    topCaliper.a = GetListaLineaArco()[topIndex % GetListaLineaArco().Count].h();
                }
                else if (leftAngle < rightAngle)
                {
                    step = leftAngle;
                    leftIndex++;
                    leftCaliper.a = GetListaLineaArco()[leftIndex % GetListaLineaArco().Count].h();
                }
                else
                {

                    step = rightAngle;
                    rightIndex++;
                    rightCaliper.a = GetListaLineaArco()[rightIndex % GetListaLineaArco().Count].h();
                }
                rotated += step;
                // The rotation is 1e-8 rad short of the exact edge angle, so the caliper does not
                // end up exactly parallel to the edge. An exact match could give a zero angle
                // again on the next step and stall the loop.
                step -= 1E-08;
                bottomCaliper.b.MethodB(step);
                topCaliper.b.MethodB(step);
                leftCaliper.b.MethodB(step);
                rightCaliper.b.MethodB(step);
                double height = bottomCaliper.e(topCaliper.a);
                double width = leftCaliper.e(rightCaliper.a);
                double area = height * width;
                // Only a strictly smaller area replaces the result, so on ties the first rectangle
                // found wins.
                if (!(area < bestArea))
                {
                    continue;
                }
                bestArea = area;
                frame.c(bottomCaliper);
                frame.a.MethodA(rightCaliper);
                frame.b.MethodA(width);
                frameHeight = height;
            }
        }
        /// <summary>
        /// Builds a closed outline from at least 3 points and forces clockwise winding. With
        /// fixShape, a self-intersecting result is reordered, and false is returned if that fails.
        /// </summary>
        public bool MathodA1(List<PuntoDueD> points, bool fixShape)
        {
            firstPart = null;
            secondPart = null;
            if (points.Count < 3)
            {
                return false;
            }
            MathodA1(points);
            ab();
            if (!j())
            {
                aa();
            }
            y();
            return !fixShape || !u() || l();
        }
        /// <summary>
        /// Separating axis test. Every edge normal of both outlines is a candidate axis. Returns
        /// false as soon as the projections overlap on any axis. On success, separation holds the
        /// shortest push along an axis, scaled by 1.001 so the shapes end up just clear of each
        /// other.
        /// </summary>
        public bool MathodA1(ClassN other, ClassAtPuntoIncrementale separation)
        {
            if (GetListaLineaArco().Count < 2 || other.GetListaLineaArco().Count < 2)
            {
                return false;
            }
            if (!am.e(other.z()))
            {
                return false;
            }
            // Split (concave) outlines are tested part by part. When both parts collide, their two
            // push vectors are combined.
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                ClassAtPuntoIncrementale firstVector = new ClassAtPuntoIncrementale();
                ClassAtPuntoIncrementale secondVector = new ClassAtPuntoIncrementale();
                bool firstFound = GetFirstPart().MathodA1(other, firstVector);
                bool secondFound = GetSecondPart().MathodA1(other, secondVector);
                if (firstFound && secondFound)
                {
                    separation.f(ClassAtPuntoIncrementale.MethodB(firstVector, secondVector));
                }
                else if (firstFound)
                {
                    separation.f(firstVector);
                }
                else if (secondFound)
                {
                    separation.f(secondVector);
                }
                if (!firstFound)
                {
                    return secondFound;
                }
                return true;
            }
            // When only the other outline is split, the roles are swapped, and the resulting
            // vector is reversed so it still pushes this outline.
            if (other.GetFirstPart() != null && other.GetSecondPart() != null)
            {
                bool found = other.MathodA1(this, separation);
                if (found)
                {
                    separation.d();
                }
                return found;
            }
            ClassAj ownRange = new ClassAj();
            ClassAj otherRange = new ClassAj();
            ForseLineaClassA edge = new ForseLineaClassA();
            bool hasResult = false;
            for (int index = 0; index < GetListaLineaArco().Count + other.GetListaLineaArco().Count; index++)
            {
                if (index < GetListaLineaArco().Count)
                {
                    edge.MethodA(GetVertex(index), GetVertex(index + 1));
                }
                else
                {
                    edge.MethodA(other.GetVertex(index - GetListaLineaArco().Count),
                        other.GetVertex(index - GetListaLineaArco().Count + 1));
                }
                edge.b.MethodB();
                edge.b.MethodA();
                l(edge.b, ownRange);
                other.l(edge.b, otherRange);
                // This projection lies before the other one on this axis. The gap otherRange.a -
                // ownRange.b is kept only when it is the smallest so far.
                if (ownRange.b < otherRange.a && ownRange.a > otherRange.a)
                {
                    if (hasResult && !(otherRange.a - ownRange.b < separation.c()))
                    {
                        continue;
                    }
                    separation.f(edge.b);
                    separation.MethodA(otherRange.a - ownRange.b);
                    separation.d(1.001);
                    hasResult = true;
                }
                else
                {
                    if (otherRange.b >= ownRange.a || otherRange.a <= ownRange.a)
                    {
                        return false;
                    }
                    if (hasResult && !(ownRange.a - otherRange.b < separation.c()))
                    {
                        continue;
                    }
                    separation.f(edge.b);
                    separation.MethodA((double) (ownRange.a - otherRange.b));
                    separation.d();
                    separation.d(1.001);
                    hasResult = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes sharp corners. Where two edges meet at an angle below minAngle (converted by
        /// ClassK.u), or within that margin of ClassK.ad, the corner is cut. The corner vertex
        /// moves back along the incoming edge by ratio, and a new vertex is placed at 1-ratio along
        /// the outgoing edge.
        /// </summary>
        public void MathodA1(double minAngle, double ratio)
        {
            double threshold = minAngle * ClassK.u;
            int index = 0;
            if (GetListaLineaArco().Count < 3)
            {
                return;
            }
            int count = GetListaLineaArco().Count;
            int checkedCount = 0;
            while (checkedCount < count)
            {
                ClasseBaseLineaArcoClassAf current = GetListaLineaArco()[index % GetListaLineaArco().Count];
                ClasseBaseLineaArcoClassAf next = GetListaLineaArco()[(index + 1) % GetListaLineaArco().Count];
                ForseLineaClassA currentLine = new ForseLineaClassA(current.h(), current.i());
                ForseLineaClassA nextLine = new ForseLineaClassA(next.h(), next.i());
                ClassAtPuntoIncrementale reversed = new ClassAtPuntoIncrementale(currentLine.b);
                reversed.d();
                double angle = nextLine.b.c(reversed);
                if (angle < threshold || angle > ClassK.ad - threshold)
                {
                    MoveVertex(currentLine.c(ratio), index + 1);
                    InsertVertex(index + 2, nextLine.c((1d - ratio)));
                    count++;
                    index += 2;
                    // A cut adds a vertex and changes its neighbours, so the count of corners
                    // checked in a row restarts. The loop ends only after a full lap with no cut.
                    checkedCount = 0;
                }
                else
                {
                    index++;
                    checkedCount++;
                }
                if (index >= count)
                {
                    index = 0;
                }
            }
            y();
            if (GetFirstPart() != null && GetSecondPart() != null)
            {
                r();
            }
        }
        private void SwapVertices(int first, int second)
        {
            PuntoDueD firstVertex = GetVertex(first);
            MoveVertex(GetVertex(second), first);
            MoveVertex(firstVertex, second);
        }
        /// <summary>
        /// Inserts point before vertex index and keeps the edge-bounds list w() in step with the
        /// edges. Nothing is inserted when the previous item is not a line.
        /// </summary>
        private void InsertVertex(int index, PuntoDueD point)
        {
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
            ForseLineaClassA line = new ForseLineaClassA(point, GetListaLineaArco()[index].h());
            ClassAb bounds = new ClassAb();
            line.f(bounds);
            ClasseBaseLineaArcoClassAf previousItem = GetListaLineaArco()[previous];
            if (previousItem is ForseLineaClassA)
            {
                ForseLineaClassA previousLine = previousItem as ForseLineaClassA;
                previousLine.d(point);
                previousLine.f(w()[previous]);
                GetListaLineaArco().Insert(index, line);
                w().Insert(index, bounds);
            }
        }
        /// <summary>
        /// Moves vertex index to point. Both the edge starting there and the previous edge, which
        /// ends there, are updated, along with their bounds.
        /// </summary>
        private void MoveVertex(PuntoDueD point, int index)
        {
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
            ClasseBaseLineaArcoClassAf currentItem = GetListaLineaArco()[index];
            if (currentItem is ForseLineaClassA)
            {
                ForseLineaClassA currentLine = currentItem as ForseLineaClassA;
                currentLine.MethodA(point, GetListaLineaArco()[next].h());
                currentLine.f(w()[index]);
                ClasseBaseLineaArcoClassAf previousItem = GetListaLineaArco()[previous];
                if (previousItem is ForseLineaClassA)
                {
                    ForseLineaClassA previousLine = previousItem as ForseLineaClassA;
                    previousLine.d(point);
                    previousLine.f(w()[previous]);
                }
            }
        }


        /// <summary>
        /// Builds a random outline from minCount..maxCount points inside bounds. Fails for fewer
        /// than 3 points or an empty range. The points go through the same fix-up as user input, so
        /// the result is not self-intersecting.
        /// </summary>
        public bool MathodA1(ClassAb bounds, int minCount, int maxCount)
        {
            e();
            if (minCount < 3)
            {
                return false;
            }
            if (minCount > maxCount)
            {
                return false;
            }
            int count = new ClassAm(minCount, maxCount).d();
            PuntoDueD point = new PuntoDueD();
            ClassAm xRange = new ClassAm(bounds.GetEndPnt().X, bounds.GetStartPoint().X);
            ClassAm yRange = new ClassAm(bounds.GetStartPoint().Y, bounds.GetEndPnt().Y);
            ClassAq points = new ClassAq();
            for (int index = 0; index < count; index++)
            {
                point.X = xRange.MethodA();
                point.Y = yRange.MethodA();
                points.a(point);
            }
            return MathodA1(points, true);
        }
        /// <summary>
        /// Blends from toward to by fraction (0 gives from, 1 gives to). The outline with fewer
        /// vertices always plays from. If the order is swapped, the fraction is flipped to keep the
        /// same direction.
        /// </summary>
        public bool MathodA1(ClassN from, ClassN to, double fraction)
        {
            int fromCount = from.ap.Count;
            int toCount = to.ap.Count;
            if (toCount < 3 || fromCount < 3)
            {
                return false;
            }
            if (fromCount > toCount)
            {
                return MathodA1(to, from, 1d - fraction);
            }
            ClassAq points = new ClassAq();
            // Both outlines are walked from their leftmost vertex, so vertex pairs line up roughly
            // the same way on both.
            int fromStart = from.p();
            for (int index = 0; index < from.GetListaLineaArco().Count; index++)
            {
                PuntoDueD vertex = new PuntoDueD();
                vertex.e(from.GetListaLineaArco()[(index + fromStart) % from.GetListaLineaArco().Count].h());
                points.Add(vertex);
            }
            int missing = toCount - fromCount;
            int added = 0;
            int position = 0;
            // Midpoints are inserted on alternate edges until the vertex counts match. For
            // example, 4 → 6 inserts after vertex 0 and after the old vertex 1, then wraps to the
            // start when the end is reached.
            while (added < missing)
            {
                ForseLineaClassA segment = new ForseLineaClassA(points[position], points[position + 1]);
                PuntoDueD middle = new PuntoDueD();
                middle = segment.p();
                points.Insert(position + 1, middle);
                position += 2;
                added++;
                if (position > points.Count - 2)
                {
                    position = 0;
                }
            }
            int toStart = to.p();
            for (int index = 0; index < toCount; index++)
            {
                ClassAtPuntoIncrementale shift = new ClassAtPuntoIncrementale(points[index],
                    to.GetListaLineaArco()[(toStart + index) % to.GetListaLineaArco().Count].h());
                shift.d(fraction);
                points[index].p(shift);
            }
            return MathodA1(points, false);
        }
        public void MathodA1(ClassN other, List<ClassC> results, ClassAg options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            MethodA(other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new ClassC(shapes[index]));
            }
        }
        public bool MathodA1(PuntoDueD center, double radius, int sides)
        {
            e();
            if (radius == 0 || sides < 3)
            {
                return false;
            }
            double step = ClassK.ad / sides;
            ClassAtPuntoIncrementale radiusVector = new ClassAtPuntoIncrementale(0, radius);
            ForseLineaClassA spoke = new ForseLineaClassA(center, radiusVector);
            ClassAq points = new ClassAq();
            for (int index = 0; index < sides; index++)
            {
                PuntoDueD vertex = new PuntoDueD();
                vertex.e(spoke.i());
                points.Add(vertex);
                spoke.b.MethodB(step);
            }
            return MathodA1(points, false);
        }
        /// <summary>
        /// Closest-edge search between two outlines using a sweep over candidates. Only edges whose
        /// bounds touch the other outline are paired, always one own edge with one other edge, and
        /// only while they overlap in X after sorting. Both outlines need an up-to-date w() list
        /// with one entry per edge, or the search fails.
        /// </summary>
        public bool MathodA1(ClassN other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            ClassAb otherBounds = other.z();
            if (!z().MethodB(otherBounds))
            {
                return false;
            }
            int ownCount = GetListaLineaArco().Count;
            if (ownCount != w().Count)
            {
                return false;
            }
            int otherCount = other.GetListaLineaArco().Count;
            if (otherCount != other.w().Count)
            {
                return false;
            }
            List<al> candidates = new List<al>();
            int index;
            for (index = 0; index < ownCount; index++)
            {
                if (w()[index].MethodB(otherBounds))
                {
                    al entry = new al();
                    entry.b1 = GetListaLineaArco()[index] as ForseLineaClassA;
                    entry.c = w()[index];
                    entry.a = true;
                    al item = entry;
                    candidates.Add(item);
                }
            }
            for (int otherIndex = 0; otherIndex < otherCount; otherIndex++)
            {
                if (other.w()[otherIndex].i(z()))
                {
                    al entry = new al();
                    entry.b1 = other.GetListaLineaArco()[otherIndex] as ForseLineaClassA;
                    entry.c = other.w()[otherIndex];
                    entry.a = false;
                    al item = entry;
                    candidates.Add(item);
                }
            }
            ah comparer = new ah();
            candidates.Sort(comparer);
            bool found = false;
            for (int current = 0; current < candidates.Count; current++)
            {
                int next = current + 1;
                double limit = candidates[current].c.o();
                while (next < candidates.Count && candidates[next].c.e() < limit)
                {
                    double candidateDistance = 0;
                    PuntoDueD candidateOwn = new PuntoDueD();
                    PuntoDueD candidateOther = new PuntoDueD();
                    bool hit = false;
                    if (candidates[current].a)
                    {
                        if (!candidates[next].a && candidates[current].b1.MethodA(candidates[next].b1, ref candidateDistance, candidateOwn, candidateOther))
                        {
                            hit = true;
                        }
                    }
                    else if (candidates[next].a && candidates[next].b1.MethodA(candidates[current].b1, ref candidateDistance, candidateOwn, candidateOther))
                    {
                        hit = true;
                    }
                    if (hit && (candidateDistance < distance || !found))
                    {
                        found = true;
                        distance = candidateDistance;
                        ownPoint.e(candidateOwn);
                        otherPoint.e(candidateOther);
                        // A zero distance cannot be improved on, so both indices are pushed past
                        // the end to leave the search early.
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
        /// Cuts the outline along vertex start to vertex end. The first part runs start..end and
        /// the second end..start around the ring. Indices are raised by the vertex count so each
        /// loop runs forward.
        /// </summary>
        private bool SplitAt(int start, int end, ref ClassN first, ref ClassN second)
        {
            first = new ClassN();
            second = new ClassN();
            while (end < start)
            {
                end += GetListaLineaArco().Count;
            }
            ClassAq firstPoints = new ClassAq();
            for (int index = start; index <= end; index++)
            {
                firstPoints.Add(GetVertex(index));
            }
            bool firstBuilt = first.MathodA1(firstPoints, false);
            while (start < end)
            {
                start += GetListaLineaArco().Count;
            }
            ClassAq secondPoints = new ClassAq();
            for (int index = end; index <= start; index++)
            {
                secondPoints.Add(GetVertex(index));
            }
            bool secondBuilt = second.MathodA1(secondPoints, false);
            if (firstBuilt)
            {
                return secondBuilt;
            }
            return false;
        }

        private ClassN GetSecondPart()
        {
            return secondPart;
        }
        public void MethodB(List<PuntoDueD> points)
        {
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                points.Add(GetListaLineaArco()[index].h());
            }
        }
        public void MethodB(ClassN source)
        {
            e();
            MethodA(source);
            if (source.GetFirstPart() != null)
            {
                firstPart = new ClassN();
                firstPart.MethodB(source.GetFirstPart());
            }
            if (source.GetSecondPart() != null)
            {
                secondPart = new ClassN();
                secondPart.MethodB(source.GetSecondPart());
            }
        }
        /// <summary>
        /// Offsets every edge by distance along its normal. The normal side follows the winding, so
        /// a positive distance moves outward on both windings. The edges are then re-trimmed to
        /// meet their neighbours. Stops partway if an arc is met, leaving the outline partly
        /// offset.
        /// </summary>
        public void MethodB(double distance)
        {
            o();
            bool clockwise = j();
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                if (!(GetListaLineaArco()[index] is ForseLineaClassA))
                {
                    return;
                }
                ForseLineaClassA line = GetListaLineaArco()[index] as ForseLineaClassA;
                ClassAtPuntoIncrementale normal = new ClassAtPuntoIncrementale(line.b);
                if (clockwise)
                {
                    normal.e();
                }
                else
                {
                    normal.MethodB();
                }
                normal.MethodA(distance);
                line.p(normal);
            }
            // Each edge is joined with the next one, including last with first, so that the
            // shifted lines form a closed outline again.
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                ForseLineaClassA previousLine = GetListaLineaArco()[index - 1] as ForseLineaClassA;
                ForseLineaClassA currentLine = GetListaLineaArco()[index] as ForseLineaClassA;
                previousLine.MethodB(currentLine);
            }
            (GetListaLineaArco()[GetListaLineaArco().Count - 1] as ForseLineaClassA).MethodB(
                GetListaLineaArco()[0] as ForseLineaClassA);
            ab();
            y();
        }
        /// <summary>
        /// A vertex is concave when the next vertex is not on the expected side of the edge from
        /// the previous vertex. This relies on the winding set when the outline is built.
        /// </summary>
        public bool MethodB(int index)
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
            ForseLineaClassA edge = new ForseLineaClassA(GetVertex(previous), GetVertex(index));
            return !edge.MethodB(GetVertex(index + 1));
        }
        /// <summary>
        /// Tests whether the diagonal from vertex index to vertex other lies inside the corner at
        /// index, measured by angle from the outgoing edge, and crosses no edge. It is shortened to
        /// 0.99999 of its length so that touching the end vertex does not count as a crossing.
        /// </summary>
        public bool MethodB(int index, int other)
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
            ClassAtPuntoIncrementale toPrevious = new ClassAtPuntoIncrementale(GetVertex(index), GetVertex(previous));
            ClassAtPuntoIncrementale toNext = new ClassAtPuntoIncrementale(GetVertex(index), GetVertex(index + 1));
            ForseLineaClassA diagonal = new ForseLineaClassA(GetVertex(index), GetVertex(other));
            if (toNext.c(diagonal.b) < toNext.c(toPrevious))
            {
                diagonal.MethodB(0.99999);
                if (!MethodB(diagonal))
                {
                    return true;
                }
            }
            return false;
        }
        public void MethodB(ClassN other, List<ClassC> results, ClassAg options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            MethodB((OffsetProfilo2D) other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new ClassC(shapes[index]));
            }
        }
        /// <summary>
        /// Same sweep as the previous overload but with the other bounds test (h) and the other
        /// edge-pair query (MethodB). distance must hold a starting value, and it is replaced only
        /// when a closer pair is found.
        /// </summary>
        public bool MethodB(ClassN other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            ClassAb otherBounds = other.z();
            if (!z().h(otherBounds))
            {
                return false;
            }
            int ownCount = GetListaLineaArco().Count;
            if (ownCount != w().Count)
            {
                return false;
            }
            int otherCount = other.GetListaLineaArco().Count;
            if (otherCount != other.w().Count)
            {
                return false;
            }
            List<al> candidates = new List<al>();
            int index;
            for (index = 0; index < ownCount; index++)
            {
                if (w()[index].h(otherBounds))
                {
                    al entry = new al();
                    entry.b1 = GetListaLineaArco()[index] as ForseLineaClassA;
                    entry.c = w()[index];
                    entry.a = true;
                    al item = entry;
                    candidates.Add(item);
                }
            }
            for (int otherIndex = 0; otherIndex < otherCount; otherIndex++)
            {
                if (other.w()[otherIndex].h(z()))
                {
                    al entry = new al();
                    entry.b1 = other.GetListaLineaArco()[otherIndex] as ForseLineaClassA;
                    entry.c = other.w()[otherIndex];
                    entry.a = false;
                    al item = entry;
                    candidates.Add(item);
                }
            }
            ah comparer = new ah();
            candidates.Sort(comparer);
            bool found = false;
            for (int current = 0; current < candidates.Count; current++)
            {
                int next = current + 1;
                double limit = candidates[current].c.o();
                while (next < candidates.Count && candidates[next].c.e() < limit)
                {
                    double candidateDistance = 0;
                    PuntoDueD candidateOwn = new PuntoDueD();
                    PuntoDueD candidateOther = new PuntoDueD();
                    bool hit = false;
                    if (candidates[current].a)
                    {
                        if (!candidates[next].a && candidates[current].b1.MethodB(candidates[next].b1, ref candidateDistance, candidateOwn, candidateOther))
                        {
                            hit = true;
                        }
                    }
                    else if (candidates[next].a && candidates[next].b1.MethodB(candidates[current].b1, ref candidateDistance, candidateOwn, candidateOther))
                    {
                        hit = true;
                    }
                    if (hit && (candidateDistance < distance || !found))
                    {
                        found = true;
                        distance = candidateDistance;
                        ownPoint.e(candidateOwn);
                        otherPoint.e(candidateOther);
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
        private ClassN GetFirstPart()
        {
            return firstPart;
        }
        public void MethodC(ClassN other)
        {
            ClassAtPuntoIncrementale separation = new ClassAtPuntoIncrementale();
            if (MathodA1(other, separation))
            {
                p(separation);
            }
        }
        public void MethodC(double angle)
        {
            o(angle, q());
        }
        public void MethodC(ClassN other, List<ClassC> results, ClassAg options)
        {
            List<PolygonalShape> shapes = new List<PolygonalShape>();
            MethodC((OffsetProfilo2D) other, shapes, options);
            for (int index = 0; index < shapes.Count; index++)
            {
                results.Add(new ClassC(shapes[index]));
            }
        }

        private bool HasDuplicateVertices()
        {
            for (int first = 0; first < GetListaLineaArco().Count; first++)
            {
                for (int second = first + 1; second < GetListaLineaArco().Count; second++)
                {
                    if (GetListaLineaArco()[first].h().MethodB(GetListaLineaArco()[second].h()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Merges runs of nearly collinear vertices whose triangle measure is below tolerance. If
        /// two or fewer edges remain, the outline is cleared and true is returned.
        /// </summary>
        public bool d(double tolerance)
        {
            o();
            bool removed = false;
            for (int index = 0; index < GetListaLineaArco().Count && GetListaLineaArco().Count > 2;)
            {
                int next = ((index + 1) % GetListaLineaArco().Count);
                if (Math.Abs(ClassAd.e(GetListaLineaArco()[index].h(), GetListaLineaArco()[index].i(),
                    GetListaLineaArco()[next].i())) < tolerance)
                {
                    if (!(GetListaLineaArco()[index] is ForseLineaClassA))
                    {
                        return true;
                    }
                    (GetListaLineaArco()[index] as ForseLineaClassA).d(
                        GetListaLineaArco()[((index + 1) % GetListaLineaArco().Count)].i());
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
                e();
                return true;
            }
            if (removed)
            {
                ab();
                y();
            }
            return false;
        }
        /// <summary>
        /// Dropping the split parts first keeps them from describing geometry that has just been
        /// cleared.
        /// </summary>
        public new void e()
        {
            o();
            base.e();
        }
        /// <summary>
        /// Untangles crossing edges by reversing the vertices between them (a 2-opt step). Adjacent
        /// edges and the last/first pair are skipped because they always share a vertex. Gives up
        /// after 30 passes and returns false if crossings remain.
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
                        if (first == 0 && second == GetListaLineaArco().Count - 1)
                        {
                            continue;
                        }
                        if (!w()[first].e(w()[second]) || !GetListaLineaArco()[first].MethodB(GetListaLineaArco()[second], intersections))
                        {
                            continue;
                        }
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
            y();
            return !changed;
        }
        ~ClassN()
        {
        }
        /// <summary>
        /// Shoelace sign: a negative signed area means clockwise winding.
        /// </summary>
        public bool j()
        {
            return k() < (double) 0f;
        }

        /// <summary>
        /// Signed shoelace area. For example, the unit square (0,0),(1,0),(1,1),(0,1)
        /// counter-clockwise gives +1.
        /// </summary>
        public double k()
        {
            double area = 0;
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD start = GetListaLineaArco()[index].h();
                PuntoDueD end = GetListaLineaArco()[index].i();
                area += start.X * end.Y - end.X * start.Y;
            }
            return area / (double) 2f;
        }
        /// <summary>
        /// Rebuilds a vertex order that does not self-intersect: the convex hull is taken, then the
        /// remaining points are merged back in. The duplicated closing point is dropped, and the
        /// outline is made clockwise before untangling.
        /// </summary>
        public bool l()
        {
            if (GetListaLineaArco().Count >= 4)
            {
                ClassAq points = new ClassAq();
                MethodB(points);
                ClassAq hull = new ClassAq();
                hull.b(points);
                hull.a(hull[0]);
                ClassAb bounds = new ClassAb();
                hull.a(bounds);
                points.c(bounds.MethodB());
                points.Reverse();
                ClassM merger = new ClassM();
                merger.MethodA(hull);
                while (points.Count > 0)
                {
                    merger.MethodA(points.a(points.Count - 1));
                }
                merger.MethodA();
                merger.MethodB(points);
                points.RemoveAt(points.Count - 1);
                MathodA1(points);
                ab();
                if (!j())
                {
                    aa();
                }
                y();
                if (!RemoveSelfIntersections())
                {
                    return false;
                }
            }
            return true;
        }
        public double n()
        {
            return Math.Abs(k());
        }
        public void o()
        {
            firstPart = null;
            secondPart = null;
        }
        public override void o(double angle, PuntoDueD center)
        {
            base.o(angle, center);
            if (firstPart != null)
            {
                firstPart.o(angle, center);
            }
            if (secondPart != null)
            {
                secondPart.o(angle, center);
            }
        }
        /// <summary>
        /// Index of the first vertex with the smallest X. Returns 0 when there are fewer than two
        /// edges.
        /// </summary>
        public int p()
        {
            if (GetListaLineaArco().Count < 2)
            {
                return 0;
            }
            int leftmost = 0;
            for (int index = 1; index < GetListaLineaArco().Count; index++)
            {
                if (GetListaLineaArco()[index].h().X >= GetListaLineaArco()[leftmost].h().X)
                {
                    continue;
                }
                leftmost = index;
            }
            return leftmost;
        }
        public override void p(ClassAtPuntoIncrementale offset)
        {
            base.p(offset);
            if (firstPart != null)
            {
                firstPart.p(offset);
            }
            if (secondPart != null)
            {
                secondPart.p(offset);
            }
        }
        /// <summary>
        /// Centroid of the polygon area from the shoelace terms. Divides by zero area, so
        /// degenerate outlines give non-finite coordinates.
        /// </summary>
        public PuntoDueD q()
        {
            PuntoDueD centroid = new PuntoDueD(0, 0, false);
            double area = 0;
            for (int index = 0; index < GetListaLineaArco().Count; index++)
            {
                PuntoDueD start = GetListaLineaArco()[index].h();
                PuntoDueD end = GetListaLineaArco()[index].i();
                centroid.X += (start.X + end.X)*(start.X*end.Y - end.X*start.Y);
                centroid.Y += (start.Y + end.Y)*(start.X*end.Y - end.X*start.Y);
                area += start.X*end.Y - end.X*start.Y;
            }
            area /= (double) 2f;
            centroid.X /= 6*area;
            centroid.Y /= 6*area;
            return centroid;
        }
        public override void q(ForseLineaClassA axis)
        {
            base.q(axis);
            if (firstPart != null)
            {
                firstPart.q(axis);
            }
            if (secondPart != null)
            {
                secondPart.q(axis);
            }
        }
        /// <summary>
        /// Splits the outline at a concave vertex into two sub-outlines along a diagonal, then
        /// recurses into each part until every leaf is convex or too small to split. Returns true
        /// only when every split succeeded. Any earlier split is discarded first.
        /// </summary>
        public bool r()
        {
            firstPart = null;
            secondPart = null;
            int count = GetListaLineaArco().Count;
            // Fewer than four vertices means a triangle or less, which can never be concave, so
            // there is nothing to split.
            if (count < 4)
            {
                return true;
            }
            bool hasConcave = false;
            for (int index = 0; index < count; index++)
            {
                if (MethodB(index))
                {
                    hasConcave = true;
                    // The diagonal starts two vertices ahead of the concave one, because the next
                    // vertex is already joined to it by an edge.
                    int end = index + 2;
                    bool extending = true;
                    while (extending)
                    {
                        // The part is grown while the three turns around its closing edge keep the
                        // same sense and the diagonal still passes the check in MethodB(index,
                        // end). The first failure steps end back to the last accepted vertex.
                        if (ClassAd.MethodA(GetVertex(end - 2), GetVertex(end - 1), GetVertex(end)) &&
                            ClassAd.MethodA(GetVertex(end - 1), GetVertex(end), GetVertex(index)) &&
                            ClassAd.MethodA(GetVertex(end), GetVertex(index), GetVertex(index + 1)) && MethodB(index, end))
                        {
                            end++;
                        }
                        else
                        {
                            end--;
                            extending = false;
                        }
                    }
                    // A split is only made when at least one extra vertex was accepted. Otherwise
                    // the search moves on to the next concave vertex.
                    if (end >= index + 2)
                    {
                        bool result = SplitAt(index, end, ref firstPart, ref secondPart) & GetFirstPart().r();
                        return result & GetSecondPart().r();
                    }
                }
            }
            if (!hasConcave)
            {
                return true;
            }
            // Second pass walks backwards over indices count..2*count-1 so that end can go down by
            // two without going negative. GetVertex wraps every index with modulo.
            for (int index = 2*count - 1; index >= count; index--)
            {
                if (MethodB(index))
                {
                    hasConcave = true;
                    int end = index - 2;
                    bool extending = true;
                    while (extending)
                    {
                        if (!ClassAd.MethodA(GetVertex(end + 2), GetVertex(end + 1), GetVertex(end)) &&
                            !ClassAd.MethodA(GetVertex(end + 1), GetVertex(end), GetVertex(index)) &&
                            !ClassAd.MethodA(GetVertex(end), GetVertex(index), GetVertex(index - 1)) && MethodB(index, end))
                        {
                            end--;
                        }
                        else
                        {
                            end++;
                            extending = false;
                        }
                    }
                    if (end <= index - 2)
                    {
                        bool result = SplitAt(index, end, ref firstPart, ref secondPart) & GetFirstPart().r();
                        return result & GetSecondPart().r();
                    }
                }
            }
            // Concave vertices exist but no diagonal could be formed in either direction, so the
            // split is reported as failed.
            return false;
        }
        public override void r(PuntoDueD point)
        {
            base.r(point);
            if (firstPart != null)
            {
                firstPart.r(point);
            }
            if (secondPart != null)
            {
                secondPart.r(point);
            }
        }
        public void s()
        {
            MathodA1(144d, 0.8d);
        }
        public override void GetStartPoint(double angle, PuntoDueD center)
        {
            base.GetStartPoint(angle, center);
            if (firstPart != null)
            {
                firstPart.GetStartPoint(angle, center);
            }
            if (secondPart != null)
            {
                secondPart.GetStartPoint(angle, center);
            }
        }
        /// <summary>
        /// True when no vertex is concave. Outlines with fewer than four edges always count as
        /// convex.
        /// </summary>
        public bool t()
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
