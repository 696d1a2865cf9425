/*
 * A Windows Forms panel on which the user draws polygons with the mouse in a y-up world space,
 * drawn together with public result collections (offset levels, border shapes, element loops and a
 * skeleton graph) that this class only draws and clears. Every mouse position passes through
 * _screenToWorld, which maps panel pixels to world units, and OnPaint draws with its inverse, so
 * panning, zooming and resizing only change that one matrix. Left clicks append grid-snapped
 * points to _inputPoints, and a right click closes them into a new shape or a hole of the last
 * shape; in rectangle mode the second click instead unions or subtracts a box against the last
 * shape. The last entry of _polys acts as the current shape, and shapes can be saved and loaded as
 * a binary list or exchanged as a rim/hole text file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace OffsetPath
{
  public class PanelCustom : Panel
  {
    /// <summary>
    /// Shapes drawn by the user or loaded from file; the last entry is treated as the current shape
    /// by ExportText, by rectangle operations and by hole insertion on right click.
    /// </summary>
    private List<PolygonalShape> _polys = new List<PolygonalShape>();
    /// <summary>
    /// World-space, grid-snapped vertices of the outline being drawn; in rectangle mode its first
    /// entry is the first corner of the box.
    /// </summary>
    private List<Point> _inputPoints = new List<Point>();
    /// <summary>
    /// True from a right-button press with no pending points until the next button release; while
    /// set, mouse moves pan instead of tracking the cursor.
    /// </summary>
    private bool _panning;
    /// <summary>
    /// Cursor position in world units after the ortho and grid snapping; used as the rubber-band
    /// end, the rectangle preview corner and the coordinate label.
    /// </summary>
    private Point _cursorPnt = new Point();
    /// <summary>
    /// Pixel position of the previous pan step; each move translates by the difference and then
    /// stores the new position.
    /// </summary>
    private Point _panStartPnt = new Point();
    /// <summary>
    /// Read only through IsRectangleMode, which drops the mode whenever there is no shape to
    /// combine the rectangle with.
    /// </summary>
    private bool _rectangleMode;
    /// <summary>
    /// Drawn in OnPaint, each level with the light palette pen of its index, so levels five apart
    /// share a color.
    /// </summary>
    public List<ContenitoreLivello> offsetLevels = new List<ContenitoreLivello>();
    /// <summary>
    /// Drawn in OnPaint in black, lines and arcs alike; this class only draws and clears it.
    /// </summary>
    public ElementLoopList elementLoops = new ElementLoopList();
    /// <summary>
    /// Each entry is filled with a translucent light brush and outlined, its palette chosen by its
    /// index.
    /// </summary>
    public ContenitoreLivello borderShapes = new ContenitoreLivello();
    public Skeleton skeleton = new Skeleton();
    /// <summary>
    /// Set together with selectedBoneStart by FindBoneNear, or both cleared; the selected bone is
    /// drawn only when both are non-null.
    /// </summary>
    public SkeletonNode selectedBoneEnd;
    public SkeletonNode selectedBoneStart;
    /// <summary>
    /// Printed at the panel's top-left after every paint; ClearAll resets it to zero.
    /// </summary>
    public int elapsedMilliseconds;
    /// <summary>
    /// Maps panel pixels to y-up world coordinates. After a reset a pixel (x, y) becomes (x -
    /// Width/2, Height/2 - y), so on an 800x600 panel the click (500, 100) lands at world (100,
    /// 200) and the panel centre at the origin.
    /// </summary>
    private Matrix _screenToWorld = new Matrix();
    /// <summary>
    /// Grid spacing in world units, used both for drawing the grid and for snapping points.
    /// </summary>
    private int _gridStep = 10;
    /// <summary>
    /// Alpha 50 of 255 keeps grid lines faint; width 0 makes GDI+ draw one-pixel lines at any zoom.
    /// </summary>
    private Pen _gridPen = new Pen(Color.FromArgb(50, 100, 100, 100), 0.0f);
    private Pen _axisPen = new Pen(Color.FromArgb(byte.MaxValue, 0, 0, 0), 0.0f);
    private bool _grigliaAbilitata = true;
    /// <summary>
    /// Shared palettes of five entries each, built once in the static constructor and indexed
    /// modulo 5 by GetPen and GetBrush.
    /// </summary>
    private static List<Pen> _pens;
    private static List<Brush> _brushes;
    private static List<Pen> _lightPens;
    private static List<Brush> _lightBrushes;

    /// <summary>
    /// Builds the palettes: normal and light pens at one-pixel width, and brushes of the same
    /// colors at alpha 100 so filled regions stay see-through.
    /// </summary>
    static PanelCustom()
    {
      PanelCustom._pens = new List<Pen>();
      PanelCustom._brushes = new List<Brush>();
      PanelCustom._lightPens = new List<Pen>();
      PanelCustom._lightBrushes = new List<Brush>();
      for (int index = 0; index < 5; ++index)
      {
        PanelCustom._pens.Add(new Pen(PanelCustom.GetColor(index, false), 0.0f));
        PanelCustom._lightPens.Add(new Pen(PanelCustom.GetColor(index, true), 0.0f));
        PanelCustom._brushes.Add(new SolidBrush(Color.FromArgb(100, PanelCustom.GetColor(index, false))));
        PanelCustom._lightBrushes.Add(new SolidBrush(Color.FromArgb(100, PanelCustom.GetColor(index, true))));
      }
    }

    /// <summary>
    /// Double buffering avoids flicker, since mouse moves while drawing invalidate the whole panel.
    /// </summary>
    public PanelCustom()
    {
      this.DoubleBuffered = true;
    }

    /// <summary>
    /// Drops all shapes and results and restores the same default view that OnSizeChanged builds.
    /// </summary>
    public void ClearAll()
    {
      this._polys.Clear();
      this.skeleton.Clear();
      this.elementLoops.Clear();
      this.offsetLevels.Clear();
      this.borderShapes.Clear();
      this.selectedBoneEnd = null;
      this.selectedBoneStart = null;
      this.elapsedMilliseconds = 0;
      this._screenToWorld.Reset();
      // Both calls prepend, so a point is first mirrored in y and then shifted; this sends the
      // panel centre to the world origin.
      this._screenToWorld.Translate(-(float) ((double) this.Size.Width / 2.0), (float) ((double) this.Size.Height / 2.0));
      this._screenToWorld.Scale(1f, -1f);
      this.Invalidate();
    }

    /// <summary>
    /// Builds a fillable region as the outer polygon minus each hole.
    /// </summary>
    protected static Region ToRegion(PolygonalShape shape)
    {
      Region region = PanelCustom.ToRegion(shape.GetExternPolygon());
      for (int index = 0; index < shape.holesCount(); ++index)
      {
        Region holeRegion = PanelCustom.ToRegion(shape.GetHolesProfileAt(index));
        region.Exclude(holeRegion);
      }
      return region;
    }

    /// <summary>
    /// Uses only the start point of each line or arc, so arcs become straight chords; the
    /// consecutive starts trace the closed outline.
    /// </summary>
    protected static Region ToRegion(OffsetProfilo2D profile)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      PointF[] points = new PointF[profile.GetListaLineaArco().Count];
      for (int index = 0; index < profile.GetListaLineaArco().Count; ++index)
      {
        PuntoDueD puntoDueD = profile.GetListaLineaArco()[index].Start();
        points[index].X = (float) puntoDueD.X;
        points[index].Y = (float) puntoDueD.Y;
      }
      graphicsPath.AddPolygon(points);
      return new Region(graphicsPath);
    }

    /// <summary>
    /// Rounds to the nearest multiple of the grid step, halves away from zero: with step 10, 14
    /// becomes 10, 15 becomes 20, -15 becomes -20 and 0 stays 0. Does nothing when the grid is off.
    /// </summary>
    protected void SnapPntToGrid(ref Point pnt)
    {
      if (!this.IsGrigliaAbilitata())
        return;
      pnt.X = (int) ((double) pnt.X / (double) this.GetGridStep() + (pnt.X > 0 ? 0.5 : -0.5)) * this.GetGridStep();
      pnt.Y = (int) ((double) pnt.Y / (double) this.GetGridStep() + (pnt.Y > 0 ? 0.5 : -0.5)) * this.GetGridStep();
    }

    /// <summary>
    /// Switching mode discards any half-drawn input so its first point is not taken as a rectangle
    /// corner; setting the current value keeps the input.
    /// </summary>
    public void SetRectangleMode(bool enabled)
    {
      if (this._rectangleMode == enabled)
        return;
      this._inputPoints.Clear();
      this._rectangleMode = enabled;
    }

    /// <summary>
    /// Clears the selection first so a miss leaves nothing selected, then walks every ring node,
    /// down its children and then up its parents, stopping at the first bone within 6 world units
    /// of the point.
    /// </summary>
    private void SelectBoneAt(Point pnt)
    {
      this.selectedBoneStart = null;
      this.selectedBoneEnd = null;
      PuntoDueD target = new PuntoDueD((double) pnt.X, (double) pnt.Y, false);
      foreach (VertexRing ring in this.skeleton.GetRings())
      {
        foreach (SkeletonNode bone in ring.GetVertices())
        {
          if (this.FindBoneNear(bone, target, true) || this.FindBoneNear(bone, target, false))
            return;
        }
      }
    }

    /// <summary>
    /// An index outside 0 to GetPolygonCount() - 1 throws from List.RemoveAt.
    /// </summary>
    public void RemovePolygonAt(int index)
    {
      this._polys.RemoveAt(index);
      this.Invalidate();
    }

    /// <summary>
    /// FileMode.Create overwrites an existing file. The whole shape list goes through
    /// BinaryFormatter, so every type reachable from it must be serializable; LoadPolyFile reads
    /// the result back.
    /// </summary>
    public void SavePolyFile(string path)
    {
      using (FileStream fileStream = new FileStream(path, FileMode.Create))
        new BinaryFormatter().Serialize(fileStream, this._polys);
    }

    /// <summary>
    /// Expects e.Graphics to carry the world-to-pixel transform that OnPaint sets, since all lines
    /// here are given in world units.
    /// </summary>
    protected void DrawGridAndCursor(PaintEventArgs paintArgs)
    {
      if (!this.IsGrigliaAbilitata())
        return;
      Rectangle clientRectangle = this.ClientRectangle;
      Point[] corners = new Point[2]{ clientRectangle.Location, new Point(clientRectangle.Left + clientRectangle.Width, clientRectangle.Top + clientRectangle.Height) };
      // Mapping the two client corners gives the visible world area; because y is flipped, the
      // top-left pixel becomes the corner with the larger world y.
      this._screenToWorld.TransformPoints(corners);
      Rectangle rectangle = new Rectangle(corners[0], new Size(0, 0));
      // The union of two empty rectangles yields a normalized rectangle whatever order the corners
      // come in.
      Rectangle view = Rectangle.Union(rectangle, new Rectangle(corners[1], new Size(0, 0)));
      // A step of zero or less skips the grid lines and so any division by it.
      if (this.GetGridStep() > 0)
      {
        // Integer division truncates toward zero, so the loop starts one step before and ends one
        // step after the view, and lines run one step past it, to cover the edges.
        for (int column = view.Left / this.GetGridStep() - 1; column <= view.Right / this.GetGridStep() + 1; ++column)
          paintArgs.Graphics.DrawLine(this._gridPen, new Point(this.GetGridStep() * column, view.Top - this.GetGridStep()), new Point(this.GetGridStep() * column, view.Bottom + this.GetGridStep()));
        for (int row = view.Top / this.GetGridStep() - 1; row <= view.Bottom / this.GetGridStep() + 1; ++row)
          paintArgs.Graphics.DrawLine(this._gridPen, new Point(view.Left - this.GetGridStep(), row * this.GetGridStep()), new Point(view.Right + this.GetGridStep(), row * this.GetGridStep()));
      }
      // The world axes are drawn even when no grid lines are.
      paintArgs.Graphics.DrawLine(this._axisPen, new Point(view.Left - this.GetGridStep(), 0), new Point(view.Right + this.GetGridStep(), 0));
      paintArgs.Graphics.DrawLine(this._axisPen, new Point(0, view.Top - this.GetGridStep()), new Point(0, view.Bottom + this.GetGridStep()));
      Point[] cursorPoints = new Point[1]{ this._cursorPnt };
      // Maps the world cursor back to pixels, draws the label under an identity transform so the
      // text is neither mirrored nor scaled, then restores the world transform for later drawing.
      Matrix transform = paintArgs.Graphics.Transform;
      transform.TransformPoints(cursorPoints);
      Point screenPnt = cursorPoints[0];
      paintArgs.Graphics.Transform = new Matrix();
      // Places the label 10 pixels right of and above the cursor.
      screenPnt.Offset(10, -10);
      paintArgs.Graphics.DrawString(this._cursorPnt.X + "," + this._cursorPnt.Y, Control.DefaultFont, Brushes.DarkGray, (PointF) screenPnt);
      paintArgs.Graphics.Transform = transform;
    }

    /// <summary>
    /// Writes one "x,y" line per element start with the invariant culture, so the file reads the
    /// same under any locale; ImportText parses this format.
    /// </summary>
    private void WriteProfile(OffsetProfilo2D profile, StreamWriter writer)
    {
      for (int index = 0; index < profile.GetListaLineaArco().Count; ++index)
      {
        PuntoDueD puntoDueD = profile.GetListaLineaArco()[index].Start();
        string str = puntoDueD.X.ToString("G", CultureInfo.InvariantCulture) + "," + puntoDueD.Y.ToString("G", CultureInfo.InvariantCulture);
        writer.WriteLine(str);
      }
    }

    /// <summary>
    /// Keeps only the larger of the horizontal and vertical moves from prevPnt, a tie counting as
    /// horizontal: from (0, 0), the point (5, 3) becomes (5, 0) and (2, 7) becomes (0, 7).
    /// </summary>
    public Point GetOrthoPoint(Point pnt, Point prevPnt)
    {
      int deltaX = Math.Abs(pnt.X - prevPnt.X);
      int deltaY = Math.Abs(pnt.Y - prevPnt.Y);
      if (deltaX >= deltaY)
      {
        pnt.Y = prevPnt.Y;
        return pnt;
      }
      pnt.X = prevPnt.X;
      return pnt;
    }

    /// <summary>
    /// A negative index gives a negative remainder and falls to the red default; the static
    /// constructor only passes 0 to 4.
    /// </summary>
    private static Color GetColor(int index, bool light)
    {
      Color red = Color.Red;
      switch (index % 5)
      {
        case 0:
          return !light ? Color.Blue : Color.LightBlue;
        case 1:
          return !light ? Color.Green : Color.LightGreen;
        case 2:
          return !light ? Color.Salmon : Color.LightSalmon;
        case 3:
          return !light ? Color.Pink : Color.LightPink;
        case 4:
          return !light ? Color.Gray : Color.LightGray;
        default:
          return red;
      }
    }

    /// <summary>
    /// Has a mouse event handler signature. A wheel step up scales by about 1/0.9 and a step down
    /// by 0.9, so one of each nearly cancels. The scale is prepended and acts on pixel coordinates,
    /// so the top-left pixel keeps its world position; a factor above 1 makes each pixel cover more
    /// world.
    /// </summary>
    public void ZoomOnWheel(object sender, MouseEventArgs e)
    {
      base.OnMouseWheel(e);
      float factor = e.Delta <= 0 ? 0.9f : 1.111111f;
      this._screenToWorld.Scale(factor, factor);
      this.Invalidate();
    }

    /// <summary>
    /// Depth-first search, along children when forward and along parents otherwise, for the first
    /// bone whose segment lies within 6 world units of target; a hit stores the bone ends, parent
    /// first, and returns true. The threshold is in world units, so its size on screen changes with
    /// zoom.
    /// </summary>
    private bool FindBoneNear(SkeletonNode bone, PuntoDueD target, bool forward)
    {
      if (forward)
      {
        foreach (SkeletonNode child in bone.GetChildren())
        {
          Line line = new Line(bone.GetPoint(), child.GetPoint());
          if (line.DistanceTo(target) < 6.0)
          {
            this.selectedBoneStart = bone;
            this.selectedBoneEnd = child;
            return true;
          }
          if (this.FindBoneNear(child, target, forward))
            return true;
        }
        return false;
      }
      foreach (SkeletonNode parent in bone.GetParents())
      {
        Line line = new Line(parent.GetPoint(), bone.GetPoint());
        if (line.DistanceTo(target) < 6.0)
        {
          this.selectedBoneStart = parent;
          this.selectedBoneEnd = bone;
          return true;
        }
        if (this.FindBoneNear(parent, target, forward))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Draws every bone reachable from bone in one direction, recursing per node; each line ends
    /// with its arrow head at the node the walk came from. Colors come from palette entry level +
    /// 1, so ring 0 uses entry 1.
    /// </summary>
    private void DrawBones(SkeletonNode bone, PaintEventArgs paintArgs, GraphicEnd graphicEnd, bool forward, int level, float markerSize)
    {
      try
      {
        using Pen pen1 = new Pen(PanelCustom.GetPen(level + 1, false).Color, 0.0f);
        pen1.EndCap = LineCap.ArrowAnchor;
        using Pen pen3 = new Pen(PanelCustom.GetPen(level + 1, false).Color, 0.0f);
        pen3.EndCap = LineCap.ArrowAnchor;
        if (forward)
        {
          foreach (SkeletonNode child in bone.GetChildren())
          {
            bone.IsActive();
            paintArgs.Graphics.DrawLine(!bone.IsActive() ? pen1 : pen3, (float) child.GetPoint().X, (float) child.GetPoint().Y, (float) bone.GetPoint().X, (float) bone.GetPoint().Y);
            this.DrawBones(child, paintArgs, graphicEnd, forward, level, markerSize);
          }
        }
        else
        {
          foreach (SkeletonNode parent in bone.GetParents())
          {
            bone.IsActive();
            paintArgs.Graphics.DrawLine(!bone.IsActive() ? pen1 : pen3, (float) parent.GetPoint().X, (float) parent.GetPoint().Y, (float) bone.GetPoint().X, (float) bone.GetPoint().Y);
            this.DrawBones(parent, paintArgs, graphicEnd, forward, level, markerSize);
          }
        }
      }
      catch (Exception ex)
      {
      }
    }

    public int GetGridStep()
    {
      return this._gridStep;
    }

    /// <summary>
    /// Repaints only when the shape was actually in the list.
    /// </summary>
    public void RemovePolygon(PolygonalShape shape)
    {
      if (!this._polys.Remove(shape))
        return;
      this.Invalidate();
    }

    public void SetGriglia(bool grigliaAbilitata)
    {
      this._grigliaAbilitata = grigliaAbilitata;
      this.Invalidate();
    }

    public PolygonalShape GetPolygonAt(int index)
    {
      return this._polys[index];
    }

    /// <summary>
    /// Replaces only the shape list; results, skeleton and view stay as they are. A stream whose
    /// root is not a List&lt;PolygonalShape&gt; gives an empty list.
    /// </summary>
    public void LoadPolyFile(string path)
    {
      try
      {
        using (FileStream fileStream = new FileStream(path, FileMode.Open))
        {
          // PolyFileBinder throws for any type outside its allowed set, which the catch below
          // turns into the "Bad file." message.
          this._polys = new BinaryFormatter() { Binder = new PolyFileBinder() }.Deserialize(fileStream) as List<PolygonalShape> ?? new List<PolygonalShape>();
          if (this._polys.Count == 1)
          {
            PolygonalShape polygonalShape = this._polys[0];
            polygonalShape.GetBounds(new Box());
          }
          this.Invalidate();
        }
      }
      catch (Exception ex)
      {
        // Any failure, a missing file included, leaves an empty shape list.
        MessageBox.Show("Bad file.");
        this._polys = new List<PolygonalShape>();
        this.Invalidate();
      }
    }

    /// <summary>
    /// paletteIndex must not be negative, since the remainder would then be out of range for the
    /// list. Returns shared instances that every caller reuses.
    /// </summary>
    public static Brush GetBrush(int paletteIndex, bool light = false)
    {
      int index = paletteIndex % 5;
      return !light ? PanelCustom._brushes[index] : PanelCustom._lightBrushes[index];
    }

    public bool IsGrigliaAbilitata()
    {
      return this._grigliaAbilitata;
    }

    /// <summary>
    /// A shape already in the list is ignored, so it is never drawn twice.
    /// </summary>
    public void PlotPolygon(PolygonalShape shape)
    {
      if (this._polys.Contains(shape))
        return;
      this._polys.Add(shape);
      this.Invalidate();
    }

    /// <summary>
    /// Writes only the last shape: a "rim" line with its outer points, then a "hole" line and its
    /// points for each hole. With no shapes no file is created.
    /// </summary>
    public void ExportText(string path)
    {
      if (this._polys.Count == 0)
        return;
      using (StreamWriter streamWriter = new StreamWriter(path))
      {
        PolygonalShape polygonalShape = this._polys[this._polys.Count - 1];
        streamWriter.WriteLine("rim");
        this.WriteProfile(polygonalShape.GetExternPolygon(), streamWriter);
        for (int index = 0; index < polygonalShape.holesCount(); ++index)
        {
          streamWriter.WriteLine("hole");
          this.WriteProfile(polygonalShape.GetHolesProfileAt(index), streamWriter);
        }
      }
    }

    public static Pen GetPen(int paletteIndex, bool light = false)
    {
      int index = paletteIndex % 5;
      return !light ? PanelCustom._pens[index] : PanelCustom._lightPens[index];
    }

    /// <summary>
    /// Also drops the mode when no shape exists, because a rectangle is always combined with the
    /// last shape; OnMouseClick relies on this before indexing _polys.
    /// </summary>
    public bool IsRectangleMode()
    {
      if (this._polys.Count == 0)
        this._rectangleMode = false;
      return this._rectangleMode;
    }

    /// <summary>
    /// Reads the ExportText format: the lines "rim", "0,0", "10,0", "10,10", "hole", "2,2", "4,2",
    /// "3,4" give a triangle rim with one triangular hole. On success everything else is cleared
    /// and the imported shape becomes the only one.
    /// </summary>
    public void ImportText(string path)
    {
      if (!File.Exists(path))
        return;
      List<PuntoDueD> rim = new List<PuntoDueD>();
      List<List<PuntoDueD>> holes = new List<List<PuntoDueD>>();
      char[] separators = new char[1]{ ',' };
      using (StreamReader streamReader = File.OpenText(path))
      {
        // An empty file returns null here, which also fails this check.
        if (string.Compare(streamReader.ReadLine(), "rim", true) != 0)
        {
          MessageBox.Show("file must begin with line \"rim\"");
          return;
        }
        bool inHoles = false;
        List<PuntoDueD> currentPoints = new List<PuntoDueD>();
        string line;
        while ((line = streamReader.ReadLine()) != null)
        {
          if (string.Compare(line, "rim", true) == 0)
          {
            MessageBox.Show("only 1 rim is permitted in 1 file.");
            return;
          }
          // The first "hole" line closes the rim list; later ones close the previous hole,
          // dropping it if it has fewer than three points.
          if (string.Compare(line, "hole", true) == 0)
          {
            if (inHoles)
            {
              if (currentPoints.Count >= 3)
                holes.Add(currentPoints);
            }
            else
              rim = currentPoints;
            inHoles = true;
            currentPoints = new List<PuntoDueD>();
          }
          else
          {
            // Lines without two comma-separated fields, or whose values do not parse, are skipped
            // without notice.
            string[] strArray = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length >= 2)
            {
              double x = 0.0;
              double y = 0.0;
              if (double.TryParse(strArray[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(strArray[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
              {
                PuntoDueD puntoDueD = new PuntoDueD(x, y, false);
                currentPoints.Add(puntoDueD);
              }
            }
          }
        }
        // Closes the last list the same way; a file with no "hole" line puts all its points in the
        // rim.
        if (inHoles)
        {
          if (currentPoints.Count >= 3)
            holes.Add(currentPoints);
        }
        else
          rim = currentPoints;
      }
      if (rim == null || rim.Count < 3)
      {
        MessageBox.Show("No rim imported.");
      }
      else
      {
        List<List<PuntoDueD>> allProfiles = new List<List<PuntoDueD>>(holes);
        allProfiles.Insert(0, rim);
        // Counts self-intersections over the rim and every hole, each closed by joining its last
        // point back to its first.
        int intersectionCount = 0;
        foreach (List<PuntoDueD> profilePoints in allProfiles)
        {
          if (profilePoints.Count >= 3)
          {
            ElementLoop lineArcs = new ElementLoop();
            for (int index = 0; index < profilePoints.Count; ++index)
              lineArcs.Add(new Line(profilePoints[index], profilePoints[(index + 1) % profilePoints.Count]));
            List<PuntoDueD> intersections = new List<PuntoDueD>();
            List<int> firstIndices = new List<int>();
            List<int> secondIndices = new List<int>();
            lineArcs.FindSelfIntersections(intersections, firstIndices, secondIndices);
            intersectionCount += intersections.Count;
          }
        }
        bool eliminateIntersections = false;
        // The user's answer alone decides whether BuildFromPoints removes self-intersections; with
        // no crossings it gets false.
        if (intersectionCount > 0 && MessageBox.Show(intersectionCount.ToString() + " self-intersection detected, this demo does not deal with self-intersection, you need to do it yourself.\r\n\r\nDo you want to simply eliminate self-intersection now?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
          eliminateIntersections = true;
        Polygon rimProfile = new Polygon();
        rimProfile.BuildFromPoints(rim, eliminateIntersections);
        PolygonWithHoles shape = new PolygonWithHoles(rimProfile);
        for (int index = 0; index < holes.Count; ++index)
        {
          if (holes[index].Count >= 3)
          {
            Polygon holeProfile = new Polygon();
            holeProfile.BuildFromPoints(holes[index], eliminateIntersections);
            shape.AddHole(holeProfile);
          }
        }
        // ClearAll also resets the view to the default centre and scale before the shape is added.
        this.ClearAll();
        this._polys.Add(shape);
        this.Invalidate();
      }
    }

    public int GetPolygonCount()
    {
      return this._polys.Count;
    }

    /// <summary>
    /// Left click with Ctrl alone selects a bone; otherwise it adds a vertex or, in rectangle mode
    /// with a first corner set, finishes the box. Right click closes the outline, or discards it if
    /// it has fewer than three points.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      if (e.Button == MouseButtons.Left)
      {
        // ModifierKeys must equal Control exactly, so Ctrl held with Shift falls through to
        // drawing.
        if (ModifierKeys == Keys.Control)
        {
          Point[] pointArray = new Point[1]
          {
            new Point(e.X, e.Y)
          };
          this._screenToWorld.TransformPoints(pointArray);
          this.SelectBoneAt(pointArray[0]);
          this.Invalidate();
        }
        else
        {
          Point[] points = new Point[1]
          {
            new Point(e.X, e.Y)
          };
          this._screenToWorld.TransformPoints(points);
          // IsRectangleMode turns the mode off when there are no shapes, which guards the _polys
          // index below.
          if (this.IsRectangleMode() && this._inputPoints.Count > 0)
          {
            Point point1 = points[0];
            this.SnapPntToGrid(ref point1);
            PuntoDueD puntoDueD1 = new PuntoDueD((double) this._inputPoints[0].X, (double) this._inputPoints[0].Y, false);
            PuntoDueD puntoDueD2 = new PuntoDueD((double) point1.X, (double) point1.Y, false);
            // Normalizes the two corners into a box whichever direction the user went.
            Box box = new Box(Math.Min(puntoDueD1.X, puntoDueD2.X), Math.Min(puntoDueD1.Y, puntoDueD2.Y), Math.Max(puntoDueD1.X, puntoDueD2.X), Math.Max(puntoDueD1.Y, puntoDueD2.Y));
            PolygonalShape polygonalShape = this._polys[this._polys.Count - 1];
            List<PuntoDueD> puntoDueDList = new List<PuntoDueD>();
            puntoDueDList.Add(new PuntoDueD(box.GetTopLeft()));
            puntoDueDList.Add(new PuntoDueD(box.MaxX(), box.MaxY(), false));
            puntoDueDList.Add(new PuntoDueD(box.GetBottomRight()));
            puntoDueDList.Add(new PuntoDueD(box.MinX(), box.MinY(), false));
            Polygon polygon = new Polygon(puntoDueDList, false);
            PolygonWithHoles polygonWithHoles = new PolygonWithHoles(polygon);
            List<PolygonalShape> results = new List<PolygonalShape>();
            Settings settings = new Settings();
            settings.mode = Settings.Mode.a;
            // Shift unions the box with the last shape; otherwise the box is cut out of it. The
            // results are appended and the last shape itself stays in the list.
            if (ModifierKeys == Keys.Shift)
              polygonWithHoles.Union(polygonalShape, results, settings);
            else
              polygonalShape.Subtract(polygonWithHoles, results, settings);
            this._polys.AddRange(results);
            this.SetRectangleMode(false);
            this._inputPoints.Clear();
            this.Invalidate();
          }
          else
          {
            // Shift forces the new edge to be horizontal or vertical from the previous vertex
            // before snapping.
            if (ModifierKeys == Keys.Shift && this._inputPoints.Count > 0)
              points[0] = this.GetOrthoPoint(points[0], this._inputPoints[this._inputPoints.Count - 1]);
            Point pnt = points[0];
            this.SnapPntToGrid(ref pnt);
            this._inputPoints.Add(pnt);
            this.Invalidate();
          }
        }
      }
      else
      {
        if (e.Button != MouseButtons.Right)
          return;
        // A right click that ends a pan arrives here with no points, so it only repaints.
        if (this._inputPoints.Count < 3)
        {
          this._inputPoints.Clear();
          this.Invalidate();
        }
        else
        {
          List<PuntoDueD> profilePoints = new List<PuntoDueD>();
          foreach (Point point in this._inputPoints)
            profilePoints.Add(new PuntoDueD((double) point.X, (double) point.Y, false));
          this._inputPoints.Clear();
          Polygon profile = new Polygon();
          // Passes true, the same flag ImportText uses when the user asks to eliminate
          // self-intersections.
          profile.BuildFromPoints(profilePoints, true);
          if (this._polys.Count > 0)
          {
            PolygonalShape polygonalShape = this._polys[this._polys.Count - 1];
            // An outline that fits inside the last shape becomes its hole instead of a new shape.
            if (polygonalShape.FitsAsHole(profile))
            {
              polygonalShape.AddHole(profile);
              this.Invalidate();
              return;
            }
          }
          this.PlotPolygon(new PolygonalShape(profile));
        }
      }
    }

    /// <summary>
    /// Pans only when no outline is in progress, because a right click with pending points closes
    /// the outline.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (e.Button != MouseButtons.Right || this._inputPoints.Count != 0)
        return;
      this._panning = true;
      this._panStartPnt.X = e.X;
      this._panStartPnt.Y = e.Y;
      this.SnapPntToGrid(ref this._panStartPnt);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if (this._panning)
      {
        // Prepended, in pixels, by the opposite of the mouse movement, so the drawing follows the
        // cursor: dragging 10 pixels right shows each world point 10 pixels further right.
        this._screenToWorld.Translate((float) (this._panStartPnt.X - e.X), (float) (this._panStartPnt.Y - e.Y));
        this._panStartPnt.X = e.X;
        this._panStartPnt.Y = e.Y;
        this.Invalidate();
      }
      else
      {
        // Skips the transform and repaint when nothing uses the cursor position.
        if (this._inputPoints.Count <= 0 && !this.IsRectangleMode() && !this.IsGrigliaAbilitata())
          return;
        Point[] pointArray = new Point[1]{ new Point(e.X, e.Y) };
        this._screenToWorld.TransformPoints(pointArray);
        this._cursorPnt.X = pointArray[0].X;
        this._cursorPnt.Y = pointArray[0].Y;
        // The ortho constraint applies only to polyline drawing; the rectangle corner follows the
        // cursor freely.
        if (!this.IsRectangleMode() && ModifierKeys == Keys.Shift && this._inputPoints.Count > 0)
          this._cursorPnt = this.GetOrthoPoint(this._cursorPnt, this._inputPoints[this._inputPoints.Count - 1]);
        this.SnapPntToGrid(ref this._cursorPnt);
        this.Invalidate();
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      // Any button release ends panning.
      this._panning = false;
    }

    /// <summary>
    /// Draws in layers, later ones on top: grid and cursor label, skeleton bones, the pending
    /// outline, element loops, offset levels, filled border shapes, the selected bone, the user
    /// shapes, the rectangle preview, the latest skeleton event, and last the timing text in pixel
    /// space.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      try
      {
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        // The inverse of _screenToWorld maps world units to pixels and becomes the drawing
        // transform.
        Matrix matrix = new Matrix();
        matrix.Multiply(this._screenToWorld);
        matrix.Invert();
        PointF[] pointArray = new PointF[2]
        {
          new PointF(0.0f, 0.0f),
          new PointF(4f, 4f)
        };
        // Measures 4 pixels in world units: at the default scale markerSize is 4, after one wheel
        // step up about 4.44.
        this._screenToWorld.TransformPoints(pointArray);
        float markerSize = Math.Abs(pointArray[1].X - pointArray[0].X);
        e.Graphics.Transform = matrix;
        this.DrawGridAndCursor(e);
        GraphicEnd graphicEnd = new GraphicEnd();
        int level = 0;
        foreach (VertexRing ring in this.skeleton.GetRings())
        {
          foreach (SkeletonNode bone in ring.GetVertices())
          {
            this.DrawBones(bone, e, graphicEnd, true, level, markerSize);
            this.DrawBones(bone, e, graphicEnd, false, level, markerSize);
          }
          // Each ring gets the next palette level, so bones of neighbouring rings differ in color.
          ++level;
        }
        if (this._inputPoints.Count > 0)
        {
          if (this._inputPoints.Count > 1)
            e.Graphics.DrawLines(PanelCustom.GetPen(0, false), this._inputPoints.ToArray());
          e.Graphics.DrawLine(PanelCustom.GetPen(2, false), this._inputPoints[this._inputPoints.Count - 1], this._cursorPnt);
          // A circle markerSize/2 across, shifted back by a quarter so it centres on the first
          // vertex; that is two pixels across at any zoom.
          RectangleF rect = new RectangleF((float) this._inputPoints[0].X, (float) this._inputPoints[0].Y, markerSize / 2f, markerSize / 2f);
          rect.Offset(-markerSize / 4f, -markerSize / 4f);
          e.Graphics.DrawEllipse(PanelCustom.GetPen(0, false), rect);
        }
        if (this.elementLoops.Count > 0)
        {
          Pen pen1 = new Pen(Color.Black, 0.0f);
          foreach (ElementLoop elementLoop in this.elementLoops)
          {
            foreach (PathElement pathElement in elementLoop)
            {
              try
              {
                // Any element that is not a Line is drawn as an arc.
                if (pathElement is Line)
                  graphicEnd.DisegnaLinea(pathElement as Line, e.Graphics, pen1);
                else
                  graphicEnd.DisegnaArco(pathElement as Arc, e.Graphics, pen1);
              }
              catch (Exception ex)
              {
              }
            }
          }
        }
        for (int levelIndex = 0; levelIndex < this.offsetLevels.Count; ++levelIndex)
        {
          ContenitoreLivello contenitoreLivello = this.offsetLevels[levelIndex];
          for (int shapeIndex = 0; shapeIndex < contenitoreLivello.Count; ++shapeIndex)
          {
            PolygonalShape polygonalShape = contenitoreLivello[shapeIndex];
            graphicEnd.DisegnaPolygonoAncheConIsole(polygonalShape, e.Graphics, PanelCustom.GetPen(levelIndex, true));
          }
        }
        for (int shapeIndex = 0; shapeIndex < this.borderShapes.Count; ++shapeIndex)
        {
          PolygonalShape shape = this.borderShapes[shapeIndex];
          e.Graphics.FillRegion(PanelCustom.GetBrush(shapeIndex, true), PanelCustom.ToRegion(shape));
          graphicEnd.DisegnaPolygonoAncheConIsole(shape, e.Graphics, PanelCustom.GetPen(shapeIndex, true));
        }
        if (this.selectedBoneEnd != null && this.selectedBoneStart != null)
        {
          Line line = new Line(this.selectedBoneStart.GetPoint(), this.selectedBoneEnd.GetPoint());
          Pen pen1 = new Pen(Color.Gray, 0.0f);
          pen1.EndCap = LineCap.ArrowAnchor;
          graphicEnd.DisegnaLinea(line, e.Graphics, pen1);
        }
        for (int polyIndex = 0; polyIndex < this._polys.Count; ++polyIndex)
        {
          PolygonalShape polygonalShape = this._polys[polyIndex];
          // The reversed index gives the newest shape palette entry 0, and older ones move through
          // the palette.
          graphicEnd.DisegnaPolygonoAncheConIsole(polygonalShape, e.Graphics, PanelCustom.GetPen(this._polys.Count - 1 - polyIndex, false));
        }
        // Preview of the box the next click in rectangle mode would use, built from the same
        // corners as in OnMouseClick.
        if (this.IsRectangleMode() && this._inputPoints.Count > 0)
        {
          PuntoDueD puntoDueD1 = new PuntoDueD((double) this._inputPoints[0].X, (double) this._inputPoints[0].Y, false);
          PuntoDueD puntoDueD2 = new PuntoDueD((double) this._cursorPnt.X, (double) this._cursorPnt.Y, false);
          Box box = new Box(Math.Min(puntoDueD1.X, puntoDueD2.X), Math.Min(puntoDueD1.Y, puntoDueD2.Y), Math.Max(puntoDueD1.X, puntoDueD2.X), Math.Max(puntoDueD1.Y, puntoDueD2.Y));
          List<PuntoDueD> rectanglePoints = new List<PuntoDueD>();
          rectanglePoints.Add(new PuntoDueD(box.GetTopLeft()));
          rectanglePoints.Add(new PuntoDueD(box.MaxX(), box.MaxY(), false));
          rectanglePoints.Add(new PuntoDueD(box.GetBottomRight()));
          rectanglePoints.Add(new PuntoDueD(box.MinX(), box.MinY(), false));
          Polygon rectangleProfile = new Polygon(rectanglePoints, false);
          graphicEnd.DisegnaProfilo(rectangleProfile, e.Graphics, PanelCustom.GetPen(1, false));
        }
        // Shows the latest skeleton event: its incoming edge in dark red, a parent's outgoing edge
        // in green, its own outgoing edge in blue, the split target's outgoing edge in purple and
        // its bisector in navy.
        if (this.skeleton.EventCount() > 0)
        {
          SkeletonNode lastBone = this.skeleton.GetEvent(this.skeleton.EventCount() - 1);
          Pen pen1 = new Pen(Color.DarkRed, 0.0f);
          pen1.EndCap = LineCap.ArrowAnchor;
          graphicEnd.DisegnaLinea(lastBone.GetIncomingEdge(), e.Graphics, pen1);
          Pen pen3 = new Pen(Color.Green, 0.0f);
          pen3.EndCap = LineCap.ArrowAnchor;
          if (lastBone.GetParentCount() == 1)
          {
            graphicEnd.DisegnaLinea(lastBone.GetParent(0).GetOutgoingEdge(), e.Graphics, pen3);
          }
          else
          {
            if (lastBone.GetParentCount() > 1)
            {
              SkeletonNode skeletonNode1 = lastBone.GetParent(0);
              SkeletonNode skeletonNode2 = lastBone.GetParent(1);
              // Only the first two parents are checked: if the first one's outgoing edge is the
              // same object as the second one's incoming edge, the first one's outgoing edge is
              // drawn, otherwise the second one's.
              if (object.ReferenceEquals(skeletonNode1.GetOutgoingEdge(), skeletonNode2.GetIncomingEdge()))
                graphicEnd.DisegnaLinea(skeletonNode1.GetOutgoingEdge(), e.Graphics, pen3);
              else
                graphicEnd.DisegnaLinea(skeletonNode2.GetOutgoingEdge(), e.Graphics, pen3);
            }
          }
          Pen pen5 = new Pen(Color.Blue, 0.0f);
          pen5.EndCap = LineCap.ArrowAnchor;
          graphicEnd.DisegnaLinea(lastBone.GetOutgoingEdge(), e.Graphics, pen5);
          if (lastBone.GetSplitTarget() != null)
            graphicEnd.DisegnaLinea(lastBone.GetSplitTarget().GetOutgoingEdge(), e.Graphics, new Pen(Color.Purple, 0.0f));
          Pen pen7 = new Pen(Color.Navy, 0.0f);
          pen7.EndCap = LineCap.ArrowAnchor;
          graphicEnd.DisegnaLinea(lastBone.GetBisector(), e.Graphics, pen7);
        }
        // Resets to identity so the timing text sits at the panel's top-left pixel.
        e.Graphics.Transform = new Matrix();
        e.Graphics.DrawString("Operation time span: " + this.elapsedMilliseconds + " millisecond.", Control.DefaultFont, Brushes.DarkGray, 0.0f, 0.0f);
      }
      catch (Exception ex)
      {
      }
    }

    /// <summary>
    /// Rebuilds the default view on every resize, dropping any pan and zoom, so the world origin
    /// returns to the centre.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      this._screenToWorld.Reset();
      this._screenToWorld.Translate(-(float) ((double) this.Size.Width / 2.0), (float) ((double) this.Size.Height / 2.0));
      this._screenToWorld.Scale(1f, -1f);
      this.Invalidate();
    }

    /// <summary>
    /// Lets a poly5 file make only this program's own types, lists and arrays of them, and
    /// primitives; any other type fails the load as a bad file.
    /// </summary>
    private sealed class PolyFileBinder : SerializationBinder
    {
      /// <summary>
      /// Resolves the assembly-qualified name; an unresolvable or disallowed type throws, which
      /// aborts the whole deserialization.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !PolyFileBinder.IsAllowed(type))
          throw new SerializationException("Type not allowed in a poly5 file: " + typeName);
        return type;
      }

      /// <summary>
      /// Unwraps arrays and List&lt;T&gt; recursively, so a list of arrays of this assembly's types
      /// also passes; any other framework generic, such as a dictionary, is rejected.
      /// </summary>
      private static bool IsAllowed(Type type)
      {
        if (type.IsArray)
          return PolyFileBinder.IsAllowed(type.GetElementType());
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
          return PolyFileBinder.IsAllowed(type.GetGenericArguments()[0]);
        return type.IsPrimitive || type.Assembly == typeof(PanelCustom).Assembly;
      }
    }
  }
}
