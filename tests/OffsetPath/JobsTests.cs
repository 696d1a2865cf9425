/*
 * xUnit tests that drive the offset code through its static entry points and through the drawing
 * panel and main form. Helpers build axis-aligned squares, read a profile's vertices from its
 * elements' start points, and compute areas with the shoelace formula. Another helper runs code
 * under the German culture, so the number formats with a decimal comma get exercised. The checks
 * cover nested offset levels, border strips and bands around a hole, random polygons, click-drawn
 * profiles with holes and their text round trip, flipped view rendering, rectangle clipping and
 * argument checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace OffsetPath.Tests
{
    public class JobsTests
    {
        /// <summary>
        /// 15 degrees in radians (π/180 × 15), passed as the angle to every offset call.
        /// </summary>
        private const double Angle = 0.017453292519943295 * 15.0;

        /// <summary>
        /// Exposes the protected click handler so tests can feed pixel clicks, with the left button
        /// by default.
        /// </summary>
        private class TestPanel : PanelCustom
        {
            public void ClickAt(int x, int y, MouseButtons button = MouseButtons.Left) => OnMouseClick(new MouseEventArgs(button, 1, x, y, 0));
        }

        // Made as PanelCustom makes a profile on a right click.
        private static Polygon Square(double x, double y, double side)
        {
            var profile = new Polygon();
            // The corners run counter-clockwise in a y-up frame, starting at (x, y).
            profile.BuildFromPoints(new List<PuntoDueD> { new PuntoDueD(x, y), new PuntoDueD(x + side, y), new PuntoDueD(x + side, y + side), new PuntoDueD(x, y + side) }, true);
            return profile;
        }

        private static PolygonWithHoles SquareWithHole()
        {
            // A 200-unit square centred on the origin, with a 40-unit square hole also centred
            // there.
            var shape = new PolygonWithHoles(new PolygonalShape(Square(-100, -100, 200)));
            shape.AddHole(Square(-20, -20, 40));
            return shape;
        }

        private static List<PuntoDueD> Points(OffsetProfilo2D profile) => profile.GetListaLineaArco().Select(e => e.Start()).ToList();

        private static double Area(OffsetProfilo2D profile)
        {
            var p = Points(profile);
            // Shoelace formula over the vertices, with the last vertex wrapping to the first; the
            // absolute value makes orientation irrelevant. Example: Square(0, 0, 100) gives terms
            // 0, 10000, 10000, 0, so the area is 20000 / 2 = 10000.
            return Math.Abs(Enumerable.Range(0, p.Count).Sum(i => p[i].X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * p[i].Y)) / 2;
        }

        /// <summary>
        /// Hole areas are subtracted from the outer area.
        /// </summary>
        private static double Area(PolygonalShape shape) => Area(shape.GetExternPolygon()) - Enumerable.Range(0, shape.holesCount()).Sum(i => Area(shape.GetHolesProfileAt(i)));

        // Runs the action under German number formats: comma for decimals, dot for thousands.
        private static void InGermanCulture(Action action)
        {
            // Restored in finally, so a failing action does not leave later tests under the German
            // culture.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void OffsetGivesNestedSquaresUntilTheShapeVanishesOrTimesLevels()
        {
            var levels = new List<ContenitoreLivello>();
            // Each level lies 10 further in, so the widths run 80, 60, 40, 20. A fifth level would
            // have width 0 and vanish, which leaves four levels when the limit is 0.
            Assert.True(OffsetPathMainClass.Elaborate(new PolygonWithHoles(new PolygonalShape(Square(0, 0, 100))), -10, 0, Angle, levels));
            Assert.Equal(4, levels.Count);
            for (int i = 0; i < levels.Count; i++)
            {
                var box = Assert.Single(levels[i]).GetExternPolygon().GetBounds();
                Assert.Equal(80 - 20 * i, box.Width(), 6);
                Assert.Equal(80 - 20 * i, box.Height(), 6);
            }

            // The same list is reused. Expecting 2 rather than 6 means Elaborate replaces the
            // list's content, and a limit of 2 stops after two levels.
            Assert.True(OffsetPathMainClass.Elaborate(new PolygonWithHoles(new PolygonalShape(Square(0, 0, 100))), -10, 2, Angle, levels));
            Assert.Equal(2, levels.Count);

            // The Offset button with the window's default distance, under a comma-decimal culture.
            InGermanCulture(() =>
            {
                using (var form = new Form2())
                {
                    form.Show();
                    // Find searches child controls recursively, and the first match is used.
                    var panel = (PanelCustom)form.Controls.Find("polyPanel1", true)[0];
                    panel.PlotPolygon(new PolygonalShape(Square(0, 0, 100)));
                    ((Button)form.Controls.Find("polyOffset", true)[0]).PerformClick();
                    // Expects the same four levels as the -10 run above.
                    Assert.Equal(4, panel.offsetLevels.Count);
                }
            });
        }

        [Fact]
        public void BrokenBorderGivesAStripOfTheBorderWidthAlongEveryOuterAndHoleEdge()
        {
            var strips = new Dictionary<Line, IList<Polygon>>();
            // Four outer edges and four hole edges give one strip per edge, keyed by the edge's
            // line.
            Assert.True(OffsetPathMainClass.Elaborate(SquareWithHole(), -20, Angle, strips));
            Assert.Equal(8, strips.Count);
            foreach (var pair in strips)
            {
                var distances = pair.Value.SelectMany(Points).Select(p => pair.Key.DistanceToLine(p)).ToList();
                // Every strip point lies within the border width of its edge, and the farthest
                // lies at exactly 20.
                Assert.All(distances, d => Assert.True(d <= 20 + 1e-6, "point at " + d + " from its edge"));
                Assert.Equal(20, distances.Max(), 6);
            }
        }

        [Fact]
        public void ContinuousBorderGivesTheBandAlongTheOutlineAndAroundTheHole()
        {
            var band = new ContenitoreLivello();
            Assert.True(OffsetPathMainClass.Elaborate(SquareWithHole(), -20, Angle, band));
            Assert.NotEmpty(band);
            // The outer band is 200² − 160², since 20 comes off each side. The band around the
            // hole is 80² − 40², since the 40-unit hole grows by 20 on each side. Together 14400 +
            // 4800 = 19200.
            Assert.Equal(200 * 200 - 160 * 160 + 80 * 80 - 40 * 40, band.Sum(Area), 6);
        }

        [Fact]
        public void RandomPolygonHasItsPointCountAndNoCrossingAndCanBeOffset()
        {
            var polygon = new Polygon();
            // Asks for 30 points in the box, then checks the count and that the outline never
            // crosses itself before running one offset level.
            Assert.True(polygon.CreateRandom(new Box(-270, -360, 270, 360), 30, 30));
            Assert.Equal(30, polygon.GetListaLineaArco().Count);
            var crossings = new List<PuntoDueD>();
            polygon.GetListaLineaArco().FindSelfIntersections(crossings, new List<int>(), new List<int>());
            Assert.Empty(crossings);
            var levels = new List<ContenitoreLivello>();
            Assert.True(OffsetPathMainClass.Elaborate(new PolygonWithHoles(polygon), -2, 1, Angle, levels));
            Assert.NotEmpty(Assert.Single(levels));
        }

        private static TestPanel PanelWithDrawnSquareAndHole()
        {
            // Four left clicks a few pixels off a square, closed by a right click, then a smaller
            // square inside it, closed the same way.
            var panel = new TestPanel { Size = new Size(400, 400) };
            panel.ClearAll();
            foreach (var (x, y) in new[] { (102, 99), (298, 101), (301, 297), (99, 303) })
                panel.ClickAt(x, y);
            panel.ClickAt(0, 0, MouseButtons.Right);
            foreach (var (x, y) in new[] { (150, 150), (250, 150), (250, 250), (150, 250) })
                panel.ClickAt(x, y);
            panel.ClickAt(0, 0, MouseButtons.Right);
            return panel;
        }

        [Fact]
        public void DrawnSquareInsideTheLastPolygonBecomesItsHoleAndExportImportKeepsBoth()
        {
            var panel = PanelWithDrawnSquareAndHole();
            Assert.Equal(1, panel.GetPolygonCount());
            var drawn = panel.GetPolygonAt(0);
            Assert.Equal(1, drawn.holesCount());
            // The exact value 200² − 100² means the slightly-off clicks end up on a 200-unit
            // square with a 100-unit hole.
            Assert.Equal(200 * 200 - 100 * 100, Area(drawn), 6);

            string path = Path.GetTempFileName();
            try
            {
                panel.ExportText(path);
                var other = new TestPanel { Size = new Size(400, 400) };
                other.ImportText(path);
                var imported = other.GetPolygonAt(0);
                Assert.Equal(1, imported.holesCount());
                // Outer and hole vertices must match exactly after the round trip.
                foreach (var (a, b) in new[] { (drawn.GetExternPolygon(), imported.GetExternPolygon()), (drawn.GetHolesProfileAt(0), imported.GetHolesProfileAt(0)) })
                    Assert.Equal(Points(a).Select(p => (p.X, p.Y)), Points(b).Select(p => (p.X, p.Y)));
            }
            finally
            {
                File.Delete(path);
            }

            // Fractional coordinates survive the text file under a comma-decimal culture.
            InGermanCulture(() =>
            {
                var fractional = new TestPanel { Size = new Size(400, 400) };
                fractional.PlotPolygon(new PolygonalShape(Square(0.5, -2.25, 100)));
                try
                {
                    // The temp path deleted above is reused; ExportText writes the file again.
                    fractional.ExportText(path);
                    var other = new TestPanel { Size = new Size(400, 400) };
                    other.ImportText(path);
                    Assert.Equal(Points(fractional.GetPolygonAt(0).GetExternPolygon()).Select(p => (p.X, p.Y)), Points(other.GetPolygonAt(0).GetExternPolygon()).Select(p => (p.X, p.Y)));
                }
                finally
                {
                    File.Delete(path);
                }
            });
        }

        /// <summary>
        /// True if any pixel in the 5×5 block around (x, y) is not white, which tolerates a pixel
        /// or two of offset in where a line lands.
        /// </summary>
        private static bool Inked(Bitmap bitmap, int x, int y) =>
            Enumerable.Range(x - 2, 5).Any(i => Enumerable.Range(y - 2, 5).Any(j => bitmap.GetPixel(i, j).ToArgb() != Color.White.ToArgb()));

        [Fact]
        public void AFlippedShiftedViewDrawsRectanglesAndArcsWhereTheyBelong()
        {
            // The view maps the world point (x, y) to (x, 200 - y) on the bitmap.
            var view = new GraphicEnd { offset = new PuntoDueD(0.0, 200.0), scale = new PuntoDueD(1.0, -1.0) };
            using (var bitmap = new Bitmap(200, 200))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);

                // After the flip the filled box covers pixels x 20–60 and y 10–50, so (40, 30)
                // lies inside it.
                view.FillBox(new Box(20, 150, 60, 190), graphics, Brushes.Black);
                view.DrawBox(new Box(120, 150, 180, 190), graphics, Pens.Black);
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
                // The outline's top side is at world y 190, which maps to pixel row 10.
                Assert.True(Inked(bitmap, 150, 10), "the outline's top side is missing");

                // A quarter circle about (100, 60), counter-clockwise from (140, 60) to (100, 100).
                view.DisegnaArco(new Arc(new PuntoDueD(140.0, 60.0), new PuntoDueD(100.0, 100.0), 40.0, false, true), graphics, Pens.Black);
                // The arc's midpoint at 45° is world (128.3, 88.3), which lands at pixel (128,
                // 112).
                Assert.True(Inked(bitmap, 128, 112), "the arc's middle is missing");
                // (72, 168) is the opposite point on the circle, world (71.7, 31.7); ink there
                // means the arc went the long way round.
                Assert.False(Inked(bitmap, 72, 168), "the arc runs round the far side of its circle");
            }
        }

        [Fact]
        public void RectangleClipAddsTheLastPolygonMinusTheRectangle()
        {
            var panel = PanelWithDrawnSquareAndHole();
            panel.SetRectangleMode(true);
            panel.ClickAt(200, 0);
            // The pixel corners (200, 0) and (400, 400) cover the panel's right half, which the
            // assertions below place at world x ≥ 0.
            panel.ClickAt(400, 400);
            Assert.Equal(2, panel.GetPolygonCount());
            var clipped = panel.GetPolygonAt(1);
            Assert.Equal(0, clipped.holesCount());
            // The left half of the outer square, 100 × 200, minus the left half of the hole, 50 ×
            // 100. The hole reaches the cut, so it becomes a notch and no hole remains.
            Assert.Equal(100 * 200 - 50 * 100, Area(clipped), 6);
            Assert.True(clipped.Contains(new PuntoDueD(-75, 0)));
            Assert.False(clipped.Contains(new PuntoDueD(25, 0)));
        }

        [Fact]
        public async Task OffsetEntryPointsRejectNegativeSizesAndAnglesOutsideAQuarterTurnAndAZeroDistanceGivesNoLevel()
        {
            var shape = new PolygonWithHoles(new PolygonalShape(Square(0, 0, 100)));
            var levels = new List<ContenitoreLivello>();
            // The zero-distance run goes on another task and must finish before a 10-second delay,
            // so it cannot hang, and it must add no level.
            var zero = Task.Run(() => OffsetPathMainClass.Elaborate(shape, 0, 0, Angle, levels));
            Assert.Same(zero, await Task.WhenAny(zero, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Empty(levels);

            // These lower entry points throw on -1.0, even though Elaborate accepts -10 above.
            Assert.Throws<ArgumentException>(() => OffsetPathMainClass.ElaborateOffsetLevels(shape, -1.0, 0, 0.0, levels));
            Assert.Throws<ArgumentException>(() => OffsetPathMainClass.ElaborateInnerBorder(shape, -1.0, Angle, false, new ContenitoreLivello()));
            Assert.Throws<ArgumentException>(() => OffsetPathMainClass.ElaborateBrokenBorder(shape, -1.0, Angle, false, new Dictionary<Line, IList<Polygon>>()));
            // Angles just past π/2 and just below 0 are both rejected.
            Assert.Throws<ArgumentException>(() => OffsetPathMainClass.Elaborate(shape, -10, 0, Math.PI / 2 + 0.01, levels));
            Assert.Throws<ArgumentException>(() => OffsetPathMainClass.Elaborate(shape, -10, 0, -0.01, levels));
        }
    }
}
