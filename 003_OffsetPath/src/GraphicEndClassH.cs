using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace OffsetPath
{
    public class GraphicEndClassH
    {
		/// <summary>
		/// Builds one closed figure from the profile, mapping each point to canvas coordinates. An
		/// empty profile yields an empty path with no figure.
		/// </summary>
		private GraphicsPath BuildPath(OffsetProfilo2D profile)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			if (profile.GetListaLineaArco().Count != 0)
			{
				for (int i = 0; i < profile.GetListaLineaArco().Count; i++)
				{
					if (profile.GetListaLineaArco()[i] is ForseLineaClassA)
					{
						PuntoDueD pntoUnoA = profile.GetListaLineaArco()[i].h();
						PuntoDueD pntoDueA = profile.GetListaLineaArco()[i].i();
						this.TransformPoint(pntoUnoA);
						this.TransformPoint(pntoDueA);
						graphicsPath.AddLine((float)pntoUnoA.X, (float)pntoUnoA.Y, (float)pntoDueA.X, (float)pntoDueA.Y);
					}
					else
					{
						if (profile.GetListaLineaArco()[i] is ForseArco2ClassQ)
						{
							ClassAb bounds = new ClassAb();
							int startAngle = 0;
							int sweepAngle = 0;
							this.EstraiProprietaDaArcoInElisse(profile.GetListaLineaArco()[i] as ForseArco2ClassQ, bounds, ref startAngle, ref sweepAngle);
							// Angles and sizes are truncated to int, so tiny arcs can come out as
							// 0. They are forced to 1 so the arc call always gets a nonzero sweep
							// and size.
							if (sweepAngle == 0)
							{
								sweepAngle = 1;
							}
							int width = (int)bounds.l();
							if (width == 0)
							{
								width = 1;
							}
							int height = (int)bounds.n();
							if (height == 0)
							{
								height = 1;
							}
							graphicsPath.AddArc((float)bounds.GetEndPnt().X, (float)bounds.GetStartPoint().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
						}
					}
				}
				graphicsPath.CloseFigure();
			}
			return graphicsPath;
		}

		/// <summary>
		/// Mutates the point in place: it subtracts the offset a and then scales by b. With
		/// a=(10,5) and b=(2,-2), the point (12,7) becomes (4,-4). A negative b.Y flips the y axis
		/// to screen direction.
		/// </summary>
		private void TransformPoint(PuntoDueD point)
		{
			point.X -= this.a.X;
			point.Y -= this.a.Y;
			point.X *= this.b.X;
			point.Y *= this.b.Y;
		}

		public void DisegnaLinea(ForseLineaClassA classA0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			PuntoDueD PuntA0 = classA0.h();
			PuntoDueD PuntA1 = classA0.i();
			this.TransformPoint(PuntA0);
			this.TransformPoint(PuntA1);
			try
			{
				A_1.DrawLine(A_2, (float)PuntA0.X, (float)PuntA0.Y, (float)PuntA1.X, (float)PuntA1.Y);
			}
			catch (Exception)
			{
			}
		}

		public void MethodA(ClassAb A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			// The corners are copied first so that transforming them leaves the rectangle argument
			// unchanged.
			PuntoDueD PuntoUnoA = new PuntoDueD(A_0.GetEndPnt());
			PuntoDueD PuntoDueA = new PuntoDueD(A_0.GetStartPoint());
			this.TransformPoint(PuntoUnoA);
			this.TransformPoint(PuntoDueA);
			float left = (float)PuntoUnoA.X;
			// A negative scale swaps the corners on its axis, so the other corner supplies the left
			// (x scale) or the top (y scale). The width and height use Math.Abs for the same reason.
			if (this.b.X < 0.0)
			{
				left = (float)PuntoDueA.X;
			}
			float top = (float)PuntoDueA.Y;
			if (this.b.Y < 0.0)
			{
				top = (float)PuntoUnoA.Y;
			}
			try
			{
				A_1.FillRectangle(A_2, left, top, (float)Math.Abs(PuntoUnoA.X - PuntoDueA.X), (float)Math.Abs(PuntoUnoA.Y - PuntoDueA.Y));
			}
			catch (Exception)
			{
			}
		}

		public void MethodA(ClassAb A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			PuntoDueD PuntoUnoA = new PuntoDueD(A_0.GetEndPnt());
			PuntoDueD PuntoDueA = new PuntoDueD(A_0.GetStartPoint());
			this.TransformPoint(PuntoUnoA);
			this.TransformPoint(PuntoDueA);
			float left = (float)PuntoUnoA.X;
			if (this.b.X < 0.0)
			{
				left = (float)PuntoDueA.X;
			}
			float top = (float)PuntoDueA.Y;
			if (this.b.Y < 0.0)
			{
				top = (float)PuntoUnoA.Y;
			}
			try
			{
				A_1.DrawRectangle(A_2, left, top, (float)Math.Abs(PuntoUnoA.X - PuntoDueA.X), (float)Math.Abs(PuntoUnoA.Y - PuntoDueA.Y));
			}
			catch (Exception)
			{
			}
		}

		public void MethodA(ClassAd A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			using GraphicsPath graphicsPath = new GraphicsPath();
			PuntoDueD PuntA0 = new PuntoDueD(A_0.a);
			PuntoDueD PuntA1 = new PuntoDueD(A_0.b);
			PuntoDueD PuntA2 = new PuntoDueD(A_0.c);
			this.TransformPoint(PuntA0);
			this.TransformPoint(PuntA1);
			this.TransformPoint(PuntA2);
			graphicsPath.AddLine((float)PuntA0.X, (float)PuntA0.Y, (float)PuntA1.X, (float)PuntA1.Y);
			graphicsPath.AddLine((float)PuntA1.X, (float)PuntA1.Y, (float)PuntA2.X, (float)PuntA2.Y);
			graphicsPath.AddLine((float)PuntA2.X, (float)PuntA2.Y, (float)PuntA0.X, (float)PuntA0.Y);
			A_1.FillPath(A_2, graphicsPath);
		}

		public void MethodA(ClassAd A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			this.DisegnaLinea(new ForseLineaClassA(A_0.a, A_0.b), A_1, A_2);
			this.DisegnaLinea(new ForseLineaClassA(A_0.b, A_0.c), A_1, A_2);
			this.DisegnaLinea(new ForseLineaClassA(A_0.c, A_0.a), A_1, A_2);
		}

		public void MethodA(PolygonalShape A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			if (A_0.GetExternPolygon().GetListaLineaArco().Count != 0)
			{
				using GraphicsPath graphicsPath = this.BuildPath(A_0.GetExternPolygon());
				for (int i = 0; i < A_0.holesCount(); i++)
				{
					// Holes with two or fewer elements are skipped; they cannot enclose an area.
					if (A_0.GetHolesProfileAt(i).GetListaLineaArco().Count > 2)
					{
						using GraphicsPath holePath = this.BuildPath(A_0.GetHolesProfileAt(i));
						graphicsPath.AddPath(holePath, false);
					}
				}
				// Alternate fill leaves the hole figures unfilled inside the outer figure.
				graphicsPath.FillMode = FillMode.Alternate;
				try
				{
					A_1.FillPath(A_2, graphicsPath);
				}
				catch (Exception)
				{
                }
			}
		}

		public void DisegnaPolygonoAncheConIsole(PolygonalShape A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			this.DisegnaProfilo(A_0.GetExternPolygon(), A_1, A_2);
			for (int i = 0; i < A_0.holesCount(); i++)
			{
				this.DisegnaProfilo(A_0.GetHolesProfileAt(i), A_1, A_2);
			}
		}

		public void MethodA(ClassAn A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			ClassAb bounds = new ClassAb();
			int startAngle = 0;
			int sweepAngle = 0;
			this.EstraiProprietaDaArcoInElisse(A_0.j(), bounds, ref startAngle, ref sweepAngle);
			if (sweepAngle == 0)
			{
				sweepAngle = 1;
			}
			int width = (int)bounds.l();
			if (width == 0)
			{
				width = 1;
			}
			int height = (int)bounds.n();
			if (height == 0)
			{
				height = 1;
			}
			using GraphicsPath graphicsPath = new GraphicsPath();
			// The arc plus the chord drawn back from end to start closes the circular segment for
			// filling.
			graphicsPath.AddArc((float)bounds.GetEndPnt().X, (float)bounds.GetStartPoint().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
			PuntoDueD chordStart = A_0.j().GetLinea().h();
			PuntoDueD chordEnd = A_0.j().GetLinea().i();
			this.TransformPoint(chordStart);
			this.TransformPoint(chordEnd);
			graphicsPath.AddLine((float)chordEnd.X, (float)chordEnd.Y, (float)chordStart.X, (float)chordStart.Y);
			A_1.FillPath(A_2, graphicsPath);
		}

		public void MethodA(ClassAn A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			this.DisegnaArco(A_0.j(), A_1, A_2);
			this.DisegnaLinea(A_0.j().GetLinea(), A_1, A_2);
		}

		public void MethodA(ClassG A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			ClassAb bounds = new ClassAb();
			A_0.f(bounds);
			this.TransformPoint(bounds.GetStartPoint());
			this.TransformPoint(bounds.GetEndPnt());
			try
			{
				A_1.FillEllipse(A_2, (float)bounds.GetEndPnt().X, (float)bounds.GetStartPoint().Y, (float)bounds.l(), (float)bounds.n());
			}
			catch (Exception)
			{
			}
		}

		public void MethodA(ClassG A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			ClassAb bounds = new ClassAb();
			A_0.f(bounds);
			this.TransformPoint(bounds.GetStartPoint());
			this.TransformPoint(bounds.GetEndPnt());
			A_1.DrawEllipse(A_2, (float)bounds.GetEndPnt().X, (float)bounds.GetStartPoint().Y, (float)bounds.l(), (float)bounds.n());
		}

		public void DisegnaArco(ForseArco2ClassQ arco, System.Drawing.Graphics GraphicsA_1, System.Drawing.Pen penA_2)
		{
			ClassAb bounds = new ClassAb();
			int startAngle = 0;
			int sweepAngle = 0;
			this.EstraiProprietaDaArcoInElisse(arco, bounds, ref startAngle, ref sweepAngle);
			if (sweepAngle == 0)
			{
				sweepAngle = 1;
			}
			int width = (int)bounds.l();
			if (width == 0)
			{
				width = 1;
			}
			int height = (int)bounds.n();
			if (height == 0)
			{
				height = 1;
			}
			try
			{
				GraphicsA_1.DrawArc(penA_2, (float)bounds.GetEndPnt().X, (float)bounds.GetStartPoint().Y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
            }
			catch (Exception)
			{
			}
		}

		public void MethodA(OffsetProfilo2D A_0, System.Drawing.Graphics A_1, System.Drawing.Brush A_2)
		{
			using GraphicsPath path = this.BuildPath(A_0);
			try
			{
				A_1.FillPath(A_2, path);
			}
			catch (Exception)
			{
			}
		}

		public void DisegnaProfilo(OffsetProfilo2D A_0, System.Drawing.Graphics A_1, System.Drawing.Pen A_2)
		{
			for (int i = 0; i < A_0.GetListaLineaArco().Count; i++)
			{
				if (A_0.GetListaLineaArco()[i] is ForseLineaClassA)
				{
					this.DisegnaLinea(A_0.GetListaLineaArco()[i] as ForseLineaClassA, A_1, A_2);
				}
				else if (A_0.GetListaLineaArco()[i] is ForseArco2ClassQ)
				{
					this.DisegnaArco(A_0.GetListaLineaArco()[i] as ForseArco2ClassQ, A_1, A_2);
				}
			}
		}

		/// <summary>
		/// Converts an arc into the ellipse bounding box, start angle and sweep that GDI+ expects.
		/// The angles are whole degrees, measured from the positive x axis.
		/// </summary>
		private void EstraiProprietaDaArcoInElisse(ForseArco2ClassQ arc, ClassAb bounds, ref int pensoAngoloIniziale, ref int pensoAngoloFinale)
		{
			PuntoDueD center = arc.e();
			bounds.MethodA(center.X - arc.d, center.Y + arc.d, center.X + arc.d, center.Y - arc.d);
			this.TransformPoint(bounds.GetEndPnt());
			this.TransformPoint(bounds.GetStartPoint());
			bounds.d(bounds);
			PuntoDueD start = arc.GetLinea().h();
			PuntoDueD end = arc.GetLinea().i();
			this.TransformPoint(center);
			this.TransformPoint(start);
			this.TransformPoint(end);
			ClassAtPuntoIncrementale toStart = new ClassAtPuntoIncrementale(center, start);
			ClassAtPuntoIncrementale toEnd = new ClassAtPuntoIncrementale(center, end);
			ClassAtPuntoIncrementale xAxis = new ClassAtPuntoIncrementale(100.0, 0.0);
			double startAngle = xAxis.d(toStart) * ClassK.toDegree;
			double sweepAngle = 0.0;
			// When exactly one axis is scaled negatively, the canvas mirrors the arc and reverses
			// its direction. The direction flag is therefore XORed with the mirroring before the
			// sweep's sign is chosen.
			bool mirrored = this.b.X * this.b.Y < 0.0;
			if (arc.b ^ mirrored)
			{
				sweepAngle = toStart.d(toEnd) * ClassK.toDegree;
			}
			else
			{
				sweepAngle = -toStart.c(toEnd) * ClassK.toDegree;
			}
			// Truncation to int degrees can shift the drawn arc ends by up to one degree from the
			// true endpoints.
			pensoAngoloIniziale = (int)startAngle;
			pensoAngoloFinale = (int)sweepAngle;
		}

		/// <summary>
		/// The offset subtracted from every point before scaling.
		/// </summary>
		public PuntoDueD a = new PuntoDueD(0.0, 0.0, false);
		/// <summary>
		/// The per-axis scale. A negative value flips that axis.
		/// </summary>
		public PuntoDueD b = new PuntoDueD(1.0, 1.0, false);
    }
}
