using System;
using System.Collections.Generic;
using Xunit;

namespace OffsetPath.Tests
{
    public class PrimitivesTests
    {
        private const int Digits = 9;

        private static void AssertVector(double x, double y, ClassAtPuntoIncrementale v)
        {
            Assert.Equal(x, v.a, Digits);
            Assert.Equal(y, v.b, Digits);
        }

        private static void AssertPoint(double x, double y, PuntoDueD p)
        {
            Assert.Equal(x, p.X, Digits);
            Assert.Equal(y, p.Y, Digits);
        }

        [Fact]
        public void VectorAnglesAndRotationsFollowTheClockwiseConventions()
        {
            var east = new ClassAtPuntoIncrementale(1, 0);
            var north = new ClassAtPuntoIncrementale(0, 1);

            Assert.Equal(Math.PI / 2, north.c(east), Digits);
            Assert.Equal(3 * Math.PI / 2, east.c(north), Digits);
            Assert.Equal(Math.PI / 2, east.d(north), Digits);
            Assert.Equal(3 * Math.PI / 2, north.d(east), Digits);
            Assert.Equal(0.0, east.c(new ClassAtPuntoIncrementale(1, 1E-17)), Digits);
            Assert.Equal(0.0, east.d(new ClassAtPuntoIncrementale(1, -1E-17)), Digits);

            var clockwise = new ClassAtPuntoIncrementale(0, 1);
            clockwise.MethodB(Math.PI / 2);
            AssertVector(1, 0, clockwise);

            var counterClockwise = new ClassAtPuntoIncrementale(1, 0);
            counterClockwise.c(Math.PI / 2);
            AssertVector(0, 1, counterClockwise);

            var left = new ClassAtPuntoIncrementale(1, 0);
            left.e();
            AssertVector(0, 1, left);

            var right = new ClassAtPuntoIncrementale(1, 0);
            right.MethodB();
            AssertVector(0, -1, right);

            var flipped = new ClassAtPuntoIncrementale(3, 4);
            flipped.MethodA(-2.0);
            AssertVector(-1.2, -1.6, flipped);
        }

        [Fact]
        public void SideTestIsTrueOnTheRightWhichIsInsideAClockwiseOutline()
        {
            var east = new ForseLineaClassA(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 0.0));
            Assert.True(east.MethodB(new PuntoDueD(5.0, -1.0)));
            Assert.False(east.MethodB(new PuntoDueD(5.0, 1.0)));

            // Left edge of the clockwise square (0,0) -> (0,10) -> (10,10) -> (10,0).
            var up = new ForseLineaClassA(new PuntoDueD(0.0, 0.0), new PuntoDueD(0.0, 10.0));
            Assert.True(up.MethodB(new PuntoDueD(5.0, 5.0)));
            Assert.False(up.MethodB(new PuntoDueD(-5.0, 5.0)));
        }

        [Fact]
        public void SegmentsIntersectMeasureDistancesAndCopyTheirPoints()
        {
            var diagonal = new ForseLineaClassA(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 10.0));
            var found = new List<PuntoDueD> { new PuntoDueD(-1.0, -1.0) };
            Assert.True(diagonal.MethodB(new ForseLineaClassA(new PuntoDueD(0.0, 10.0), new PuntoDueD(10.0, 0.0)), found));
            Assert.Equal(2, found.Count);
            AssertPoint(5, 5, found[1]);

            var none = new List<PuntoDueD>();
            Assert.False(diagonal.MethodB(new ForseLineaClassA(new PuntoDueD(5.0, 5.0), new PuntoDueD(20.0, 20.0)), none));
            Assert.False(diagonal.MethodB(new ForseLineaClassA(new PuntoDueD(6.0, 0.0), new PuntoDueD(10.0, -4.0)), none));
            Assert.False(new ForseLineaClassA(new PuntoDueD(0.0, 0.0), new PuntoDueD(1.0, 1.0))
                .MethodB(new ForseLineaClassA(new PuntoDueD(0.0, 10.0), new PuntoDueD(10.0, 0.0)), none));
            Assert.Empty(none);

            var start = new PuntoDueD(0.0, 0.0);
            var end = new PuntoDueD(10.0, 0.0);
            var segment = new ForseLineaClassA(start, end);
            var beyondEnd = new PuntoDueD(13.0, 4.0);
            Assert.Equal(5.0, segment.MethodC(beyondEnd), Digits);
            Assert.Equal(3.0, segment.MethodC(new PuntoDueD(5.0, -3.0)), Digits);
            Assert.Equal(4.0, segment.e(beyondEnd), Digits);
            var foot = new PuntoDueD();
            Assert.Equal(4.0, segment.MethodB(beyondEnd, foot), Digits);
            AssertPoint(13, 0, foot);

            start.X = 5.0;
            end.Y = 7.0;
            AssertPoint(0, 0, segment.h());
            AssertPoint(10, 0, segment.i());

            var direction = new ClassAtPuntoIncrementale(1.0, 0.0);
            var ray = new ForseLineaClassA(start, direction);
            start.X = 50.0;
            direction.e();
            AssertPoint(5, 0, ray.h());
            AssertVector(1, 0, ray.b);

            // Directions parallel within the tolerance, on two lines: no crossing, not one far away.
            Assert.Null(ClassAtAs.MethodA(new PuntoDueD(0.0, 0.0), new ClassAtPuntoIncrementale(1.0, 0.0), new PuntoDueD(0.0, -1.0), new ClassAtPuntoIncrementale(1.0, 1E-10)));
        }

        [Fact]
        public void BoxesNormaliseTheirCornersUniteAndContainPoints()
        {
            var box = new ClassAb(12.0, 3.0, 2.0, 8.0);
            AssertPoint(2, 8, box.GetEndPnt());
            AssertPoint(12, 3, box.GetStartPoint());

            var union = new ClassAb();
            union.d(box);
            AssertPoint(2, 8, union.GetEndPnt());
            AssertPoint(12, 3, union.GetStartPoint());
            union.d(new ClassAb(0.0, 20.0, -1.0, 10.0));
            AssertPoint(-1, 20, union.GetEndPnt());
            AssertPoint(12, 3, union.GetStartPoint());

            Assert.True(union.d(new PuntoDueD(5.0, 15.0)));
            Assert.True(union.d(new PuntoDueD(12.0, 3.0)));
            Assert.False(union.d(new PuntoDueD(13.0, 15.0)));
            Assert.False(union.d(new PuntoDueD(5.0, 2.0)));
        }
    }
}
