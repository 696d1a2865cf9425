/*
 * Tests for the geometric primitives: vectors, lines used as segments and as rays, the
 * ray-crossing helper and boxes. The assertions fix the angle ranges in both rotation senses,
 * which side counts as "right", how segment crossings and distances are reported, that a line
 * keeps copies of the points and vector it was built from, and how boxes order their corners, grow
 * and test points.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace OffsetPath.Tests
{
    public class PrimitivesTests
    {
        /// <summary>
        /// Number of decimal places every floating-point assertion in this class must match.
        /// </summary>
        private const int Digits = 9;

        private static void AssertVector(double x, double y, Vector v)
        {
            Assert.Equal(x, v.dx, Digits);
            Assert.Equal(y, v.dy, Digits);
        }

        private static void AssertPoint(double x, double y, PuntoDueD p)
        {
            Assert.Equal(x, p.X, Digits);
            Assert.Equal(y, p.Y, Digits);
        }

        [Fact]
        public void VectorAnglesAndRotationsFollowTheClockwiseConventions()
        {
            var east = new Vector(1, 0);
            var north = new Vector(0, 1);

            // North to east is a quarter turn clockwise, and the reverse pair gives 3π/2. So
            // angles are not signed and fall in [0, 2π).
            Assert.Equal(Math.PI / 2, north.ClockwiseAngleTo(east), Digits);
            Assert.Equal(3 * Math.PI / 2, east.ClockwiseAngleTo(north), Digits);
            Assert.Equal(Math.PI / 2, east.CounterClockwiseAngleTo(north), Digits);
            Assert.Equal(3 * Math.PI / 2, north.CounterClockwiseAngleTo(east), Digits);
            // The target sits a hair counterclockwise of east, so its clockwise angle is almost
            // 2π. The result must still be 0, so near-full turns wrap to zero.
            Assert.Equal(0.0, east.ClockwiseAngleTo(new Vector(1, 1E-17)), Digits);
            Assert.Equal(0.0, east.CounterClockwiseAngleTo(new Vector(1, -1E-17)), Digits);

            var clockwise = new Vector(0, 1);
            clockwise.RotateClockwise(Math.PI / 2);
            AssertVector(1, 0, clockwise);

            var counterClockwise = new Vector(1, 0);
            counterClockwise.RotateCounterClockwise(Math.PI / 2);
            AssertVector(0, 1, counterClockwise);

            var left = new Vector(1, 0);
            left.TurnLeft();
            AssertVector(0, 1, left);

            var right = new Vector(1, 0);
            right.TurnRight();
            AssertVector(0, -1, right);

            // Length 5 is scaled by -2/5, giving (-1.2, -1.6). A negative length reverses the
            // direction as well as resizing it.
            var flipped = new Vector(3, 4);
            flipped.SetLength(-2.0);
            AssertVector(-1.2, -1.6, flipped);
        }

        [Fact]
        public void SideTestIsTrueOnTheRightWhichIsInsideAClockwiseOutline()
        {
            var east = new Line(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 0.0));
            // For a line heading east, the right-hand side is negative y.
            Assert.True(east.IsPointOnRight(new PuntoDueD(5.0, -1.0)));
            Assert.False(east.IsPointOnRight(new PuntoDueD(5.0, 1.0)));

            // Left edge of the clockwise square (0,0) -> (0,10) -> (10,10) -> (10,0).
            var up = new Line(new PuntoDueD(0.0, 0.0), new PuntoDueD(0.0, 10.0));
            // Heading up, the right side is +x, which is the square's interior.
            Assert.True(up.IsPointOnRight(new PuntoDueD(5.0, 5.0)));
            Assert.False(up.IsPointOnRight(new PuntoDueD(-5.0, 5.0)));
        }

        [Fact]
        public void SegmentsIntersectMeasureDistancesAndCopyTheirPoints()
        {
            var diagonal = new Line(new PuntoDueD(0.0, 0.0), new PuntoDueD(10.0, 10.0));
            // The list is seeded with a sentinel, and the crossing must land at index 1. So
            // Intersect appends and does not clear.
            var found = new List<PuntoDueD> { new PuntoDueD(-1.0, -1.0) };
            Assert.True(diagonal.Intersect(new Line(new PuntoDueD(0.0, 10.0), new PuntoDueD(10.0, 0.0)), found));
            Assert.Equal(2, found.Count);
            AssertPoint(5, 5, found[1]);

            var none = new List<PuntoDueD>();
            // These segments are collinear and overlapping, which counts as no intersection.
            Assert.False(diagonal.Intersect(new Line(new PuntoDueD(5.0, 5.0), new PuntoDueD(20.0, 20.0)), none));
            // The infinite lines meet at (3, 3), which lies outside the second segment's x range
            // of 6 to 10.
            Assert.False(diagonal.Intersect(new Line(new PuntoDueD(6.0, 0.0), new PuntoDueD(10.0, -4.0)), none));
            // The lines meet at (5, 5), beyond the end (1, 1) of the short segment.
            Assert.False(new Line(new PuntoDueD(0.0, 0.0), new PuntoDueD(1.0, 1.0))
                .Intersect(new Line(new PuntoDueD(0.0, 10.0), new PuntoDueD(10.0, 0.0)), none));
            // Failed calls leave the output list untouched.
            Assert.Empty(none);

            var start = new PuntoDueD(0.0, 0.0);
            var end = new PuntoDueD(10.0, 0.0);
            var segment = new Line(start, end);
            var beyondEnd = new PuntoDueD(13.0, 4.0);
            // DistanceTo measures to the segment. (13, 4) lies past the end (10, 0), so the
            // distance is sqrt(3² + 4²) = 5.
            Assert.Equal(5.0, segment.DistanceTo(beyondEnd), Digits);
            Assert.Equal(3.0, segment.DistanceTo(new PuntoDueD(5.0, -3.0)), Digits);
            // DistanceToLine uses the infinite line, giving 4. Its foot (13, 0) may lie outside
            // the segment.
            Assert.Equal(4.0, segment.DistanceToLine(beyondEnd), Digits);
            var foot = new PuntoDueD();
            Assert.Equal(4.0, segment.DistanceToLine(beyondEnd, foot), Digits);
            AssertPoint(13, 0, foot);

            // Changing the original points after construction must not move the segment.
            start.X = 5.0;
            end.Y = 7.0;
            AssertPoint(0, 0, segment.Start());
            AssertPoint(10, 0, segment.End());

            // The same holds for a ray: changing the point or the vector it was built from leaves
            // its start and direction unchanged.
            var direction = new Vector(1.0, 0.0);
            var ray = new Line(start, direction);
            start.X = 50.0;
            direction.TurnLeft();
            AssertPoint(5, 0, ray.Start());
            AssertVector(1, 0, ray.direction);

            // Directions parallel within the tolerance, on two lines: no crossing, not one far away.
            Assert.Null(Geometry.RayIntersection(new PuntoDueD(0.0, 0.0), new Vector(1.0, 0.0), new PuntoDueD(0.0, -1.0), new Vector(1.0, 1E-10)));
        }

        [Fact]
        public void BoxesNormaliseTheirCornersUniteAndContainPoints()
        {
            // The corner values come in mixed order. The top-left corner takes the smallest x and
            // largest y, so y grows upward.
            var box = new Box(12.0, 3.0, 2.0, 8.0);
            AssertPoint(2, 8, box.GetTopLeft());
            AssertPoint(12, 3, box.GetBottomRight());

            // A default box joined with one box yields exactly that box, so the empty box adds no
            // corner of its own.
            var union = new Box();
            union.Include(box);
            AssertPoint(2, 8, union.GetTopLeft());
            AssertPoint(12, 3, union.GetBottomRight());
            // Joining with x -1..0 and y 10..20 widens the left edge to -1 and raises the top to
            // 20.
            union.Include(new Box(0.0, 20.0, -1.0, 10.0));
            AssertPoint(-1, 20, union.GetTopLeft());
            AssertPoint(12, 3, union.GetBottomRight());

            Assert.True(union.Contains(new PuntoDueD(5.0, 15.0)));
            // A point on the corner counts as contained, so the boundary is inclusive.
            Assert.True(union.Contains(new PuntoDueD(12.0, 3.0)));
            Assert.False(union.Contains(new PuntoDueD(13.0, 15.0)));
            Assert.False(union.Contains(new PuntoDueD(5.0, 2.0)));
        }
    }
}
