/*
 * Shrinks polygon outlines inward along a straight skeleton and turns the result into offset
 * loops, per-edge border strips and grouped inner borders. Each public entry point checks its
 * arguments, builds a Skeleton from the outer profile and any holes through Smussa, which may
 * chamfer sharp corners, and then advances the skeleton's event queue with ProcessEvents up to the
 * requested distance. GetOffsetPoint slides each vertex along its bisector to that distance, and
 * BuildOffsetRings, BuildEdgeStrip and CalcoloInnerBorder assemble those points into loops, strips
 * or grouped shapes. Processed events are popped from the queue, so a skeleton only moves forward
 * in distance, and results taken from one skeleton must ask for distances in ascending order.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace OffsetPath
{
    public class OffsetPathMainClass
    {
        /// <summary>
        /// Upper bound for the chamfer angle that AggiustaAngolo accepts, written as a literal for
        /// pi/2.
        /// </summary>
        public const double MathHalfPi = 1.5707963267948966;
        public const double MinChamferAngle = 0.0;

        /// <summary>
        /// Adjusts the angle in place through ref, so the caller continues with the raised value.
        /// BuildSkeleton calls it before clearing the skeleton, which means an out-of-range angle
        /// throws while the skeleton is still untouched.
        /// </summary>
        public static void AggiustaAngolo(ref double angle)
        {
            // The chamfer angle must lie in [0, pi/2] radians; very small values are raised to the
            // minimum from Geometry so later comparisons do not act on a near-zero angle.
            if (angle > MathHalfPi || angle < 0)
            {
                throw new ArgumentException("acute angle should be in [" + 0.0.ToString() + "," + MathHalfPi.ToString() + "] radian.");
            }
            if (Math.Abs(angle) < Geometry.GetTolerance())
            {
                angle = Geometry.GetTolerance();
            }
        }

        /// <summary>
        /// Wraps the group's rim in a PolygonalShape and adds a new Polygon built from each hole. A
        /// group without a rim throws instead of returning, so this method never hands back null.
        /// </summary>
        private static PolygonalShape ShapeFromGroup(BorderPolygonGroup group)
        {
            if (group.GetRim() == null)
            {
                throw new CustomException("Bad border polygon group rim (null).");
            }
            PolygonalShape poligonoGroupRim = new PolygonalShape(group.GetRim());
            foreach (Polygon hole in group.GetHoles())
            {
                poligonoGroupRim.AddHole(new Polygon(hole));
            }
            return poligonoGroupRim;
        }

        /// <summary>
        /// Walks a node's parent history recursively and uses the dictionary as a set of every face
        /// touched on the way, so a face reached twice is stored only once. A node with no parents
        /// is an original corner and adds the faces of its own two edges. Every parent adds the
        /// faces of its incoming and outgoing edges before the walk descends into it.
        /// </summary>
        private static void CollectFaces(SkeletonNode node, Dictionary<Face, bool> faces)
        {
            // Only a root node adds its own edges here; interior nodes have their edges' faces
            // added by the caller's loop one level up.
            if (node.GetParentCount() == 0)
            {
                faces[node.GetOutgoingEdge().GetOwner()] = true;
                faces[node.GetIncomingEdge().GetOwner()] = true;
            }
            for (int i = 0; i < node.GetParentCount(); i++)
            {
                SkeletonNode child = node.GetParent(i);
                faces[child.GetOutgoingEdge().GetOwner()] = true;
                faces[child.GetIncomingEdge().GetOwner()] = true;
                CollectFaces(child, faces);
            }
        }

        /// <summary>
        /// True only when the node has exactly two parents and the given edge is the outgoing edge
        /// of one parent and the incoming edge of the other. That is the point where the edge
        /// shrank to nothing between its two end vertices, so the edge has no offset point there.
        /// </summary>
        private static bool IsEdgeCollapsePoint(SkeletonNode node, SkeletonEdge edge)
        {
            if (node.GetParentCount() != 2)
            {
                return false;
            }
            SkeletonNode first = node.GetParent(0);
            SkeletonNode second = node.GetParent(1);
            return (first.GetOutgoingEdge() == edge && second.GetIncomingEdge() == edge) || (first.GetIncomingEdge() == edge && second.GetOutgoingEdge() == edge);
        }

        /// <summary>
        /// Finds where this vertex's bisector sits at the given offset distance. The result is null
        /// when the node itself appears beyond that distance, with a tolerance of one epsilon.
        /// Otherwise the remaining height is offset minus the node's distance. A step of length L
        /// along the bisector raises the distance to the outgoing edge's line by L times the sine
        /// of the angle between them, so L is the remaining height divided by that sine. With
        /// remaining height 2 and an angle of pi/6 (sine 0.5), the step is 4.
        /// </summary>
        private static PuntoDueD GetOffsetPoint(SkeletonNode node, double offset)
        {
            if (node.GetDistance() > offset + Geometry.GetEpsilon())
            {
                return null;
            }

            _ = node.GetPoint().AngleStart;
            var baseLine = node.GetBisector();
            var pointOftriangle = node.GetOutgoingEdge().direction;
            var angle2 = baseLine.direction.AngleBetween(pointOftriangle);
            // Despite the name, angle1 is a distance: how much further the front must move from
            // the node's own height to reach the offset.
            var angle1 = offset - node.GetDistance();
            Vector puntoIncrementale = new Vector(node.GetBisector().direction);
            puntoIncrementale.SetLength(angle1 / Math.Sin(angle2));
            PuntoDueD puntoDueD = new PuntoDueD(node.GetPoint());
            puntoDueD.Translate(puntoIncrementale);
            AuxArc arc;
            // When the bisector starts at an arc patch, the arc point at the same remaining
            // distance from the arc's end point may replace the straight-line result. It is used
            // only if the direction to it from the arc end and the direction to the straight
            // result from the bisector start differ by less than the fixed threshold, as measured
            // by GetDeltaAngle.
            if (ArcPatch.IsArcStart(node.GetBisector().startPoint, out arc))
            {
                var ang = arc.CurrentAngle;
                var nearPoint = ClosestPointAtDistance(puntoDueD, ang, angle1, arc.EndPoint);
                var nearAngle = Math.Atan2(nearPoint.Y - arc.EndPoint.Y, nearPoint.X - arc.EndPoint.X);
                var offsetAngle = Math.Atan2(puntoDueD.Y - baseLine.startPoint.Y, puntoDueD.X - baseLine.startPoint.X);
                var deltaAngle = GetDeltaAngle(nearAngle, offsetAngle);
                if (deltaAngle < 0.034904013961605584)
                {
                    return nearPoint;
                }
            }
            // Same test for a bisector that ends an arc patch, found from the bisector and the
            // outgoing edge direction. The candidate is again measured from arc.EndPoint, and the
            // first matching case returns before this one is tried.
            if (ArcPatch.IsArcEnd(baseLine, pointOftriangle, out arc))
            {
                var ang = arc.CurrentAngle;
                var nearPoint = ClosestPointAtDistance(puntoDueD, ang, angle1, arc.EndPoint);
                var nearAngle = Math.Atan2(nearPoint.Y - arc.EndPoint.Y, nearPoint.X - arc.EndPoint.X);
                var offsetAngle = Math.Atan2(puntoDueD.Y - baseLine.startPoint.Y, puntoDueD.X - baseLine.startPoint.X);
                var deltaAngle = GetDeltaAngle(nearAngle, offsetAngle);
                if (deltaAngle < 0.034904013961605584)
                {
                    return nearPoint;
                }
            }
            // No arc replacement applied, so the point reached by the straight step along the
            // bisector is returned.
            return puntoDueD;
        }

        /// <summary>
        /// Folds both angles into non-negative values by adding pi until each is at least 0, which
        /// compares the angles as undirected lines. The absolute difference modulo pi is then
        /// doubled, and anything above pi is reflected as 2*pi minus the value. Example: -0.1
        /// becomes about 3.0416, the difference with 0.1 is about 2.9416, doubling gives about
        /// 5.883, and reflection gives about 0.4. The result is therefore twice the angle between
        /// the two lines, in [0, pi].
        /// </summary>
        private static double GetDeltaAngle(double startAngle, double endAngle)
        {
            for (; startAngle < 0; startAngle += Math.PI) ;
            for (; endAngle < 0; endAngle += Math.PI) ;
            var deltaAngle = Math.Abs(startAngle - endAngle) % Math.PI * 2;
            if (deltaAngle > Math.PI)
            {
                deltaAngle = Math.PI * 2 - deltaAngle;
            }

            return deltaAngle;
        }

        /// <summary>
        /// Returns whichever of the two points at the given distance from origin, along the angle or
        /// the opposite direction, lies closer to nearPoint.
        /// </summary>
        private static PuntoDueD ClosestPointAtDistance(PuntoDueD nearPoint, double angle, double distance, PuntoDueD origin)
        {
            // p11 lies along the angle and p12 lies along the opposite direction, both at the same
            // distance from origin. When the two points are equally close, p12 is returned because
            // the comparison is strict.
            var p11 = GetCoordinate(angle, distance, origin);
            angle += Math.PI;
            var p12 = GetCoordinate(angle, distance, origin);
            var dis1 = Distance(nearPoint, p11);
            var dis2 = Distance(nearPoint, p12);
            return dis1 < dis2 ? p11 : p12;
        }

        private static double Distance(PuntoDueD p1, PuntoDueD p2)
        {
            // Plain Euclidean distance; for example (0,0) and (3,4) give 5.
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
        }

        public static PuntoDueD GetCoordinate(double angle, double distance, PuntoDueD startPnt = null)
        {
            // Polar to Cartesian, shifted by startPnt when one is given. Angle 0, distance 3 and
            // start (1,1) give (4,1); with no start point the result is measured from the origin.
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
        /// Pops and applies skeleton events in queue order until the queue is empty. With
        /// singleStep set, it returns after the first event that was popped with a finite distance,
        /// whether that event was applied or discarded. Events whose distance is NaN or infinite
        /// are dropped without counting as a step, so even single-step mode keeps popping past
        /// them. Each applied event rewires vertex rings, registers new nodes on the edges they
        /// touch, queues any new convex events and then calls RefreshEvents at the event's height.
        /// </summary>
        public static void ProcessEvents(Skeleton skeleton, bool singleStep)
        {
            while (true)
            {
                SkeletonNode priorityPoint = skeleton.PopNextEvent();
                // A null pop means the queue is exhausted, which is the only way the
                // non-single-step loop ends.
                if (priorityPoint == null)
                {
                    return;
                }
                // ch1 is the first parent. ch2 is the second parent only for an edge event; split
                // events keep ch2 null even when a second parent exists.
                SkeletonNode ch1 = (priorityPoint.GetParentCount() > 0) ? priorityPoint.GetParent(0) : null;
                SkeletonNode ch2 = (!priorityPoint.IsSplitEvent() && priorityPoint.GetParentCount() > 1) ? priorityPoint.GetParent(1) : null;
                double h = priorityPoint.GetDistance();
                if (!double.IsNaN(h))
                {
                    if (!double.IsInfinity(h))
                    {
                        // The event is no longer valid, so the node is detached from its parents
                        // and discarded without changing any ring.
                        if (!priorityPoint.HasEvent())
                        {
                            if (ch1 != null)
                            {
                                ch1.RemoveChild(priorityPoint);
                            }
                            if (ch2 != null)
                            {
                                ch2.RemoveChild(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        // Both parents have already left their rings, so the event is stale and
                        // discarded. This branch dereferences ch1 directly, so any event reaching
                        // it is expected to have at least one parent.
                        if (!ch1.IsActive() && !(ch2 != null && ch2.IsActive()))
                        {
                            ch1.RemoveChild(priorityPoint);
                            if (ch2 != null)
                            {
                                ch2.RemoveChild(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        // If either parent is inactive, the meeting can no longer happen as
                        // queued, so the event is dropped the same way.
                        if (!ch1.IsActive() || (ch2 != null && !ch2.IsActive()))
                        {
                            ch1.RemoveChild(priorityPoint);
                            if (ch2 != null)
                            {
                                ch2.RemoveChild(priorityPoint);
                            }
                            if (!singleStep)
                            {
                                continue;
                            }
                            return;
                        }
                        // An edge event between vertices of a ring with two or three vertices
                        // collapses that whole ring into the event point instead of merging. The
                        // collapse is followed by marking the affected nodes and refreshing the
                        // queue.
                        if (!priorityPoint.IsSplitEvent())
                        {
                            OffsetPathMainClass.CollapseSmallRings(ch1, ch2, priorityPoint, out var ch1Overcame, out var ch2Overcame);
                            if (ch1Overcame || ch2Overcame)
                            {
                                skeleton.MarkNodesAffectedByCollapse(priorityPoint, h);
                                skeleton.RefreshEvents(h);
                                if (!singleStep)
                                {
                                    continue;
                                }
                                return;
                            }
                        }
                        SkeletonNode newCh1 = null;
                        SkeletonNode newCh2 = null;
                        // Edge event: the priority point replaces the two merging vertices. It is
                        // inserted after whichever parent comes first in ring order, and it is
                        // registered on that parent's two edges and on the other parent's outgoing
                        // edge. Parents that are not neighbours in either order make the event
                        // invalid, so it throws.
                        if (!priorityPoint.IsSplitEvent())
                        {
                            newCh1 = priorityPoint;
                            if (ch1.GetNext() == ch2)
                            {
                                ch1.InsertAfter(priorityPoint);
                                ch1.GetIncomingEdge().AddEventNode(priorityPoint);
                                ch1.GetOutgoingEdge().AddEventNode(priorityPoint);
                                ch2.GetOutgoingEdge().AddEventNode(priorityPoint);
                            }
                            else
                            {
                                if (ch2.GetNext() != ch1)
                                {
                                    throw new CustomException("Invalid Priority point.");
                                }
                                ch2.InsertAfter(priorityPoint);
                                ch2.GetIncomingEdge().AddEventNode(priorityPoint);
                                ch2.GetOutgoingEdge().AddEventNode(priorityPoint);
                                ch1.GetOutgoingEdge().AddEventNode(priorityPoint);
                            }
                            // Both parents leave the ring only after the new node has been linked
                            // in and registered, so the ring never loses its place between them.
                            ch1.RemoveFromRing();
                            ch2.RemoveFromRing();
                            skeleton.MarkNodesAffectedByMerge(priorityPoint, ch1, ch2, h);
                        }
                        else
                        {
                            // Split event: if the split target is on the same ring, the ring
                            // breaks in two (BreakAtSplit); otherwise two rings join into one
                            // (JoinAtSplit), such as an outer ring meeting a hole. Both calls give
                            // back the two new vertices on either side of the split.
                            if (priorityPoint.GetSplitTarget().GetRing() == ch1.GetRing())
                            {
                                VertexRing childProfile;
                                VertexRing childProfile2;
                                // A failed break drops the event: the priority point is detached,
                                // the edges split by ch1 are marked, ch1 leaves its ring and the
                                // queue is refreshed at this height.
                                if (!ch1.GetRing().BreakAtSplit(priorityPoint, priorityPoint.GetSplitTarget(), out newCh1, out newCh2, out childProfile, out childProfile2))
                                {
                                    ch1.RemoveChild(priorityPoint);
                                    skeleton.MarkNodesSplittingOutgoingEdge(ch1, h);
                                    ch1.RemoveFromRing();
                                    skeleton.RefreshEvents(h);
                                    if (!singleStep)
                                    {
                                        continue;
                                    }
                                    return;
                                }
                                skeleton.MarkNodesSplittingOutgoingEdge(ch1, h);
                                skeleton.MarkNodesAffectedBySplit(priorityPoint.GetSplitTarget(), newCh1, newCh2, childProfile, childProfile2, h);
                            }
                            else
                            {
                                ch1.GetRing();
                                // A failed join is handled exactly like a failed break.
                                if (!ch1.GetRing().JoinAtSplit(priorityPoint, priorityPoint.GetSplitTarget(), out newCh1, out newCh2))
                                {
                                    ch1.RemoveChild(priorityPoint);
                                    skeleton.MarkNodesSplittingOutgoingEdge(ch1, h);
                                    ch1.RemoveFromRing();
                                    skeleton.RefreshEvents(h);
                                    if (!singleStep)
                                    {
                                        continue;
                                    }
                                    return;
                                }
                                skeleton.MarkNodesSplittingOutgoingEdge(ch1, h);
                                skeleton.MarkNodesAffectedBySplit(priorityPoint.GetSplitTarget(), newCh1, newCh2, h);
                            }
                            // Each new split vertex is registered on its own free edge and on the
                            // target's outgoing edge. In ch1's child list, the priority point is
                            // replaced by the two new vertices, so CollectFaces can later follow
                            // the history through both of them.
                            newCh1.GetIncomingEdge().AddEventNode(newCh1);
                            newCh2.GetOutgoingEdge().AddEventNode(newCh2);
                            priorityPoint.GetSplitTarget().GetOutgoingEdge().AddEventNode(newCh1);
                            priorityPoint.GetSplitTarget().GetOutgoingEdge().AddEventNode(newCh2);
                            ch1.RemoveChild(priorityPoint);
                            ch1.AddChild(newCh1);
                            ch1.AddChild(newCh2);
                        }
                        // Only convex new vertices queue an evolved event here. newCh2 is null
                        // after an edge event, so only newCh1 is checked then.
                        if (newCh1.IsConvex())
                        {
                            SkeletonNode evolved = newCh1.GetOrCreateEvolved();
                            if (evolved != null)
                            {
                                skeleton.AddEvent(evolved);
                            }
                        }
                        if (newCh2 != null && newCh2.IsConvex())
                        {
                            SkeletonNode evolved = newCh2.GetOrCreateEvolved();
                            if (evolved != null)
                            {
                                skeleton.AddEvent(evolved);
                            }
                        }
                        // Recomputes pending events at the current height after every applied
                        // event, so later pops see the updated rings.
                        skeleton.RefreshEvents(h);
                        if (singleStep)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges every group already owning one of the faces into a single group, creates a
        /// fresh group (added to groups) when none exists, then assigns unowned faces and
        /// registers each face's data with that group.
        /// </summary>
        public static BorderPolygonGroup GroupFaces(Dictionary<Face, bool> faces, List<BorderPolygonGroup> groups)
        {
            // result ends up as the first existing group found in dictionary order, and any later
            // different group is absorbed into it.
            BorderPolygonGroup result = null;
            foreach (KeyValuePair<Face, bool> current in faces)
            {
                BorderPolygonGroup group = current.Key.GetGroup();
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
                            result.Absorb(group);
                        }
                    }
                }
            }
            if (result == null)
            {
                result = new BorderPolygonGroup();
                groups.Add(result);
            }
            // Each face outline is registered on the result: hole faces add a hole, and every
            // other face sets the rim, so with several non-hole faces the last one in dictionary
            // order is applied last. Faces that already had a group keep it; only unowned faces
            // are assigned here.
            foreach (Face current2 in faces.Keys)
            {
                if (current2.GetGroup() == null)
                {
                    current2.SetGroup(result);
                    result.AddFace(current2);
                }
                if (current2.IsHole())
                {
                    result.AddHole(current2.GetOutline());
                }
                else
                {
                    result.SetRim(current2.GetOutline(), true);
                }
            }
            return result;
        }

        public static bool BuildSkeleton(PolygonWithHoles shape, Skeleton skeleton)
        {
            // Builds without a chamfer: an angle of 0 is raised to the tolerance by
            // AggiustaAngolo, which stays below any real corner test only when the tolerance is
            // below the Geometry epsilon used in Smussa.
            return BuildSkeleton(shape, 0, skeleton);
        }

        /// <summary>
        /// Collects the outline of the strip that an edge sweeps out up to the offset distance.
        /// Every event node on the edge adds its own point, and an active node that is not this
        /// edge's collapse point also adds its offset point. The points are sorted along the edge,
        /// then the start node's offset point and position and the end node's position and offset
        /// point are appended in that order to close the strip. Fewer than three points give null,
        /// which AddEdgeStrip skips.
        /// </summary>
        private static Polygon BuildEdgeStrip(SkeletonEdge edge, double offset)
        {
            List<PuntoDueD> list = new List<PuntoDueD>();
            for (int i = 0; i < edge.EventNodeCount(); i++)
            {
                SkeletonNode node = edge.GetEventNode(i);
                list.Add(new PuntoDueD(node.GetPoint()));
                if (node.IsActive() && !IsEdgeCollapsePoint(node, edge))
                {
                    PuntoDueD pointByOffset = GetOffsetPoint(node, offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
            }
            SortAlongEdge(list, edge);
            if (edge.GetStartNode() != null)
            {
                if (edge.GetStartNode().IsActive())
                {
                    PuntoDueD pointByOffset = GetOffsetPoint(edge.GetStartNode(), offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
                list.Add(new PuntoDueD(edge.GetStartNode().GetPoint()));
            }
            if (edge.GetEndNode() != null)
            {
                list.Add(new PuntoDueD(edge.GetEndNode().GetPoint()));
                if (edge.GetEndNode().IsActive())
                {
                    PuntoDueD pointByOffset = GetOffsetPoint(edge.GetEndNode(), offset);
                    if (pointByOffset != null)
                    {
                        list.Add(pointByOffset);
                    }
                }
            }
            // For example, an edge with no event nodes whose end nodes lie beyond the offset
            // contributes only its two end points, so no strip is produced.
            if (list.Count < 3)
            {
                return null;
            }
            return new Polygon(list, false);
        }

        /// <summary>
        /// Reorders the points in place by their position along the edge. The projection is the dot
        /// product of (point minus edge start) with the edge direction; scaling the direction only
        /// scales every projection, so the order does not change.
        /// </summary>
        private static void SortAlongEdge(List<PuntoDueD> points, SkeletonEdge edge)
        {
            List<ProjectedPoint> list = new List<ProjectedPoint>();
            PuntoDueD puntoDueD = edge.End();
            // A scratch point passed to DistanceToLine for each point and then compared with the
            // edge's start and end.
            PuntoDueD puntoDueD2 = new PuntoDueD();
            for (int i = 0; i < points.Count; i++)
            {
                ProjectedPoint projectedPoint = new ProjectedPoint();
                PuntoDueD puntoDueD3 = points[i];
                projectedPoint.point = puntoDueD3;
                projectedPoint.projection = (puntoDueD3.X - edge.startPoint.X) * edge.direction.dx + (puntoDueD3.Y - edge.startPoint.Y) * edge.direction.dy;
                projectedPoint.signedDistance = edge.DistanceToLine(puntoDueD3, puntoDueD2);
                // The signed distance is negated when the scratch point lies nearer the edge start
                // than its end. Ties between equal projections are therefore broken differently at
                // each end of the edge.
                if (puntoDueD2.DistanceTo(edge.startPoint) < puntoDueD2.DistanceTo(puntoDueD))
                {
                    projectedPoint.signedDistance = -projectedPoint.signedDistance;
                }
                list.Add(projectedPoint);
            }
            // CompareProjections puts larger projections first, so the strip runs from the end of
            // the edge back toward its start before the end-node points are appended.
            list.Sort(new Comparison<ProjectedPoint>(CompareProjections));
            for (int i = 0; i < list.Count; i++)
            {
                points[i] = list[i].point;
            }
        }

        public static bool BuildSkeleton(Polygon profile, Skeleton skeleton)
        {
            // Polygon overload without a chamfer; it behaves like the PolygonWithHoles version
            // with no holes.
            return BuildSkeleton(profile, 0, skeleton);
        }

        /// <summary>
        /// Points with a NaN or infinite projection sort before valid ones; equal projections are
        /// ordered by signedDistance, smaller first.
        /// </summary>
        private static int CompareProjections(ProjectedPoint first, ProjectedPoint second)
        {
            // The same object compared with itself is equal. For valid projections more than one
            // epsilon apart, the larger one sorts first: projections 5 and 2 order 5 before 2.
            if (first != second)
            {
                bool firstInvalid = double.IsNaN(first.projection) || double.IsInfinity(first.projection);
                bool secondInvalid = double.IsNaN(second.projection) || double.IsInfinity(second.projection);
                if (firstInvalid && !secondInvalid)
                {
                    return -1;
                }
                if (!firstInvalid && secondInvalid)
                {
                    return 1;
                }
                // Two invalid projections, or two within one epsilon of each other, fall through
                // to the signedDistance tie-break; fully equal values return 0.
                if ((firstInvalid && secondInvalid) || Math.Abs(first.projection - second.projection) <= Geometry.GetEpsilon())
                {
                    if (first.signedDistance > second.signedDistance)
                    {
                        return 1;
                    }
                    if (first.signedDistance < second.signedDistance)
                    {
                        return -1;
                    }
                }
                else
                {
                    if (first.projection > second.projection)
                    {
                        return -1;
                    }
                    if (first.projection < second.projection)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Advances the skeleton to the offset and writes its offset loops into level as shapes
        /// with holes. Only the event at the end of the queue is checked each time, so events must
        /// be ordered with the next one last. One event is processed per pass, which lets the loop
        /// re-check the next event's distance after each step.
        /// </summary>
        private static void BuildOffsetLevel(Skeleton skeleton, double offset, ContenitoreLivello level)
        {
            while (skeleton.EventCount() > 0 && skeleton.GetEvent(skeleton.EventCount() - 1).GetDistance() <= offset)
            {
                ProcessEvents(skeleton, true);
            }
            // Once the offset reaches the skeleton's final height there is nothing left to offset,
            // so level stays empty. CalcoloOffset relies on that empty level to stop.
            if (skeleton.GetFinalHeight() > 0 && offset >= skeleton.GetFinalHeight())
            {
                return;
            }
            ElementLoopList rings = new ElementLoopList();
            BuildOffsetRings(skeleton, offset, rings);
            List<Polygon> list = new List<Polygon>();
            foreach (ElementLoop ring in rings)
            {
                // In this method, clockwise loops become outer polygons and all other loops with
                // at least three elements become holes.
                if (ring.Count >= 3)
                {
                    if (Geometry.IsClockwise(ring))
                    {
                        Polygon polygon = new Polygon();
                        polygon.TakeElements(ring);
                        level.Add(new PolygonWithHoles(polygon));
                    }
                    else
                    {
                        Polygon hole = new Polygon();
                        hole.TakeElements(ring);
                        list.Add(hole);
                    }
                }
            }
            // Each hole is placed by testing the start point of its first element. A hole that
            // starts inside several outer polygons is added to every one of them, and a hole
            // inside none is dropped.
            foreach (Polygon current in list)
            {
                PuntoDueD point = current.GetListaLineaArco()[0].Start();
                foreach (PolygonWithHoles current2 in level)
                {
                    if (current2.Contains(point))
                    {
                        current2.AddHole(current);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds rings from scratch; a negative offset throws before the list is touched. Rings
        /// with exactly one vertex are skipped, and so are vertices whose node lies beyond the
        /// offset. A ring that keeps at least three points becomes a closed loop of straight
        /// segments, with the last point joined back to the first: with four points the segments
        /// are 0-1, 1-2, 2-3 and 3-0.
        /// </summary>
        public static void BuildOffsetRings(Skeleton skeleton, double offset, ElementLoopList rings)
        {
            if (offset < 0)
            {
                throw new ArgumentException();
            }
            rings.Clear();
            foreach (VertexRing current in skeleton.GetRings())
            {
                if (current.GetVertexCount() != 1)
                {
                    PointList pointList = new PointList();
                    foreach (SkeletonNode current2 in current.GetVertices())
                    {
                        PuntoDueD pointByOffset = GetOffsetPoint(current2, offset);
                        if (pointByOffset != null)
                        {
                            pointList.Add(pointByOffset);
                        }
                    }
                    if (pointList.Count >= 3)
                    {
                        ElementLoop elementLoop = new ElementLoop();
                        for (int i = 0; i < pointList.Count; i++)
                        {
                            Line segment = new Line(pointList[i], pointList[(i + 1) % pointList.Count]);
                            elementLoop.Add(segment);
                        }
                        rings.Add(elementLoop);
                    }
                }
            }
        }

        /// <summary>
        /// The outer outline must produce a face, or the whole build returns false. A hole with
        /// fewer than three elements is skipped silently because its result is ignored. Bounds come
        /// from the outer polygon, grown by the Geometry minimum length, and initial events are
        /// queued only after every ring has been added.
        /// </summary>
        public static bool BuildSkeleton(PolygonWithHoles shape, double angle, Skeleton skeleton)
        {
            AggiustaAngolo(ref angle);
            skeleton.Clear();
            if (!Smussa(shape.GetOuterPolygon(), false, angle, skeleton))
            {
                return false;
            }
            for (int i = 0; i < shape.holesCount(); i++)
            {
                Smussa(shape.GetHolePolygon(i), true, angle, skeleton);
            }
            skeleton.UpdateHasHoles();
            skeleton.SetBounds(shape.GetOuterPolygon().GetBounds());
            skeleton.GetBounds().Inflate(Geometry.GetMinimumLength());
            skeleton.QueueInitialEvents();
            return true;
        }

        public static bool ElaborateBrokenBorder(PolygonWithHoles shape, double offset, Dictionary<Line, IList<Polygon>> result)
        {
            // Broken-border overload with no chamfer and no filter, so strips come from every
            // face.
            return ElaborateBrokenBorder(shape, offset, 0, false, result);
        }

        public static bool ElaborateInnerBorder(PolygonWithHoles shape, double offset, ContenitoreLivello result)
        {
            // Inner-border overload with no chamfer and no filter, so every unmerged group is
            // returned.
            return ElaborateInnerBorder(shape, offset, 0, false, result);
        }

        /// <summary>
        /// Places the corner vertex between two consecutive edges. If the previous edge's end and
        /// the current edge's start match within epsilon on both axes, that end point is used.
        /// Otherwise the node sits where the two lines intersect. If they do not intersect, it sits
        /// at the midpoint of the gap and carries the current start point's AngleStart. The new
        /// node links previous as its incoming edge and current as its outgoing edge.
        /// </summary>
        private static void AddCornerNode(SkeletonEdge previous, SkeletonEdge current, List<SkeletonNode> nodes)
        {
            var mAngleStart = current.startPoint.AngleStart;
            PuntoDueD puntoDueD = previous.End();
            if (Math.Abs(puntoDueD.X - current.startPoint.X) > Geometry.GetEpsilon() || Math.Abs(puntoDueD.Y - current.startPoint.Y) > Geometry.GetEpsilon())
            {
                PuntoDueD puntoDueD2 = Geometry.LineIntersection(previous, current);
                if (puntoDueD2 == null)
                {
                    puntoDueD = new PuntoDueD((puntoDueD.X + current.startPoint.X) / 2, (puntoDueD.Y + current.startPoint.Y) / 2, mAngleStart);
                }
                else
                {
                    puntoDueD = puntoDueD2;
                }
            }
            SkeletonNode skeletonNode = new SkeletonNode(puntoDueD, previous, current);
            nodes.Add(skeletonNode);
        }

        /// <summary>
        /// Strips are grouped by the source line they came from. A chamfer edge is given the source
        /// line of the edge after it, so its strip lands in the same list as that edge's strips.
        /// Edges without a source line are skipped.
        /// </summary>
        private static void AddEdgeStrip(SkeletonEdge edge, double offset, Dictionary<Line, IList<Polygon>> result)
        {
            if (edge.GetSourceLine() != null)
            {
                Polygon polygon = BuildEdgeStrip(edge, offset);
                if (polygon != null)
                {
                    IList<Polygon> list = null;
                    result.TryGetValue(edge.GetSourceLine(), out list);
                    if (list == null)
                    {
                        list = new List<Polygon>();
                        result[edge.GetSourceLine()] = list;
                    }
                    list.Add(polygon);
                }
            }
        }

        /// <summary>
        /// Same build as the PolygonWithHoles overload, but for a single outline with no holes.
        /// </summary>
        public static bool BuildSkeleton(Polygon profile, double angle, Skeleton skeleton)
        {
            AggiustaAngolo(ref angle);
            skeleton.Clear();
            if (!Smussa(profile, false, angle, skeleton))
            {
                return false;
            }
            skeleton.UpdateHasHoles();
            skeleton.SetBounds(profile.GetBounds());
            skeleton.GetBounds().Inflate(Geometry.GetMinimumLength());
            skeleton.QueueInitialEvents();
            return true;
        }

        public static bool ElaborateBrokenBorder(Polygon profile, double offset, Dictionary<Line, IList<Polygon>> result)
        {
            // Polygon overload without a chamfer; the whole outline is used because no filter
            // applies.
            return ElaborateBrokenBorder(profile, offset, 0, result);
        }

        public static bool ElaborateInnerBorder(Polygon profile, double offset, ContenitoreLivello result)
        {
            // Polygon overload without a chamfer or filter.
            return ElaborateInnerBorder(profile, offset, 0, result);
        }

        /// <summary>
        /// Processes events up to the offset, one per pass, then adds a strip for each edge of each
        /// face. With applyFilter set, only hole faces contribute; without it, every face does.
        /// </summary>
        private static void CalcoloBrokenBorder(Skeleton skeleton, double offset, Dictionary<Line, IList<Polygon>> result, bool applyFilter)
        {
            while (skeleton.EventCount() > 0 && skeleton.GetEvent(skeleton.EventCount() - 1).GetDistance() <= offset)
            {
                ProcessEvents(skeleton, true);
            }
            for (int num = 0; num < skeleton.FaceCount(); num++)
            {
                Face profile = skeleton.GetFace(num);
                if (profile.IsHole() || !applyFilter)
                {
                    foreach (SkeletonEdge current in profile.GetEdges())
                    {
                        AddEdgeStrip(current, offset, result);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the inner border at the offset, grouped by which original faces each surviving
        /// ring came from. Face groups are reset first, so a skeleton that was already grouped by
        /// an earlier call starts clean. Each ring gathers the faces in the history of its vertices
        /// and its offset points, and GroupFaces merges it with any groups that share those faces.
        /// Only groups that were not absorbed are turned into shapes.
        /// </summary>
        private static void CalcoloInnerBorder(Skeleton skeleton, double offset, ContenitoreLivello result, bool applyFilter)
        {
            while (skeleton.EventCount() > 0 && skeleton.GetEvent(skeleton.EventCount() - 1).GetDistance() <= offset)
            {
                ProcessEvents(skeleton, true);
            }
            for (int num = 0; num < skeleton.FaceCount(); num++)
            {
                skeleton.GetFace(num).SetGroup(null);
            }
            List<BorderPolygonGroup> list = new List<BorderPolygonGroup>();
            foreach (VertexRing current in skeleton.GetRings())
            {
                PointList pointList = new PointList();
                Dictionary<Face, bool> dictionary = new Dictionary<Face, bool>();
                foreach (SkeletonNode current2 in current.GetVertices())
                {
                    CollectFaces(current2, dictionary);
                    PuntoDueD pointByOffset = GetOffsetPoint(current2, offset);
                    if (pointByOffset != null)
                    {
                        pointList.Add(pointByOffset);
                    }
                }
                // The ring is grouped even when it has fewer than three offset points, so its
                // faces still join and merge groups.
                BorderPolygonGroup borderPolygonGroup = GroupFaces(dictionary, list);
                if (pointList.Count >= 3)
                {
                    ElementLoop elementLoop = new ElementLoop();
                    for (int i = 0; i < pointList.Count; i++)
                    {
                        Line segment = new Line(pointList[i], pointList[(i + 1) % pointList.Count]);
                        elementLoop.Add(segment);
                    }
                    // Here a clockwise loop is a hole and any other loop sets the group's rim;
                    // BuildOffsetLevel uses the opposite mapping for its loops.
                    bool isHoleRing = Geometry.IsClockwise(elementLoop);
                    Polygon polygon = new Polygon();
                    polygon.CopyFrom(elementLoop);
                    if (isHoleRing)
                    {
                        borderPolygonGroup.AddHole(polygon);
                    }
                    else
                    {
                        borderPolygonGroup.SetRim(polygon, false);
                    }
                }
            }
            for (int j = 0; j < list.Count; j++)
            {
                BorderPolygonGroup group = list[j];
                if (!group.IsMerged())
                {
                    // With applyFilter set, groups whose rim is the outer outline are left out of
                    // the result.
                    if (group.IsRimOuterOutline() && applyFilter)
                    {
                        continue;
                    }
                    PolygonalShape polygonalShape = ShapeFromGroup(group);
                    if (polygonalShape != null)
                    {
                        result.Add(polygonalShape);
                    }
                }
            }
        }

        /// <summary>
        /// Produces the levels at offset, 2 times offset, 3 times offset and so on, in increasing
        /// order because the skeleton only advances. A levelCount of 0 means no limit: levels
        /// continue until one comes back empty. With offset 2 and levelCount 3, the distances are
        /// 2, 4 and 6, stopping early at the first empty level, which is not added.
        /// </summary>
        private static void CalcoloOffset(Skeleton skeleton, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            int i = 0;
            while (i < levelCount || levelCount == 0)
            {
                ContenitoreLivello contenitoreLivello = new ContenitoreLivello();
                BuildOffsetLevel(skeleton, (i + 1) * offset, contenitoreLivello);
                if (contenitoreLivello.Count == 0)
                {
                    break;
                }
                levels.Add(contenitoreLivello);
                i++;
            }
        }

        public static bool ElaborateOffsetLevels(PolygonWithHoles shape, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            // Offset levels without a chamfer.
            return ElaborateOffsetLevels(shape, offset, levelCount, 0, levels);
        }

        /// <summary>
        /// Turns one outline into a face and a vertex ring of the skeleton. Fewer than three
        /// elements return false without touching the skeleton. Outer outlines are read so that
        /// their edges run clockwise and holes counterclockwise: when the outline's winding matches
        /// isHole it is walked backwards, with each edge reversed. Every element is read as a Line,
        /// and edges whose direction is within epsilon of zero on both axes are skipped.
        /// </summary>
        private static bool Smussa(Polygon profile, bool isHole, double angolo, Skeleton skeleton)
        {
            if (profile.GetListaLineaArco().Count < 3)
            {
                return false;
            }
            LinkedList<SkeletonEdge> linkedList = new LinkedList<SkeletonEdge>();
            bool isLast = profile.IsClockwise() == isHole;
            int startSegment = isLast ? profile.GetListaLineaArco().Count - 1 : 0;
            int endSegment = isLast ? 0 : profile.GetListaLineaArco().Count - 1;
            int controller = isLast ? -1 : 1;
            for (int i = startSegment; (isLast) ? i >= endSegment : i <= endSegment; i += controller)
            {
                Line line = profile.GetListaLineaArco()[i] as Line;
                if (Math.Abs(line.direction.dx) > Geometry.GetEpsilon() || Math.Abs(line.direction.dy) > Geometry.GetEpsilon())
                {
                    SkeletonEdge skeletonEdge = null;
                    if (isLast)
                    {
                        skeletonEdge = new SkeletonEdge(line.End(), line.startPoint);
                    }
                    else
                    {
                        skeletonEdge = new SkeletonEdge(line);
                    }
                    skeletonEdge.SetSourceLine(line);
                    linkedList.AddLast(skeletonEdge);
                }
            }
            // Each edge's previous edge wraps from the first to the last, so every corner of the
            // closed outline gets a node.
            List<SkeletonNode> list = new List<SkeletonNode>();
            for (LinkedListNode<SkeletonEdge> linkedListNode = linkedList.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
            {
                SkeletonEdge value = linkedListNode.Value;
                LinkedListNode<SkeletonEdge> previousNode = linkedListNode.Previous;
                if (previousNode == null)
                {
                    previousNode = linkedList.Last;
                }
                SkeletonEdge value2 = previousNode.Value;
                // A corner sharper than the chamfer angle is cut by a short extra edge. The cut
                // length is a twelfth of the shorter adjacent edge, capped by the Geometry limit:
                // edges of 24 and 36 give 2 before the cap.
                if (angolo > Geometry.GetEpsilon())
                {
                    // A turn above pi has pi subtracted before it is compared with the chamfer
                    // angle. For example, a turn of 3.5 becomes about 0.358, which is chamfered
                    // when the angle is 0.5.
                    double turn = value2.direction.ClockwiseAngleTo(value.direction);
                    if (turn > Math.PI)
                    {
                        turn -= Math.PI;
                        if (turn < angolo)
                        {
                            double length = value.Length();
                            double previousLength = value2.Length();
                            double cutLength = Math.Min(length, previousLength) / 12.0;
                            cutLength = Math.Min(cutLength, Geometry.GetMinimumLength());
                            Vector vector = new Vector(value.direction);
                            vector.Normalize();
                            vector.Scale(cutLength);
                            // Moving the start forward and shrinking the direction by the same
                            // vector keeps the edge's end fixed. The previous edge is then
                            // shortened by the same amount, so its new end meets the chamfer edge.
                            value.startPoint.Translate(vector);
                            value.direction.dx -= vector.dx;
                            value.direction.dy -= vector.dy;
                            value2.SetLength(previousLength - cutLength);
                            SkeletonEdge chamferEdge = new SkeletonEdge(value2.End(), value.startPoint);
                            chamferEdge.SetSourceLine(value.GetSourceLine());
                            AddCornerNode(value2, chamferEdge, list);
                            AddCornerNode(chamferEdge, value, list);
                            // The chamfer edge goes before the current node, so the forward walk
                            // does not visit it again. The chamfer edge already got both of its
                            // corner nodes here.
                            linkedList.AddBefore(linkedListNode, chamferEdge);
                            continue;
                        }
                    }
                }
                AddCornerNode(value2, value, list);
            }
            // A second pass links each edge to its neighbours in the final list, which already
            // includes the chamfer edges, wrapping the last edge around to the first.
            for (LinkedListNode<SkeletonEdge> linkedListNode2 = linkedList.First; linkedListNode2 != null; linkedListNode2 = linkedListNode2.Next)
            {
                LinkedListNode<SkeletonEdge> previousNode = linkedListNode2.Previous;
                if (previousNode == null)
                {
                    previousNode = linkedList.Last;
                }
                previousNode.Value.SetNextEdge(linkedListNode2.Value);
                linkedListNode2.Value.SetPreviousEdge(previousNode.Value);
            }
            skeleton.AddFace(new Face(profile, linkedList, isHole));
            // The nodes are attached to their edges only after the face exists. Each node becomes
            // the start of its outgoing edge and the end of its incoming edge.
            for (int i = 0; i < list.Count; i++)
            {
                SkeletonNode skeletonNode = list[i];
                skeletonNode.GetOutgoingEdge().SetStartNode(skeletonNode);
                skeletonNode.GetIncomingEdge().SetEndNode(skeletonNode);
            }
            VertexRing vertexRing = new VertexRing(list, isHole);
            vertexRing.ResolveParallelConvexity();
            skeleton.AddRing(vertexRing);
            return true;
        }

        /// <summary>
        /// Checks the inputs, builds a fresh skeleton for the outline and fills result with one
        /// list of strips per source line. A negative offset throws, and an outline with fewer than
        /// three elements returns false with result untouched.
        /// </summary>
        public static bool ElaborateBrokenBorder(Polygon profile, double offset, double angle, Dictionary<Line, IList<Polygon>> result)
        {
            if (profile == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(profile, angle, skeleton))
            {
                return false;
            }
            CalcoloBrokenBorder(skeleton, offset, result, false);
            return true;
        }

        /// <summary>
        /// Single-outline inner border with an explicit chamfer angle; the filter is never applied.
        /// </summary>
        public static bool ElaborateInnerBorder(Polygon profile, double offset, double angle, ContenitoreLivello result)
        {
            if (profile == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(profile, angle, skeleton))
            {
                return false;
            }
            CalcoloInnerBorder(skeleton, offset, result, false);
            return true;
        }

        public static bool ElaborateOffsetLevels(Polygon profile, double offset, int levelCount, IList<ContenitoreLivello> levels)
        {
            // Polygon offset levels without a chamfer.
            return ElaborateOffsetLevels(profile, offset, levelCount, 0, levels);
        }

        /// <summary>
        /// Collapses any parent ring that has only two or three vertices into the event point, and
        /// reports which side collapsed. When both parents share the collapsed ring, both flags are
        /// set and nothing else changes. When only one side collapsed, the other parent drops the
        /// priority point as its child, so the event is no longer attached to a ring that still
        /// exists. A null first parent or priority point throws.
        /// </summary>
        private static void CollapseSmallRings(SkeletonNode first, SkeletonNode second, SkeletonNode priorityPoint, out bool firstCollapsed, out bool secondCollapsed)
        {
            firstCollapsed = false;
            secondCollapsed = false;
            if (first == null || priorityPoint == null)
            {
                throw new ArgumentNullException();
            }
            VertexRing vertexRing = first.GetRing();
            VertexRing vertexRing2 = (second == null) ? null : second.GetRing();
            // Rings of one vertex are left alone, since that vertex has no partner to collapse
            // with.
            if (vertexRing.GetVertexCount() <= 3 && vertexRing.GetVertexCount() > 1)
            {
                firstCollapsed = true;
                vertexRing.CollapseTo(priorityPoint);
                if (vertexRing2 == vertexRing)
                {
                    secondCollapsed = true;
                    return;
                }
            }
            if (second != null)
            {
                if (vertexRing2.GetVertexCount() <= 3 && vertexRing2.GetVertexCount() > 1)
                {
                    secondCollapsed = true;
                    vertexRing2.CollapseTo(priorityPoint);
                }
                if (firstCollapsed && !secondCollapsed)
                {
                    second.RemoveChild(priorityPoint);
                    return;
                }
                if (!firstCollapsed && secondCollapsed)
                {
                    first.RemoveChild(priorityPoint);
                }
            }
        }

        /// <summary>
        /// Inner border for a shape with holes. applyFilter is passed on to drop groups whose rim
        /// is the outer outline.
        /// </summary>
        public static bool ElaborateInnerBorder(PolygonWithHoles shape, double offset, double angle, bool applyFilter, ContenitoreLivello result)
        {
            if (shape == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(shape, angle, skeleton))
            {
                return false;
            }
            CalcoloInnerBorder(skeleton, offset, result, applyFilter);
            return true;
        }

        /// <summary>
        /// Broken border for a shape with holes. With applyFilter set, only the holes' edges
        /// produce strips.
        /// </summary>
        public static bool ElaborateBrokenBorder(PolygonWithHoles shape, double offsetDistanceAbsolute, double angleChamfer, bool applyFilter, Dictionary<Line, IList<Polygon>> result)
        {
            if (shape == null || result == null)
            {
                throw new ArgumentNullException();
            }
            if (offsetDistanceAbsolute < 0)
            {
                throw new ArgumentException("GetInnerBorder offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(shape, angleChamfer, skeleton))
            {
                return false;
            }
            CalcoloBrokenBorder(skeleton, offsetDistanceAbsolute, result, applyFilter);
            return true;
        }

        /// <summary>
        /// levels is cleared before the skeleton is built, so a false return leaves it empty. A
        /// negative offset throws.
        /// </summary>
        public static bool ElaborateOffsetLevels(PolygonWithHoles shape, double offset, int levelCount, double angleToChamfer, IList<ContenitoreLivello> levels)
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
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(shape, angleToChamfer, skeleton))
            {
                return false;
            }
            CalcoloOffset(skeleton, offset, levelCount, levels);
            return true;
        }

        public static bool ElaborateAll(Polygon profile, double offset, ContenitoreLivello offsetResult, Dictionary<Line, IList<Polygon>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            // Runs all three computations without a chamfer.
            return ElaborateAll(profile, offset, 0, offsetResult, brokenBorderResult, innerBorderResult);
        }

        /// <summary>
        /// Single-outline version of the offset levels, with the same clearing and validation.
        /// </summary>
        public static bool ElaborateOffsetLevels(Polygon profile, double offset, int levelCount, double angleToChamfer, IList<ContenitoreLivello> levels)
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
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(profile, angleToChamfer, skeleton))
            {
                return false;
            }
            CalcoloOffset(skeleton, offset, levelCount, levels);
            return true;
        }

        public static bool ElaborateAll(PolygonWithHoles shape, double offset, bool applyFilter, ContenitoreLivello offsetResult, Dictionary<Line, IList<Polygon>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            // Runs all three computations without a chamfer, passing applyFilter through.
            return ElaborateAll(shape, offset, 0, applyFilter, offsetResult, brokenBorderResult, innerBorderResult);
        }

        /// <summary>
        /// At least one of the three outputs must be given; a null output simply skips that
        /// computation. All three share one skeleton at the same offset. The offset loops are built
        /// first, and once the events up to the offset have been processed, the later calls find
        /// none left to pop. The filter is never applied here.
        /// </summary>
        public static bool ElaborateAll(Polygon profile, double offset, double angle, ContenitoreLivello offsetResult, Dictionary<Line, IList<Polygon>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            if (profile == null || (offsetResult == null && brokenBorderResult == null && innerBorderResult == null))
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetAll offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(profile, angle, skeleton))
            {
                return false;
            }
            if (offsetResult != null)
            {
                BuildOffsetLevel(skeleton, offset, offsetResult);
            }
            if (brokenBorderResult != null)
            {
                CalcoloBrokenBorder(skeleton, offset, brokenBorderResult, false);
            }
            if (innerBorderResult != null)
            {
                CalcoloInnerBorder(skeleton, offset, innerBorderResult, false);
            }
            return true;
        }

        /// <summary>
        /// Same sequence as the Polygon version, with holes included and applyFilter passed to the
        /// border computations.
        /// </summary>
        public static bool ElaborateAll(PolygonWithHoles shape, double offset, double angle, bool applyFilter, ContenitoreLivello offsetResult, Dictionary<Line, IList<Polygon>> brokenBorderResult, ContenitoreLivello innerBorderResult)
        {
            if (shape == null || (offsetResult == null && brokenBorderResult == null && innerBorderResult == null))
            {
                throw new ArgumentNullException();
            }
            if (offset < 0)
            {
                throw new ArgumentException("GetAll offset size should be large than 0.0");
            }
            Skeleton skeleton = new Skeleton();
            if (!BuildSkeleton(shape, angle, skeleton))
            {
                return false;
            }
            if (offsetResult != null)
            {
                BuildOffsetLevel(skeleton, offset, offsetResult);
            }
            if (brokenBorderResult != null)
            {
                CalcoloBrokenBorder(skeleton, offset, brokenBorderResult, applyFilter);
            }
            if (innerBorderResult != null)
            {
                CalcoloInnerBorder(skeleton, offset, innerBorderResult, applyFilter);
            }
            return true;
        }

        /// <summary>
        /// One point being sorted by SortAlongEdge, together with its sort keys.
        /// </summary>
        private class ProjectedPoint
        {
            public PuntoDueD point;

            /// <summary>
            /// Dot product with the edge direction, used as the main key.
            /// </summary>
            public double projection;

            /// <summary>
            /// Distance from the edge line, negated near the edge start, used only to break ties.
            /// </summary>
            public double signedDistance;
        }

        // Form2 passes sizes with a sign (its defaults are negative); the entry points take the
        // magnitude and throw below zero.
        public static bool Elaborate(PolygonWithHoles shape, double offset, double angle, ContenitoreLivello result)
        {
            // Inner border at the absolute offset, without the filter.
            return ElaborateInnerBorder(shape, Math.Abs(offset), angle, false, result);
        }

        public static bool Elaborate(PolygonWithHoles shape, double offset, double angle, Dictionary<Line, IList<Polygon>> result)
        {
            // Broken-border strips at the absolute offset, without the filter.
            return ElaborateBrokenBorder(shape, Math.Abs(offset), angle, false, result);
        }

        /// <summary>
        /// No offset level lies at distance 0, so a zero distance gives none.
        /// </summary>
        public static bool Elaborate(PolygonWithHoles shape, double offset, int times, double angle, IList<ContenitoreLivello> levels)
        {
            // The short-circuit returns false for a zero offset before levels is cleared or a
            // skeleton is built.
            return offset != 0 && ElaborateOffsetLevels(shape, Math.Abs(offset), times, angle, levels);
        }
    }
}
