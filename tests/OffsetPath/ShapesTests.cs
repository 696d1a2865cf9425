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
            var shape = new PolygonalShape(new ClassN(Square(0, 0, 100), false));
            var hole = new ClassN();
            hole.MathodA1(Square(30, 30, 40), true);

            Assert.True(shape.c(hole));
            shape.MethodA1(hole);

            Assert.True(shape.MethodA1(new PuntoDueD(10.0, 10.0)));
            Assert.True(shape.MethodA1(new PuntoDueD(85.0, 50.0)));
            Assert.False(shape.MethodA1(new PuntoDueD(50.0, 50.0)));
            Assert.False(shape.MethodA1(new PuntoDueD(150.0, 50.0)));
            Assert.False(shape.MethodA1(new PuntoDueD(-5.0, 50.0)));

            var crossingOutline = new ClassN();
            crossingOutline.MathodA1(Square(80, 80, 40), true);
            var insideHole = new ClassN();
            insideHole.MathodA1(Square(40, 40, 10), true);
            var aroundHole = new ClassN();
            aroundHole.MathodA1(Square(20, 20, 60), true);
            var elsewhereInRing = new ClassN();
            elsewhereInRing.MathodA1(Square(5, 5, 10), true);

            Assert.False(shape.c(crossingOutline));
            Assert.False(shape.c(insideHole));
            Assert.False(shape.c(aroundHole));
            Assert.True(shape.c(elsewhereInRing));
        }

        [Fact]
        public void LoopSelfIntersectionIsFoundWithTheIndicesOfTheCrossingElements()
        {
            var bowTie = Loop(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 10.0), new PuntoDueD(10.0, 0.0), new PuntoDueD(0.0, 10.0));
            var points = new List<PuntoDueD>();
            var first = new List<int>();
            var second = new List<int>();
            bowTie.MethodA(points, first, second);

            Assert.Single(points);
            Assert.Equal(5.0, points[0].X, 9);
            Assert.Equal(5.0, points[0].Y, 9);
            Assert.Equal(new[] { 0 }, first);
            Assert.Equal(new[] { 2 }, second);

            var square = Loop(Square(0, 0, 10).ToArray());
            points.Clear();
            first.Clear();
            second.Clear();
            square.MethodA(points, first, second);
            Assert.Empty(points);
            Assert.Empty(first);
            Assert.Empty(second);

            var crossed = new OffsetProfilo2D();
            crossed.MethodB(bowTie);
            var plain = new OffsetProfilo2D();
            plain.MethodB(square);
            Assert.True(crossed.u());
            Assert.False(plain.u());
        }

        [Fact]
        public void OutlineCopiedFromAProfileKeepsItsArcAsAChord()
        {
            var loop = Loop(new PuntoDueD(0.0, 0.0), new PuntoDueD(0.0, 100.0), new PuntoDueD(100.0, 100.0));
            loop[2] = new ForseArco2ClassQ(new PuntoDueD(100.0, 100.0), new PuntoDueD(0.0, 0.0), 100.0, false, false);
            var profile = new OffsetProfilo2D();
            profile.MethodB(loop);
            var outline = new ClassN();
            outline.MathodA1(profile);

            Assert.Equal(3, outline.GetListaLineaArco().Count);
            Assert.All(outline.GetListaLineaArco(), element => Assert.IsType<ForseLineaClassA>(element));
        }

        [Fact]
        public void ConvexHullKeepsOnlyTheCornersInClockwiseOrder()
        {
            var source = new ClassAq
            {
                new PuntoDueD(6.0, -2.0), new PuntoDueD(3.0, 3.0), new PuntoDueD(2.0, 8.0),
                new PuntoDueD(1.0, 4.0), new PuntoDueD(12.0, 3.0), new PuntoDueD(6.0, 5.0),
                new PuntoDueD(10.5, 6.5), new PuntoDueD(0.0, 0.0), new PuntoDueD(9.0, 10.0),
                new PuntoDueD(9.0, 10.0), new PuntoDueD(8.0, 1.0),
            };
            var hull = new ClassAq();
            hull.b(source);

            var expected = new[] { (0.0, 0.0), (2.0, 8.0), (9.0, 10.0), (12.0, 3.0), (6.0, -2.0) };
            Assert.Equal(expected.Length, hull.Count);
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
            var options = new ClassAg();
            var first = new PolygonalShape(new ClassN(Square(0, 0, 10), false));
            var second = new PolygonalShape(new ClassN(Square(5, 5, 10), false));

            var union = new List<PolygonalShape>();
            first.MethodA1(second, union, options);
            var intersection = new List<PolygonalShape>();
            first.MethodB1(second, intersection, options);
            var difference = new List<PolygonalShape>();
            first.c(second, difference, options);

            Assert.Equal(175.0, Area(union), 6);
            Assert.Equal(25.0, Area(intersection), 6);
            Assert.Equal(75.0, Area(difference), 6);
            Assert.Single(union);
            Assert.Single(intersection);
            Assert.Single(difference);

            var big = new PolygonalShape(new ClassN(Square(0, 0, 20), false));
            var small = new PolygonalShape(new ClassN(Square(5, 5, 4), false));
            var frame = new List<PolygonalShape>();
            big.c(small, frame, options);

            PolygonalShape ring = Assert.Single(frame);
            Assert.Equal(1, ring.holesCount());
            Assert.Equal(384.0, Area(frame), 6);
            Assert.False(ring.MethodA1(new PuntoDueD(7.0, 7.0)));
            Assert.True(ring.MethodA1(new PuntoDueD(2.0, 2.0)));
        }

        [Fact]
        public void RandomPolygonRunsThroughEveryPointClockwiseWithoutCrossing()
        {
            const int count = 300;
            var bounds = new ClassAb(-263.0, -341.0, 263.0, 341.0);
            var polygon = new ClassN();

            Assert.True(polygon.MathodA1(bounds, count, count));

            ClassO_List_LineArco loop = polygon.GetListaLineaArco();
            Assert.Equal(count, loop.Count);
            var points = new List<PuntoDueD>();
            loop.MethodA(points, new List<int>(), new List<int>());
            Assert.Empty(points);
            Assert.True(SignedArea(polygon) < 0, "the outline is not clockwise");
        }

        private static List<PuntoDueD> Square(double left, double bottom, double side)
        {
            return new List<PuntoDueD>
            {
                new PuntoDueD(left, bottom), new PuntoDueD(left + side, bottom),
                new PuntoDueD(left + side, bottom + side), new PuntoDueD(left, bottom + side),
            };
        }

        private static ClassO_List_LineArco Loop(params PuntoDueD[] points)
        {
            var loop = new ClassO_List_LineArco();
            for (int index = 0; index < points.Length; index++)
            {
                loop.Add(new ForseLineaClassA(points[index], points[(index + 1) % points.Length]));
            }
            return loop;
        }

        private static double SignedArea(OffsetProfilo2D profile)
        {
            var vertices = profile.GetListaLineaArco().Select(element => element.h()).ToList();
            double area = 0;
            for (int index = 0; index < vertices.Count; index++)
            {
                PuntoDueD start = vertices[index];
                PuntoDueD end = vertices[(index + 1) % vertices.Count];
                area += start.X * end.Y - end.X * start.Y;
            }
            return area / 2;
        }

        private static double Area(IEnumerable<PolygonalShape> shapes)
        {
            return shapes.Sum(shape => Math.Abs(SignedArea(shape.GetExternPolygon()))
                - Enumerable.Range(0, shape.holesCount()).Sum(index => Math.Abs(SignedArea(shape.GetHolesProfileAt(index)))));
        }
    }
}
