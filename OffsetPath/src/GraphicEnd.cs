/*
 * Renders 2D geometry onto a System.Drawing Graphics after mapping model coordinates to screen
 * coordinates through the public offset and scale fields. TransformPoint applies that mapping:
 * subtract offset, then multiply by scale. Lines, boxes, triangles, circles, arcs and profiles of
 * lines and arcs each have a draw (outline) and a fill method. Arcs go through
 * EstraiProprietaDaArcoInElisse, which turns them into a bounding rectangle plus integer start and
 * sweep degrees for GDI+. Profiles become a GraphicsPath in BuildPath for filling, and are drawn
 * element by element in DisegnaProfilo for outlines. Set offset and scale before drawing, since
 * every method reads them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace OffsetPath
{
    public class GraphicEnd
    {
		/// <summary>
		/// Walks the profile's elements in list order and appends each Line and Arc to one figure;
		/// elements of any other type are skipped. An empty list returns an empty path and does not
		/// call CloseFigure.
		/// </summary>
		private GraphicsPath BuildPath(OffsetProfilo2D profile)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			if (profile.GetListaLineaArco().Count != 0)
			{
				for (int i = 0; i < profile.GetListaLineaArco().Count; i++)
				{
					if (profile.GetListaLineaArco()[i] is Line)
					{
						PuntoDueD start = profile.GetListaLineaArco()[i].Start();
						PuntoDueD end = profile.GetListaLineaArco()[i].End();
						this.TransformPoint(start);
						this.TransformPoint(end);
						graphicsPath.AddLine((float)start.X, (float)start.Y, (float)end.X, (float)end.Y);
					}
					else
					{
						if (profile.GetListaLineaArco()[i] is Arc)
						{
							Box bounds = new Box();
							int startAngle = 0;
							int sweepAngle = 0;
							this.EstraiProprietaDaArcoInElisse(profile.GetListaLineaArco()[i] as Arc, bounds, ref startAngle, ref sweepAngle);
							// A zero sweep, or a side that truncates to 0 (a box 0.7 wide gives
							// width 0), is raised to 1 so GDI+ never gets an empty arc.
							// FillArcElement and DisegnaArco use the same clamp.
							if (sweepAngle == 0)
							{
								sweepAngle = 1;
							}
							int width = (int)bounds.Width();
							if (width == 0)
							{
								width = 1;
							}
							int height = (int)bounds.Height();
							if (height == 0)
							{
								height = 1;
							}
							graphicsPath.AddArc((float)bounds.GetTopLeft().X, (float)bounds.GetBottomRight().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
						}
					}
				}
				// CloseFigure adds a segment from the last point back to the first, so a profile
				// whose ends do not meet still gives a closed region to fill.
				graphicsPath.CloseFigure();
			}
			return graphicsPath;
		}

		/// <summary>
		/// Mutates the point in place: it subtracts the offset and then scales by scale. With
		/// offset=(10,5) and scale=(2,-2), the point (12,7) becomes (4,-4). A negative scale.Y flips the y axis
		/// to screen direction.
		/// </summary>
		private void TransformPoint(PuntoDueD point)
		{
			point.X -= this.offset.X;
			point.Y -= this.offset.Y;
			point.X *= this.scale.X;
			point.Y *= this.scale.Y;
		}

		/// <summary>
		/// Transforms the endpoints that Start and End return, then draws. Any exception from
		/// DrawLine is caught and dropped, so one failed segment does not stop DisegnaProfilo or
		/// DrawTriangle.
		/// </summary>
		public void DisegnaLinea(Line line, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			PuntoDueD start = line.Start();
			PuntoDueD end = line.End();
			this.TransformPoint(start);
			this.TransformPoint(end);
			try
			{
				graphics.DrawLine(pen, (float)start.X, (float)start.Y, (float)end.X, (float)end.Y);
			}
			catch (Exception)
			{
			}
		}

		public void FillBox(Box box, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			PuntoDueD topLeft = new PuntoDueD(box.GetTopLeft());
			PuntoDueD bottomRight = new PuntoDueD(box.GetBottomRight());
			this.TransformPoint(topLeft);
			this.TransformPoint(bottomRight);
			float left = (float)topLeft.X;
			// A negative scale swaps the corners on its axis, so the other corner supplies the left
			// (x scale) or the top (y scale). The width and height use Math.Abs for the same reason.
			if (this.scale.X < 0.0)
			{
				left = (float)bottomRight.X;
			}
			float top = (float)bottomRight.Y;
			if (this.scale.Y < 0.0)
			{
				top = (float)topLeft.Y;
			}
			try
			{
				graphics.FillRectangle(brush, left, top, (float)Math.Abs(topLeft.X - bottomRight.X), (float)Math.Abs(topLeft.Y - bottomRight.Y));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same corner choice and Math.Abs sizes as FillBox, but draws an outline instead of
		/// filling.
		/// </summary>
		public void DrawBox(Box box, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			PuntoDueD topLeft = new PuntoDueD(box.GetTopLeft());
			PuntoDueD bottomRight = new PuntoDueD(box.GetBottomRight());
			this.TransformPoint(topLeft);
			this.TransformPoint(bottomRight);
			float left = (float)topLeft.X;
			if (this.scale.X < 0.0)
			{
				left = (float)bottomRight.X;
			}
			float top = (float)bottomRight.Y;
			if (this.scale.Y < 0.0)
			{
				top = (float)topLeft.Y;
			}
			try
			{
				graphics.DrawRectangle(pen, left, top, (float)Math.Abs(topLeft.X - bottomRight.X), (float)Math.Abs(topLeft.Y - bottomRight.Y));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The vertices are copied before transforming, so the triangle's own points keep model
		/// coordinates. The three lines end back at vertex A, forming one closed figure. No try
		/// block here, so an exception from FillPath reaches the caller.
		/// </summary>
		public void FillTriangle(Triangle triangle, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			using GraphicsPath graphicsPath = new GraphicsPath();
			PuntoDueD vertexA = new PuntoDueD(triangle.vertexA);
			PuntoDueD vertexB = new PuntoDueD(triangle.vertexB);
			PuntoDueD vertexC = new PuntoDueD(triangle.vertexC);
			this.TransformPoint(vertexA);
			this.TransformPoint(vertexB);
			this.TransformPoint(vertexC);
			graphicsPath.AddLine((float)vertexA.X, (float)vertexA.Y, (float)vertexB.X, (float)vertexB.Y);
			graphicsPath.AddLine((float)vertexB.X, (float)vertexB.Y, (float)vertexC.X, (float)vertexC.Y);
			graphicsPath.AddLine((float)vertexC.X, (float)vertexC.Y, (float)vertexA.X, (float)vertexA.Y);
			graphics.FillPath(brush, graphicsPath);
		}

		/// <summary>
		/// Each edge becomes a new Line drawn through DisegnaLinea, which transforms its endpoints.
		/// </summary>
		public void DrawTriangle(Triangle triangle, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			this.DisegnaLinea(new Line(triangle.vertexA, triangle.vertexB), graphics, pen);
			this.DisegnaLinea(new Line(triangle.vertexB, triangle.vertexC), graphics, pen);
			this.DisegnaLinea(new Line(triangle.vertexC, triangle.vertexA), graphics, pen);
		}

		/// <summary>
		/// Fills the outer profile with its holes cut out. An outer profile with no elements draws
		/// nothing, even if holes exist.
		/// </summary>
		public void FillShape(PolygonalShape shape, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			if (shape.GetExternPolygon().GetListaLineaArco().Count != 0)
			{
				using GraphicsPath graphicsPath = this.BuildPath(shape.GetExternPolygon());
				for (int i = 0; i < shape.holesCount(); i++)
				{
					// A hole profile with two or fewer elements is skipped and stays filled.
					if (shape.GetHolesProfileAt(i).GetListaLineaArco().Count > 2)
					{
						using GraphicsPath holePath = this.BuildPath(shape.GetHolesProfileAt(i));
						// With connect set to false, each hole stays its own figure. Alternate
						// (even-odd) fill then leaves unpainted any point that lies inside both
						// the outer figure and one hole.
						graphicsPath.AddPath(holePath, false);
					}
				}
				graphicsPath.FillMode = FillMode.Alternate;
				try
				{
					graphics.FillPath(brush, graphicsPath);
				}
				catch (Exception)
				{
                }
			}
		}

		/// <summary>
		/// Outlines only: the outer profile first, then every hole, through DisegnaProfilo.
		/// </summary>
		public void DisegnaPolygonoAncheConIsole(PolygonalShape shape, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			this.DisegnaProfilo(shape.GetExternPolygon(), graphics, pen);
			for (int i = 0; i < shape.holesCount(); i++)
			{
				this.DisegnaProfilo(shape.GetHolesProfileAt(i), graphics, pen);
			}
		}

		/// <summary>
		/// Fills the region between an arc and its chord. The arc and the chord form one path.
		/// </summary>
		public void FillArcElement(CircularSegment arcElement, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			Box bounds = new Box();
			int startAngle = 0;
			int sweepAngle = 0;
			this.EstraiProprietaDaArcoInElisse(arcElement.GetArc(), bounds, ref startAngle, ref sweepAngle);
			if (sweepAngle == 0)
			{
				sweepAngle = 1;
			}
			int width = (int)bounds.Width();
			if (width == 0)
			{
				width = 1;
			}
			int height = (int)bounds.Height();
			if (height == 0)
			{
				height = 1;
			}
			using GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddArc((float)bounds.GetTopLeft().X, (float)bounds.GetBottomRight().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
			PuntoDueD chordStart = arcElement.GetArc().GetChord().Start();
			PuntoDueD chordEnd = arcElement.GetArc().GetChord().End();
			this.TransformPoint(chordStart);
			this.TransformPoint(chordEnd);
			// The chord is added from its end back to its start, continuing from where the arc
			// stops, so the figure closes on itself.
			graphicsPath.AddLine((float)chordEnd.X, (float)chordEnd.Y, (float)chordStart.X, (float)chordStart.Y);
			graphics.FillPath(brush, graphicsPath);
		}

		public void DrawArcElement(CircularSegment arcElement, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			this.DisegnaArco(arcElement.GetArc(), graphics, pen);
			this.DisegnaLinea(arcElement.GetArc().GetChord(), graphics, pen);
		}

		/// <summary>
		/// The bounds box is local, so transforming its corners in place changes only this box.
		/// </summary>
		public void FillCircle(Circle circle, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			Box bounds = new Box();
			circle.GetBoundingBox(bounds);
			this.TransformPoint(bounds.GetBottomRight());
			this.TransformPoint(bounds.GetTopLeft());
			try
			{
				graphics.FillEllipse(brush, (float)bounds.GetTopLeft().X, (float)bounds.GetBottomRight().Y, (float)bounds.Width(), (float)bounds.Height());
			}
			catch (Exception)
			{
			}
		}

		public void DrawCircle(Circle circle, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			Box bounds = new Box();
			circle.GetBoundingBox(bounds);
			this.TransformPoint(bounds.GetBottomRight());
			this.TransformPoint(bounds.GetTopLeft());
			graphics.DrawEllipse(pen, (float)bounds.GetTopLeft().X, (float)bounds.GetBottomRight().Y, (float)bounds.Width(), (float)bounds.Height());
		}

		/// <summary>
		/// Converts the arc with EstraiProprietaDaArcoInElisse, clamps zero sizes as BuildPath
		/// does, and swallows exceptions from DrawArc.
		/// </summary>
		public void DisegnaArco(Arc arco, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			Box bounds = new Box();
			int startAngle = 0;
			int sweepAngle = 0;
			this.EstraiProprietaDaArcoInElisse(arco, bounds, ref startAngle, ref sweepAngle);
			if (sweepAngle == 0)
			{
				sweepAngle = 1;
			}
			int width = (int)bounds.Width();
			if (width == 0)
			{
				width = 1;
			}
			int height = (int)bounds.Height();
			if (height == 0)
			{
				height = 1;
			}
			try
			{
				graphics.DrawArc(pen, (float)bounds.GetTopLeft().X, (float)bounds.GetBottomRight().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
            }
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Fills the closed path from BuildPath. An empty profile gives an empty path.
		/// </summary>
		public void FillProfile(OffsetProfilo2D profile, System.Drawing.Graphics graphics, System.Drawing.Brush brush)
		{
			using GraphicsPath path = this.BuildPath(profile);
			try
			{
				graphics.FillPath(brush, path);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Draws each element separately, so unlike BuildPath no closing segment is added between
		/// the last and first elements.
		/// </summary>
		public void DisegnaProfilo(OffsetProfilo2D profile, System.Drawing.Graphics graphics, System.Drawing.Pen pen)
		{
			for (int i = 0; i < profile.GetListaLineaArco().Count; i++)
			{
				if (profile.GetListaLineaArco()[i] is Line)
				{
					this.DisegnaLinea(profile.GetListaLineaArco()[i] as Line, graphics, pen);
				}
				else if (profile.GetListaLineaArco()[i] is Arc)
				{
					this.DisegnaArco(profile.GetListaLineaArco()[i] as Arc, graphics, pen);
				}
			}
		}

		/// <summary>
		/// Fills bounds with the transformed box around the arc's circle and returns GDI+ start and
		/// sweep angles in whole degrees, measured in screen coordinates.
		/// </summary>
		private void EstraiProprietaDaArcoInElisse(Arc arc, Box bounds, ref int startDegrees, ref int sweepDegrees)
		{
			PuntoDueD center = arc.Centre();
			// A square of side 2·radius around the centre. In model space the top-left corner has
			// the larger y.
			bounds.Set(center.X - arc.radius, center.Y + arc.radius, center.X + arc.radius, center.Y - arc.radius);
			this.TransformPoint(bounds.GetTopLeft());
			this.TransformPoint(bounds.GetBottomRight());
			bounds.Include(bounds);
			PuntoDueD start = arc.GetChord().Start();
			PuntoDueD end = arc.GetChord().End();
			this.TransformPoint(center);
			this.TransformPoint(start);
			this.TransformPoint(end);
			Vector toStart = new Vector(center, start);
			Vector toEnd = new Vector(center, end);
			Vector xAxis = new Vector(100.0, 0.0);
			// The start angle is measured counterclockwise from the +x direction to the vector
			// from the transformed centre to the transformed start point, then multiplied by
			// Constants.toDegree.
			double startAngle = xAxis.CounterClockwiseAngleTo(toStart) * Constants.toDegree;
			double sweepAngle = 0.0;
			// With scale (1,-1) the product is -1, so the view is mirrored: a counterclockwise arc
			// gives true XOR true = false and gets a negative clockwise sweep. With scale (2,2)
			// the same arc keeps a positive counterclockwise sweep.
			bool mirrored = this.scale.X * this.scale.Y < 0.0;
			if (arc.counterClockwise ^ mirrored)
			{
				sweepAngle = toStart.CounterClockwiseAngleTo(toEnd) * Constants.toDegree;
			}
			else
			{
				sweepAngle = -toStart.ClockwiseAngleTo(toEnd) * Constants.toDegree;
			}
			// The casts truncate toward zero: 89.9 becomes 89, and a sweep of -0.5 becomes 0,
			// which callers then raise to 1.
			startDegrees = (int)startAngle;
			sweepDegrees = (int)sweepAngle;
		}

		/// <summary>
		/// The offset is subtracted first, then the result is multiplied by scale. The defaults,
		/// (0,0) and (1,1), leave points unchanged.
		/// </summary>
		public PuntoDueD offset = new PuntoDueD(0.0, 0.0, false);
		public PuntoDueD scale = new PuntoDueD(1.0, 1.0, false);
    }
}
