/*
 * Tests for shapes and outlines built from point lists and element loops. They cover containment
 * and hole fitting for a shape with a hole, finding crossings inside a loop, copying a profile
 * with its arc turned into a chord, convex hulls, and union, intersection and difference. Boolean
 * results are checked through areas from the shoelace helpers at the bottom of the class. The
 * random-outline test uses the same helpers: a negative signed area means clockwise with y
 * pointing up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace OffsetPath.Tests
{
    public class ShapesTests
    {
        [Fact]
        public void ShapeWithHoleContainsRingPointsOnlyAndAcceptsDrawnHolesInsideIt()
        {
            var shape = new PolygonalShape(new Polygon(Square(0, 0, 100), false));
            var hole = new Polygon();
            hole.BuildFromPoints(Square(30, 30, 40), true);

            // The 30..70 hole lies wholly inside the 0..100 outline, so it fits.
            Assert.True(shape.FitsAsHole(hole));
            shape.AddHole(hole);

            Assert.True(shape.Contains(new PuntoDueD(10.0, 10.0)));
            Assert.True(shape.Contains(new PuntoDueD(85.0, 50.0)));
            // (50, 50) lies in the hole, so the shape does not contain it.
            Assert.False(shape.Contains(new PuntoDueD(50.0, 50.0)));
            Assert.False(shape.Contains(new PuntoDueD(150.0, 50.0)));
            Assert.False(shape.Contains(new PuntoDueD(-5.0, 50.0)));

            var crossingOutline = new Polygon();
            crossingOutline.BuildFromPoints(Square(80, 80, 40), true);
            var insideHole = new Polygon();
            insideHole.BuildFromPoints(Square(40, 40, 10), true);
            var aroundHole = new Polygon();
            aroundHole.BuildFromPoints(Square(20, 20, 60), true);
            var elsewhereInRing = new Polygon();
            elsewhereInRing.BuildFromPoints(Square(5, 5, 10), true);

            // Spanning 80..120, this outline crosses the shape's outer boundary.
            Assert.False(shape.FitsAsHole(crossingOutline));
            // This candidate lies entirely within the existing hole.
            Assert.False(shape.FitsAsHole(insideHole));
            // Spanning 20..80, this candidate encloses the existing 30..70 hole.
            Assert.False(shape.FitsAsHole(aroundHole));
            // This candidate sits in the solid ring, clear of both the boundary and the hole, so
            // it fits.
            Assert.True(shape.FitsAsHole(elsewhereInRing));
        }

        [Fact]
        public void LoopSelfIntersectionIsFoundWithTheIndicesOfTheCrossingElements()
        {
            // The edges are 0: (0,0)-(10,10), 1: (10,10)-(10,0), 2: (10,0)-(0,10), 3:
            // (0,10)-(0,0). Only edges 0 and 2 cross, at (5, 5), and the pair is reported once.
            // Neighbouring edges that share an endpoint do not count.
            var bowTie = Loop(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 10.0), new PuntoDueD(10.0, 0.0), new PuntoDueD(0.0, 10.0));
            var points = new List<PuntoDueD>();
            var first = new List<int>();
            var second = new List<int>();
            bowTie.FindSelfIntersections(points, first, second);

            Assert.Single(points);
            Assert.Equal(5.0, points[0].X, 9);
            Assert.Equal(5.0, points[0].Y, 9);
            Assert.Equal(new[] { 0 }, first);
            Assert.Equal(new[] { 2 }, second);

            // The square's edges touch only at shared corners, so no crossing is reported.
            var square = Loop(Square(0, 0, 10).ToArray());
            points.Clear();
            first.Clear();
            second.Clear();
            square.FindSelfIntersections(points, first, second);
            Assert.Empty(points);
            Assert.Empty(first);
            Assert.Empty(second);

            // Profiles that take these loops must give the same answer as the loop search.
            var crossed = new OffsetProfilo2D();
            crossed.TakeElements(bowTie);
            var plain = new OffsetProfilo2D();
            plain.TakeElements(square);
            Assert.True(crossed.HasSelfIntersections());
            Assert.False(plain.HasSelfIntersections());
        }

        [Fact]
        public void OutlineCopiedFromAProfileKeepsItsArcAsAChord()
        {
            var loop = Loop(new PuntoDueD(0.0, 0.0), new PuntoDueD(0.0, 100.0), new PuntoDueD(100.0, 100.0));
            // The closing line is replaced by an arc of radius 100 from (100, 100) back to (0, 0).
            loop[2] = new Arc(new PuntoDueD(100.0, 100.0), new PuntoDueD(0.0, 0.0), 100.0, false, false);
            var profile = new OffsetProfilo2D();
            profile.TakeElements(loop);
            var outline = new Polygon();
            outline.CopyWithArcsAsChords(profile);

            // The copy keeps three elements and all of them are lines, so the arc becomes its
            // chord rather than being split into pieces.
            Assert.Equal(3, outline.GetListaLineaArco().Count);
            Assert.All(outline.GetListaLineaArco(), element => Assert.IsType<Line>(element));
        }

        [Fact]
        public void ConvexHullKeepsOnlyTheCornersInClockwiseOrder()
        {
            // The source includes interior points and a duplicated (9, 10); neither may appear
            // twice in the hull.
            var source = new PointList
            {
                new PuntoDueD(6.0, -2.0), new PuntoDueD(3.0, 3.0), new PuntoDueD(2.0, 8.0),
                new PuntoDueD(1.0, 4.0), new PuntoDueD(12.0, 3.0), new PuntoDueD(6.0, 5.0),
                new PuntoDueD(10.5, 6.5), new PuntoDueD(0.0, 0.0), new PuntoDueD(9.0, 10.0),
                new PuntoDueD(9.0, 10.0), new PuntoDueD(8.0, 1.0),
            };
            var hull = new PointList();
            hull.SetToConvexHull(source);

            // Read from (0, 0), the corners run up the left side and then across the top. That is
            // clockwise with y up.
            var expected = new[] { (0.0, 0.0), (2.0, 8.0), (9.0, 10.0), (12.0, 3.0), (6.0, -2.0) };
            Assert.Equal(expected.Length, hull.Count);
            // The hull's starting corner is not fixed, so the comparison rotates from (0, 0).
            // Exact equality works because hull points come from the source.
            int start = hull.FindIndex(p => p.X == 0.0 && p.Y == 0.0);
            Assert.True(start >= 0, "the corner (0, 0) is missing");
            for (int index = 0; index < expected.Length; index++)
            {
                PuntoDueD corner = hull[(start + index) % hull.Count];
                Assert.Equal(expected[index], (corner.X, corner.Y));
            }
        }

        [Fact]
        public void BooleanOperationsOfOverlappingSquaresGiveTheExpectedAreas()
        {
            var options = new Settings();
            var first = new PolygonalShape(new Polygon(Square(0, 0, 10), false));
            var second = new PolygonalShape(new Polygon(Square(5, 5, 10), false));

            var union = new List<PolygonalShape>();
            first.Union(second, union, options);
            var intersection = new List<PolygonalShape>();
            first.Intersect(second, intersection, options);
            var difference = new List<PolygonalShape>();
            first.Subtract(second, difference, options);

            // Two 10×10 squares overlap in a 5×5 patch. The union is 100 + 100 − 25 = 175, the
            // intersection 25, and the difference 100 − 25 = 75.
            Assert.Equal(175.0, Area(union), 6);
            Assert.Equal(25.0, Area(intersection), 6);
            Assert.Equal(75.0, Area(difference), 6);
            Assert.Single(union);
            Assert.Single(intersection);
            Assert.Single(difference);

            var big = new PolygonalShape(new Polygon(Square(0, 0, 20), false));
            var small = new PolygonalShape(new Polygon(Square(5, 5, 4), false));
            var frame = new List<PolygonalShape>();
            // The 4×4 square lies wholly inside the 20×20 one. The difference is therefore a
            // single shape with one hole, of area 400 − 16 = 384.
            big.Subtract(small, frame, options);

            PolygonalShape ring = Assert.Single(frame);
            Assert.Equal(1, ring.holesCount());
            Assert.Equal(384.0, Area(frame), 6);
            // (7, 7) falls in the 5..9 hole.
            Assert.False(ring.Contains(new PuntoDueD(7.0, 7.0)));
            Assert.True(ring.Contains(new PuntoDueD(2.0, 2.0)));
        }

        [Fact]
        public void RandomPolygonRunsThroughEveryPointClockwiseWithoutCrossing()
        {
            const int count = 300;
            var bounds = new Box(-263.0, -341.0, 263.0, 341.0);
            var polygon = new Polygon();

            // The 300 points are generated inside x −263..263 and y −341..341.
            Assert.True(polygon.CreateRandom(bounds, count, count));

            ElementLoop loop = polygon.GetListaLineaArco();
            // The outline has one element per generated point.
            Assert.Equal(count, loop.Count);
            var points = new List<PuntoDueD>();
            loop.FindSelfIntersections(points, new List<int>(), new List<int>());
            Assert.Empty(points);
            Assert.True(SignedArea(polygon) < 0, "the outline is not clockwise");
        }

        /// <summary>
        /// Corners are listed counterclockwise with y up: bottom-left, bottom-right, top-right,
        /// then top-left.
        /// </summary>
        private static List<PuntoDueD> Square(double left, double bottom, double side)
        {
            return new List<PuntoDueD>
            {
                new PuntoDueD(left, bottom), new PuntoDueD(left + side, bottom),
                new PuntoDueD(left + side, bottom + side), new PuntoDueD(left, bottom + side),
            };
        }

        /// <summary>
        /// Each point is joined to the next, and the modulo joins the last point back to the first
        /// to close the loop.
        /// </summary>
        private static ElementLoop Loop(params PuntoDueD[] points)
        {
            var loop = new ElementLoop();
            for (int index = 0; index < points.Length; index++)
            {
                loop.Add(new Line(points[index], points[(index + 1) % points.Length]));
            }
            return loop;
        }

        /// <summary>
        /// This is the shoelace sum over each element's start point, so an arc counts only by its
        /// start. The result is positive for counterclockwise outlines.
        /// </summary>
        private static double SignedArea(OffsetProfilo2D profile)
        {
            var vertices = profile.GetListaLineaArco().Select(element => element.Start()).ToList();
            double area = 0;
            for (int index = 0; index < vertices.Count; index++)
            {
                PuntoDueD start = vertices[index];
                PuntoDueD end = vertices[(index + 1) % vertices.Count];
                area += start.X * end.Y - end.X * start.Y;
            }
            return area / 2;
        }

        /// <summary>
        /// For each shape, the hole areas are subtracted from the outer area. Absolute values make
        /// the total independent of each outline's direction.
        /// </summary>
        private static double Area(IEnumerable<PolygonalShape> shapes)
        {
            return shapes.Sum(shape => Math.Abs(SignedArea(shape.GetExternPolygon()))
                - Enumerable.Range(0, shape.holesCount()).Sum(index => Math.Abs(SignedArea(shape.GetHolesProfileAt(index)))));
        }
    }
}
