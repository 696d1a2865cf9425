/*
 * Models a corner of a ring of edges. Each node has a point, an incoming and an outgoing
 * SkeletonEdge, a bisector ray and a distance measured to its outgoing edge. From these it looks
 * ahead for its next event: meeting a neighbour's bisector, or splitting against another edge
 * through a SplitCandidate. It stores the result in one cached evolved node, linked to it as a
 * child. Skeleton queues these evolved nodes, sorts them by distance and calls UpdateEvolved on
 * affected nodes, which changes the cached node in place. Ring membership and neighbours must be
 * set before the searches run.
 */
namespace OffsetPath {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class SkeletonNode {
        /// <summary>
        /// The ring the node belongs to. It is set through SetRing so that the outgoing edge's
        /// active list follows, and it is null once the node has been removed.
        /// </summary>
        private VertexRing regione;
        private SplitCandidate bestSplit;
        private SkeletonNode splitTarget;
        /// <summary>
        /// Built lazily by BuildSplitCandidates and sorted by distance; it stays null while the
        /// node has bitConvex set.
        /// </summary>
        private List<SplitCandidate> splitCandidates;
        private SkeletonNode precedente;
        private SkeletonNode successivo;
        internal PuntoDueD punto;
        private SkeletonEdge incomingEdge;
        private SkeletonEdge outgoingEdge;
        /// <summary>
        /// A ray from the node's point. Its direction is the corner bisector, or, for parallel
        /// lines, the outgoing direction turned right or left unchanged, as set in
        /// SetPointAndEdges.
        /// </summary>
        private Line bisector;
        /// <summary>
        /// Normally the distance from punto to the outgoing edge line. Antiparallel cases overwrite
        /// it with a parent's or a target's distance. Skeleton orders its events by this value.
        /// </summary>
        private double distanza;
        private BitArray flags;
        private static int bitCreatedByEvent;
        private static int bitConvex;
        private static int bitParallel;
        private static int bitAntiparallel;
        private static int bitFromAntiparallel;
        private static int bitHasEvent;
        private static bool[] flagsIniziali;
        /// <summary>
        /// AddChild, RemoveChild and DetachFromParents keep the child and parent links two-way.
        /// </summary>
        private List<SkeletonNode> figli;
        private List<SkeletonNode> genitori;
        /// <summary>
        /// The single cached successor. GetOrCreateEvolved creates it and UpdateEvolved changes it
        /// in place, so the instance held in Skeleton's queue stays the same object.
        /// </summary>
        private SkeletonNode evoluto;
        private int? hashCode;
        /// <summary>
        /// Created on the first SetData; it holds values such as Skeleton's marker for a node
        /// already queued.
        /// </summary>
        private Dictionary<DataKey, object> datiAggiuntivi;
        /// <summary>
        /// Results of FindNeighbourMeeting: the meeting point, the two edges the merged node would
        /// join, the meeting distance (MaxValue when there is none) and the chosen neighbour.
        /// </summary>
        private PuntoDueD puntoIntersezione;
        private SkeletonEdge ifaceIntersezione;
        private SkeletonEdge outfaceIntersezione;
        private double distanzaIntersezione;
        private SkeletonNode vicinoIntersezione;

        static SkeletonNode() {
            bitCreatedByEvent = 0;
            bitConvex = 1;
            bitParallel = 2;
            bitAntiparallel = 3;
            bitFromAntiparallel = 4;
            bitHasEvent = 7;
            // Bit indexes match the initial array: bitConvex (1) and bitHasEvent (7) start true, the others
            // false. Bits 5 and 6 are unused.
            flagsIniziali = new bool[8] { false, true, false, false, false, false, false, true };
        }

        /// <summary>
        /// Point, edges and bisector stay null; bitConvex keeps its initial true value and
        /// bitHasEvent is cleared.
        /// </summary>
        public SkeletonNode() {
            distanza = double.MaxValue;
            flags = new BitArray(flagsIniziali);
            figli = new List<SkeletonNode>();
            genitori = new List<SkeletonNode>();
            hashCode = null;
            distanzaIntersezione = double.MaxValue;
            SetHasEvent(false);
        }

        /// <summary>
        /// bitHasEvent stays true from the initial array, so a node built here counts as an event
        /// until SetHasEvent(false) is called.
        /// </summary>
        public SkeletonNode(PuntoDueD point, SkeletonEdge incomingEdge, SkeletonEdge outgoingEdge) {
            distanza = double.MaxValue;
            flags = new BitArray(flagsIniziali);
            figli = new List<SkeletonNode>();
            genitori = new List<SkeletonNode>();
            hashCode = null;
            distanzaIntersezione = double.MaxValue;
            SetPointAndEdges(point, incomingEdge, outgoingEdge);
        }

        public SkeletonNode(PuntoDueD point, SkeletonEdge incomingEdge, SkeletonEdge outgoingEdge, bool isCreatedByEvent)
            : this(point, incomingEdge, outgoingEdge) {
            SetCreatedByEvent(isCreatedByEvent);
        }

        /// <summary>
        /// UpdateEvolved compares these stored values with the source node's new search to tell
        /// whether a split event is unchanged.
        /// </summary>
        public SkeletonNode(PuntoDueD point, SkeletonEdge incomingEdge, SkeletonEdge outgoingEdge, SplitCandidate bestSplit, SkeletonNode splitTarget)
            : this(point, incomingEdge, outgoingEdge, true) {
            this.bestSplit = bestSplit;
            this.splitTarget = splitTarget;
        }

        /// <summary>
        /// Removes this node from each parent's child list, then empties its own parent list. A
        /// reused evolved node therefore drops the links of an earlier event before new links are
        /// added.
        /// </summary>
        private void DetachFromParents() {
            foreach (SkeletonNode skeletonNode in genitori) {
                skeletonNode.figli.Remove(this);
            }

            genitori.Clear();
        }

        public void SetNext(SkeletonNode next) {
            successivo = next;
        }

        /// <summary>
        /// Returns null both for a missing key and for a stored null. Skeleton relies on this to
        /// clear its queued marker by storing null.
        /// </summary>
        public object GetData(DataKey key) {
            if (datiAggiuntivi != null) {
                object obj = null;
                if (datiAggiuntivi.TryGetValue(key, out obj)) {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Each candidate is registered both in this node's list and on the target edge. When that
        /// edge changes, Skeleton can then reach this node from the edge through GetSourceNode.
        /// </summary>
        private void CollectSplitCandidates(VertexRing ring) {
            foreach (SkeletonNode skeletonNode in ring.GetVertices()) {
                SplitCandidate info = CreateSplitCandidate(skeletonNode.GetOutgoingEdge());
                if (info != null) {
                    splitCandidates.Add(info);
                    skeletonNode.GetOutgoingEdge().AddSplitCandidate(info);
                }
            }
        }

        /// <summary>
        /// Rejects the node's own edges and the edges next to it, nodes not on the right side of
        /// edge, and bisectors whose clockwise angle from the edge direction is 0 to π inclusive.
        /// </summary>
        private SplitCandidate CreateSplitCandidate(SkeletonEdge edge) {
            if (edge == GetOutgoingEdge()) {
                return null;
            }

            if (GetOutgoingEdge() == edge || GetIncomingEdge() == edge || GetNext().GetOutgoingEdge() == edge || GetPrevious().GetIncomingEdge() == edge) {
                return null;
            }

            if (Geometry.IsOnRightSide(edge, GetPoint(), true) == false) {
                return null;
            }

            double valueAngle = edge.direction.ClockwiseAngleTo(GetBisector().direction);
            if (valueAngle >= 0 && valueAngle <= Math.PI) {
                return null;
            }

            PuntoDueD puntoDiMezzo = null;
            // When the outgoing line crosses edge, the candidate is where this node's bisector
            // meets the bisector of the corner between the reversed edge direction and the
            // outgoing direction, so it lies equally far from both lines. For parallel lines it is
            // the midpoint between the node and the point where its bisector crosses edge.
            PuntoDueD crossing = Geometry.LineIntersection(GetOutgoingEdge(), edge);
            if (crossing != null) {
                Vector cornerBisector = new Vector(edge.direction);
                cornerBisector.Negate();
                cornerBisector.RotateCounterClockwise(cornerBisector.CounterClockwiseAngleTo(GetOutgoingEdge().direction) / 2);

                puntoDiMezzo = Geometry.RayIntersection(crossing, cornerBisector, GetBisector().startPoint, GetBisector().direction);
            } else {
                crossing = Geometry.LineIntersection(GetBisector(), edge);
                if (crossing != null) {
                    puntoDiMezzo = new PuntoDueD((GetPoint().X + crossing.X) / 2, (GetPoint().Y + crossing.Y) / 2, false);
                }
            }

            if (puntoDiMezzo == null) {
                return null;
            }

            // Points outside the Skeleton's bounds and points not on the right side of edge are
            // dropped. The kept candidate's distance is measured to the outgoing edge, the same
            // measure as distanza.
            if (GetRing().GetOwner().GetBounds().Contains(puntoDiMezzo) == false) {
                return null;
            }

            if (Geometry.IsOnRightSide(edge, puntoDiMezzo, true) == false) {
                return null;
            }

            double distance = Geometry.DistanceToLine(GetOutgoingEdge(), puntoDiMezzo);
            SplitCandidate info = new SplitCandidate();
            info.SetSourceNode(this);
            info.SetEdge(edge);
            info.SetPoint(puntoDiMezzo);
            info.SetDistance(distance);
            info.FindTarget();
            return info;
        }

        public void SetAntiparallel(bool isAntiparallel) {
            flags.Set(bitAntiparallel, isAntiparallel);
        }

        /// <summary>
        /// Reruns both searches at the given height and rewrites the cached evolved node in the
        /// same order as GetOrCreateEvolved: split first, then neighbour meeting, then no event. It
        /// returns true only when the evolved node changed, which makes Skeleton sort its queue
        /// again. Without an evolved node there is nothing to update.
        /// </summary>
        public bool UpdateEvolved(double distance) {
            if (evoluto == null) {
                return false;
            }

            FindNeighbourMeeting(distance);
            FindBestSplit(distance);

            if (IsSplitEvent()) {
                // Same candidate, same target and still an event counts as unchanged. Only an
                // antiparallel target's distance is copied over, and false is returned.
                if (evoluto.bestSplit == bestSplit && evoluto.splitTarget == splitTarget && evoluto.HasEvent()) {
                    if (splitTarget.IsAntiparallel()) {
                        evoluto.SetDistance(splitTarget.GetDistance());
                    }
                    return false;
                }

                evoluto.SetPointAndEdges(bestSplit.GetPoint(), GetIncomingEdge(), GetOutgoingEdge());
                if (IsAntiparallel()) {
                    evoluto.SetDistance(GetDistance());
                    evoluto.SetFromAntiparallel(true);
                } else if (splitTarget.IsAntiparallel()) {
                    evoluto.SetDistance(splitTarget.GetDistance());
                }

                evoluto.bestSplit = bestSplit;
                evoluto.splitTarget = splitTarget;
                // Old parent links are dropped before relinking. After a split this node is the
                // only parent; after a neighbour meeting the neighbour becomes a second parent.
                evoluto.DetachFromParents();
                AddChild(evoluto);
                evoluto.SetHasEvent(true);
                return true;
            }

            if (vicinoIntersezione != null) {
                // A meeting counts as unchanged when the evolved node has no split data, still has
                // an event and already joins the same two edges. The meeting point itself is not
                // compared.
                if (evoluto.bestSplit == null && evoluto.splitTarget == null && evoluto.HasEvent() && evoluto.GetIncomingEdge() == ifaceIntersezione && evoluto.GetOutgoingEdge() == outfaceIntersezione) {
                    return false;
                }

                evoluto.SetPointAndEdges(puntoIntersezione, ifaceIntersezione, outfaceIntersezione);
                if (IsAntiparallel()) {
                    evoluto.SetDistance(GetDistance());
                    evoluto.SetFromAntiparallel(true);
                } else if (vicinoIntersezione.IsAntiparallel()) {
                    evoluto.SetDistance(vicinoIntersezione.GetDistance());
                }

                evoluto.bestSplit = null;
                evoluto.splitTarget = null;
                evoluto.DetachFromParents();
                AddChild(evoluto);
                vicinoIntersezione.AddChild(evoluto);
                evoluto.SetHasEvent(true);
                return true;
            }

            // No event now. If the evolved node already had none, nothing changed. Otherwise it is
            // reset to this node's point and edges, which also recomputes its distance, and its
            // event flag is cleared.
            if (!evoluto.HasEvent()) {
                return false;
            }

            evoluto.SetPointAndEdges(GetPoint(), GetIncomingEdge(), GetOutgoingEdge());
            evoluto.SetHasEvent(false);
            return true;
        }

        public SkeletonNode GetParent(int index) {
            return genitori[index];
        }

        /// <summary>
        /// Storing null keeps the key in the dictionary, and GetData cannot tell that case from a
        /// missing key.
        /// </summary>
        public void SetData(DataKey key, object value) {
            if (datiAggiuntivi == null) {
                datiAggiuntivi = new Dictionary<DataKey, object>();
            }

            datiAggiuntivi[key] = value;
        }

        /// <summary>
        /// Decides whether candidate should replace the current best. Nodes with bitConvex set never
        /// take split candidates.
        /// </summary>
        public bool RefreshSplitCandidate(SplitCandidate candidate, double distance) {
            if (IsConvex()) {
                return false;
            }

            // The old target is read before FindTarget refreshes it, so a change of target can be
            // detected. Example with the current best at 5 and distance 3: a changed candidate at
            // 4 returns true, and one at 6 returns false.
            SkeletonNode skeletonNode = candidate.GetTarget();
            candidate.FindTarget();
            // Only when the current best is at or beyond distance does the comparison matter; a best
            // nearer than distance is always replaced.
            if (bestSplit == null || bestSplit.GetDistance() >= distance) {
                if (skeletonNode == candidate.GetTarget()) {
                    return false;
                }

                if (bestSplit == candidate) {
                    return true;
                }

                if (bestSplit != null && candidate.GetDistance() > bestSplit.GetDistance()) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the point so later edits to point do not move this node.
        /// </summary>
        private void SetPointAndEdges(PuntoDueD point, SkeletonEdge incomingEdge, SkeletonEdge outgoingEdge) {
            punto = new PuntoDueD();
            punto.CopyFrom(point);
            this.incomingEdge = incomingEdge;
            this.outgoingEdge = outgoingEdge;

            // Flags are cleared first because UpdateEvolved reuses nodes. Lines with no
            // intersection are parallel, and they are antiparallel when their directions have
            // opposite signs in x or in y.
            SetParallel(false);
            SetAntiparallel(false);

            if (Geometry.LineIntersection(incomingEdge, outgoingEdge) == null) {
                SetParallel(true);
                if (incomingEdge.direction.dx * outgoingEdge.direction.dx < 0 || incomingEdge.direction.dy * outgoingEdge.direction.dy < 0) {
                    SetAntiparallel(true);
                }
            }

            // The bisector starts along the outgoing direction and turns clockwise by half the
            // clockwise angle to the reversed incoming direction, which puts it halfway between
            // them. Parallel lines with the same direction turn it right; antiparallel lines leave
            // it along the outgoing direction.
            bisector = new Line(point, outgoingEdge.direction);

            if (IsParallel() == false) {
                Vector vector = new Vector(incomingEdge.direction);
                vector.Negate();
                double angolo = bisector.direction.ClockwiseAngleTo(vector);
                bisector.direction.RotateClockwise(angolo / 2);
            } else if (IsAntiparallel() == false) {
                bisector.direction.TurnRight();
            }

            distanza = Geometry.DistanceToLine(this.outgoingEdge, this.punto);

            if (IsParallel()) {
                SetConvex(true);
            } else {
                // A corner below pi gets bitConvex; parallel lines always get it.
                SetConvex(this.incomingEdge.direction.ClockwiseAngleTo(this.outgoingEdge.direction) < Math.PI);
            }
        }

        /// <summary>
        /// A node is inactive when it has no ring or its ring has fewer than three vertices.
        /// Skeleton and the neighbour search skip inactive nodes.
        /// </summary>
        public bool IsActive() {
            return regione != null && regione.GetVertexCount() >= 3;
        }

        /// <summary>
        /// Builds the list only once. After ClearRingState the list is empty but not null, so it is
        /// not rebuilt. If the Skeleton has holes, the edges of every ring are considered;
        /// otherwise only the node's own ring. Sorting by distance lets FindBestSplit use a binary
        /// search.
        /// </summary>
        private void BuildSplitCandidates() {
            if (IsConvex() == false && splitCandidates == null) {
                splitCandidates = new List<SplitCandidate>();
                VertexRing vertexRing = GetRing();
                Skeleton skeleton = vertexRing.GetOwner();
                if (skeleton.HasHoles()) {
                    foreach (VertexRing vertexRing2 in skeleton.GetRings()) {
                        CollectSplitCandidates(vertexRing2);
                    }
                } else {
                    CollectSplitCandidates(vertexRing);
                }

                splitCandidates.Sort(SplitCandidateComparer.instance);
            }
        }

        public void SetPrevious(SkeletonNode previous) {
            precedente = previous;
        }

        public void RemoveData(DataKey key) {
            if (datiAggiuntivi != null) {
                datiAggiuntivi.Remove(key);
            }
        }

        /// <summary>
        /// regione is assigned before the edge call because AddActiveNode and RemoveActiveNode
        /// check GetRing. Moving straight from one ring to another leaves the edge's list
        /// untouched.
        /// </summary>
        public void SetRing(VertexRing ring) {
            if (regione != ring) {
                VertexRing vertexRing = regione;
                regione = ring;
                if (regione == null && vertexRing != null) {
                    GetOutgoingEdge().RemoveActiveNode(this);
                } else if (regione != null && vertexRing == null) {
                    GetOutgoingEdge().AddActiveNode(this);
                }
            }
        }

        public void SetParallel(bool isParallel) {
            flags.Set(bitParallel, isParallel);
        }

        /// <summary>
        /// All previous results are cleared first, so a node with no usable neighbour ends with no
        /// meeting and distanzaIntersezione at MaxValue. Returns true when the chosen neighbour
        /// differs from the previous one.
        /// </summary>
        public bool FindNeighbourMeeting(double distance) {
            SkeletonNode skeletonNode = vicinoIntersezione;

            puntoIntersezione = null;
            ifaceIntersezione = null;
            outfaceIntersezione = null;
            distanzaIntersezione = double.MaxValue;
            vicinoIntersezione = null;

            SkeletonNode skeletonNode2 = GetPrevious();
            SkeletonNode skeletonNode3 = GetNext();
            // A neighbour is ignored if it is this node, has a region under 3, or neither it nor
            // this node has bitConvex set.
            if (skeletonNode2 == this || !skeletonNode2.IsActive() || (!skeletonNode2.IsConvex() && !IsConvex())) {
                skeletonNode2 = null;
            }

            if (skeletonNode3 == this || !skeletonNode3.IsActive() || (!skeletonNode3.IsConvex() && !IsConvex())) {
                skeletonNode3 = null;
            }

            if (skeletonNode2 != null || skeletonNode3 != null) {
                // Each meeting is the point where the two bisector rays cross, and its distance is
                // measured to this node's outgoing edge.
                PuntoDueD puntoRitornoSu = (skeletonNode2 == null) ? null : Geometry.RayIntersection(GetBisector(), skeletonNode2.GetBisector());
                PuntoDueD puntoRitornoSu2 = (skeletonNode3 == null) ? null : Geometry.RayIntersection(GetBisector(), skeletonNode3.GetBisector());

                double num = (puntoRitornoSu == null) ? double.MaxValue : Geometry.DistanceToLine(GetOutgoingEdge(), puntoRitornoSu);
                double num2 = (puntoRitornoSu2 == null) ? double.MaxValue : Geometry.DistanceToLine(GetOutgoingEdge(), puntoRitornoSu2);
                // Meetings behind the current distance, beyond the tolerance from
                // Geometry.GetEpsilon(), are discarded so events never go backwards.
                if (num < distance - Geometry.GetEpsilon()) {
                    num = double.MaxValue;
                    puntoRitornoSu = null;
                }

                if (num2 < distance - Geometry.GetEpsilon()) {
                    num2 = double.MaxValue;
                    puntoRitornoSu2 = null;
                }

                if (puntoRitornoSu == null && puntoRitornoSu2 == null) {
                    return skeletonNode != vicinoIntersezione;
                }

                // When both meetings exist on a bitAntiparallel node, the nearer point, not the nearer
                // distance, decides.
                if (IsAntiparallel() && puntoRitornoSu != null && puntoRitornoSu2 != null) {
                    double num3 = puntoRitornoSu.DistanceTo(GetPoint());
                    double num4 = puntoRitornoSu2.DistanceTo(GetPoint());
                    if (num3 <= num4) {
                        puntoIntersezione = puntoRitornoSu;
                        // Meeting the previous node joins that node's incoming edge to this node's
                        // outgoing edge. Meeting the next node joins this node's incoming edge to
                        // the next node's outgoing edge.
                        ifaceIntersezione = skeletonNode2.GetIncomingEdge();
                        outfaceIntersezione = GetOutgoingEdge();
                        distanzaIntersezione = num;
                        vicinoIntersezione = skeletonNode2;
                    } else {
                        puntoIntersezione = puntoRitornoSu2;
                        ifaceIntersezione = GetIncomingEdge();
                        outfaceIntersezione = skeletonNode3.GetOutgoingEdge();
                        distanzaIntersezione = num2;
                        vicinoIntersezione = skeletonNode3;
                    }
                } else if (num < num2) {
                    if (puntoRitornoSu != null) {
                        puntoIntersezione = puntoRitornoSu;
                        ifaceIntersezione = skeletonNode2.GetIncomingEdge();
                        outfaceIntersezione = GetOutgoingEdge();
                        distanzaIntersezione = num;
                        vicinoIntersezione = skeletonNode2;
                    }
                } else if (puntoRitornoSu2 != null) {
                    puntoIntersezione = puntoRitornoSu2;
                    ifaceIntersezione = GetIncomingEdge();
                    outfaceIntersezione = skeletonNode3.GetOutgoingEdge();
                    distanzaIntersezione = num2;
                    vicinoIntersezione = skeletonNode3;
                }
            }

            return skeletonNode != vicinoIntersezione;
        }

        public SkeletonNode GetChild(int index) {
            return figli[index];
        }

        public SkeletonEdge GetIncomingEdge() {
            return incomingEdge;
        }

        public void AddChild(SkeletonNode child) {
            // GetDistance calls here have no effect, since they only return distanza.
            child.GetDistance();
            GetDistance();
            // Both checks make linking idempotent: adding the same child twice leaves one entry on
            // each side.
            if (figli.IndexOf(child) == -1) {
                figli.Add(child);
            }

            if (child.genitori.IndexOf(this) == -1) {
                child.genitori.Add(this);
            }
        }

        public void SetFromAntiparallel(bool isFromAntiparallel) {
            flags.Set(bitFromAntiparallel, isFromAntiparallel);
        }

        /// <summary>
        /// Clears the previous result, then searches the sorted candidates from the current height
        /// upward. Example: with candidate distances 1, 2 and 4 and height 2, the key 2 minus
        /// epsilon is not found, its complement gives index 1, and the candidate at 2 is tried
        /// first. Returns true when the split target changed.
        /// </summary>
        public bool FindBestSplit(double distance) {
            SkeletonNode skeletonNode = splitTarget;
            splitTarget = null;
            bestSplit = null;

            BuildSplitCandidates();

            if (splitCandidates == null) {
                return false;
            }

            SplitCandidate info = new SplitCandidate();
            // The lower bound is shifted down by the tolerance so candidates exactly at distance are
            // still found; a negative BinarySearch result is complemented into the insertion
            // index.
            info.SetDistance(distance - Geometry.GetEpsilon());
            int num = splitCandidates.BinarySearch(info, SplitCandidateComparer.instance);
            if (num < 0) {
                num = ~num;
            }

            Skeleton skeleton = GetRing().GetOwner();
            bool flag = skeleton.HasHoles();

            // splitCandidates is sorted by distance, so the first valid entry from num on is the nearest
            // split.
            for (int i = num; i < splitCandidates.Count; i++) {
                SplitCandidate info2 = splitCandidates[i];
                // Candidates on this node's own edges or on its neighbours' adjacent edges,
                // candidates below the height and candidates without a target are passed over.
                if (GetOutgoingEdge() != info2.GetEdge() && GetIncomingEdge() != info2.GetEdge() && GetNext().GetOutgoingEdge() != info2.GetEdge() && GetPrevious().GetIncomingEdge() != info2.GetEdge()
                    && info2.GetDistance() >= distance - Geometry.GetEpsilon() && info2.GetTarget() != null) {
                    bestSplit = info2;
                    splitTarget = info2.GetTarget();
                    break;
                }
            }

            return skeletonNode != splitTarget;
        }

        /// <summary>
        /// A split wins only when it is strictly nearer than the neighbour meeting, so a tie goes
        /// to the meeting. With no meeting, distanzaIntersezione is MaxValue and any finite best
        /// split wins.
        /// </summary>
        public bool IsSplitEvent() {
            return bestSplit != null && bestSplit.GetDistance() < distanzaIntersezione;
        }

        /// <summary>
        /// Removes the link on both sides.
        /// </summary>
        public void RemoveChild(SkeletonNode child) {
            figli.Remove(child);
            child.genitori.Remove(this);
        }

        public void SetHasEvent(bool hasEvent) {
            flags.Set(bitHasEvent, hasEvent);
        }

        /// <summary>
        /// Overrides the computed distance until the next SetPointAndEdges recomputes it.
        /// </summary>
        public void SetDistance(double distance) {
            distanza = distance;
        }

        public bool IsParallel() {
            return flags.Get(bitParallel);
        }

        /// <summary>
        /// Both insertion helpers need the node to be in a ring.
        /// </summary>
        public void InsertBefore(SkeletonNode node) {
            GetRing().InsertBefore(this, node);
        }

        public void SetConvex(bool isConvex) {
            flags.Set(bitConvex, isConvex);
        }

        public bool IsConvex() {
            return flags.Get(bitConvex);
        }

        public void InsertAfter(SkeletonNode node) {
            GetRing().InsertAfter(this, node);
        }

        public void SetCreatedByEvent(bool isCreatedByEvent) {
            flags.Set(bitCreatedByEvent, isCreatedByEvent);
        }

        public bool IsFromAntiparallel() {
            return flags.Get(bitFromAntiparallel);
        }

        /// <summary>
        /// A random value fixed on the first call. Equals is not overridden, so equality stays by
        /// reference and the hash stays consistent with it.
        /// </summary>
        public override int GetHashCode() {
            if (hashCode == null) {
                hashCode = Guid.NewGuid().GetHashCode();
            }
            return hashCode.Value;
        }

        public double GetDistance() {
            return distanza;
        }

        public bool HasEvent() {
            return flags.Get(bitHasEvent);
        }

        public PuntoDueD GetPoint() {
            return punto;
        }

        /// <summary>
        /// Lazily creates the next node once; later calls return the cached one until
        /// UpdateEvolved(double) updates it.
        /// </summary>
        public SkeletonNode GetOrCreateEvolved() {
            // Runs both searches at the node's own distance and builds the successor for the first
            // case that applies: split, then neighbour meeting, then none. Event successors come
            // from the constructors that set bitCreatedByEvent.
            if (evoluto == null) {
                FindNeighbourMeeting(GetDistance());
                FindBestSplit(GetDistance());

                if (IsSplitEvent()) {
                    evoluto = new SkeletonNode(bestSplit.GetPoint(), GetIncomingEdge(), GetOutgoingEdge(), bestSplit, splitTarget);
                    if (IsAntiparallel()) {
                        evoluto.SetDistance(GetDistance());
                        evoluto.SetFromAntiparallel(true);
                    } else if (splitTarget.IsAntiparallel()) {
                        evoluto.SetDistance(splitTarget.GetDistance());
                    }

                    // A split successor has only this node as parent; a meeting successor also
                    // gets the neighbour as a second parent.
                    AddChild(evoluto);
                    return evoluto;
                }

                if (vicinoIntersezione != null) {
                    evoluto = new SkeletonNode(puntoIntersezione, ifaceIntersezione, outfaceIntersezione, true);
                    if (IsAntiparallel()) {
                        evoluto.SetDistance(GetDistance());
                        evoluto.SetFromAntiparallel(true);
                    } else if (vicinoIntersezione.IsAntiparallel()) {
                        evoluto.SetDistance(vicinoIntersezione.GetDistance());
                    }

                    AddChild(evoluto);
                    vicinoIntersezione.AddChild(evoluto);
                    return evoluto;
                }

                // With no event ahead the node just continues with the same point and lines,
                // marked with bitHasEvent cleared.
                evoluto = new SkeletonNode(GetPoint(), GetIncomingEdge(), GetOutgoingEdge());
                // No parent link is made here, so this successor has no parents until
                // UpdateEvolved links it for an event.
                evoluto.SetHasEvent(false);
            }

            return evoluto;
        }

        public IEnumerable<SkeletonNode> GetChildren() {
            return figli;
        }

        public int GetParentCount() {
            return genitori.Count;
        }

        public SkeletonNode GetPrevious() {
            return precedente;
        }

        public void RemoveFromRing() {
            GetRing().Remove(this);
        }

        public SkeletonNode GetSplitTarget() {
            return splitTarget;
        }

        public Line GetBisector() {
            return bisector;
        }

        public SplitCandidate GetBestSplit() {
            return bestSplit;
        }

        public VertexRing GetRing() {
            return regione;
        }

        public bool IsAntiparallel() {
            return flags.Get(bitAntiparallel);
        }

        public bool IsCreatedByEvent() {
            return flags.Get(bitCreatedByEvent);
        }

        /// <summary>
        /// Sets regione directly rather than through SetRing, so the outgoing edge's active list is
        /// left as it is. The candidate list is emptied but kept.
        /// </summary>
        public void ClearRingState() {
            regione = null;
            splitTarget = null;
            if (splitCandidates != null) {
                splitCandidates.Clear();
            }
        }

        public SkeletonEdge GetOutgoingEdge() {
            return outgoingEdge;
        }

        public int GetChildCount() {
            return figli.Count;
        }

        public IEnumerable<SkeletonNode> GetParents() {
            return genitori;
        }

        public SkeletonNode GetNext() {
            return successivo;
        }

        /// <summary>
        /// Orders candidates by ascending distance. Equal distances compare as 0, and List.Sort is
        /// unstable, so their order after sorting is not fixed.
        /// </summary>
        private class SplitCandidateComparer : IComparer<SplitCandidate> {
            public static SplitCandidateComparer instance = new SplitCandidateComparer();

            public int Compare(SplitCandidate info1, SplitCandidate info2) {
                if (info1 != info2) {
                    if (info1.GetDistance() > info2.GetDistance()) {
                        return 1;
                    }

                    if (info1.GetDistance() < info2.GetDistance()) {
                        return -1;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Equals is not overridden, so each DataKey instance is a separate key in datiAggiuntivi
        /// even if two hashes collide.
        /// </summary>
        public class DataKey {
            private int codice = Guid.NewGuid().GetHashCode();

            public override int GetHashCode() {
                return codice;
            }
        }
    }
}
