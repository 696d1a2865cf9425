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
    private List<PolygonalShape> _polys = new List<PolygonalShape>();
    private List<Point> bufferPntInputed = new List<Point>();
    private bool _panning;
    private Point _cursorPnt = new Point();
    private Point _panStartPnt = new Point();
    private bool _rectangleMode;
    public List<ContenitoreLivello> g = new List<ContenitoreLivello>();
    public ClassV h = new ClassV();
    public ContenitoreLivello i = new ContenitoreLivello();
    public PresuntoSkeletroClassAe j = new PresuntoSkeletroClassAe();
    public ClassAa_OssaSkeletro k;
    public ClassAa_OssaSkeletro l;
    public int m;
    private Matrix trasformationMatrix = new Matrix();
    private int _gridStep = 10;
    private Pen _gridPen = new Pen(Color.FromArgb(50, 100, 100, 100), 0.0f);
    private Pen _axisPen = new Pen(Color.FromArgb(byte.MaxValue, 0, 0, 0), 0.0f);
    private bool _grigliaAbilitata = true;
    private static List<Pen> _pens;
    private static List<Brush> _brushes;
    private static List<Pen> _lightPens;
    private static List<Brush> _lightBrushes;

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

    public PanelCustom()
    {
      this.DoubleBuffered = true;
    }

    public void MethodA()
    {
      this._polys.Clear();
      this.j.MethodI();
      this.h.Clear();
      this.g.Clear();
      this.i.Clear();
      this.k = null;
      this.l = null;
      this.m = 0;
      this.trasformationMatrix.Reset();
      this.trasformationMatrix.Translate(-(float) ((double) this.Size.Width / 2.0), (float) ((double) this.Size.Height / 2.0));
      this.trasformationMatrix.Scale(1f, -1f);
      this.Invalidate();
    }

    protected static Region MethodA(PolygonalShape shape)
    {
      Region region = PanelCustom.MethodA(shape.GetExternPolygon());
      for (int index = 0; index < shape.holesCount(); ++index)
      {
        Region holeRegion = PanelCustom.MethodA(shape.GetHolesProfileAt(index));
        region.Exclude(holeRegion);
      }
      return region;
    }

    protected static Region MethodA(OffsetProfilo2D profile)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      PointF[] points = new PointF[profile.GetListaLineaArco().Count];
      for (int index = 0; index < profile.GetListaLineaArco().Count; ++index)
      {
        PuntoDueD puntoDueD = profile.GetListaLineaArco()[index].h();
        points[index].X = (float) puntoDueD.X;
        points[index].Y = (float) puntoDueD.Y;
      }
      graphicsPath.AddPolygon(points);
      return new Region(graphicsPath);
    }

    protected void SnapPntToGrid(ref Point pnt)
    {
      if (!this.IsGrigiaAbilited())
        return;
      pnt.X = (int) ((double) pnt.X / (double) this.GetLastInputedProfile() + (pnt.X > 0 ? 0.5 : -0.5)) * this.GetLastInputedProfile();
      pnt.Y = (int) ((double) pnt.Y / (double) this.GetLastInputedProfile() + (pnt.Y > 0 ? 0.5 : -0.5)) * this.GetLastInputedProfile();
    }

    public void MethodA(bool A_0)
    {
      if (this._rectangleMode == A_0)
        return;
      this.bufferPntInputed.Clear();
      this._rectangleMode = A_0;
    }

    private void SelectBoneAt(Point pnt)
    {
      this.l = null;
      this.k = null;
      PuntoDueD target = new PuntoDueD((double) pnt.X, (double) pnt.Y, false);
      foreach (ClassAr skeleton in this.j.MethodF())
      {
        foreach (ClassAa_OssaSkeletro bone in skeleton.MethodC())
        {
          if (this.FindBoneNear(bone, target, true) || this.FindBoneNear(bone, target, false))
            return;
        }
      }
    }

    public void MethodA(int A_0)
    {
      this._polys.RemoveAt(A_0);
      this.Invalidate();
    }

    public void MethodA(string A_0)
    {
      using (FileStream fileStream = new FileStream(A_0, FileMode.Create))
        new BinaryFormatter().Serialize(fileStream, this._polys);
    }

    protected void MethodA(PaintEventArgs paintArgs)
    {
      if (!this.IsGrigiaAbilited())
        return;
      Rectangle clientRectangle = this.ClientRectangle;
      Point[] corners = new Point[2]{ clientRectangle.Location, new Point(clientRectangle.Left + clientRectangle.Width, clientRectangle.Top + clientRectangle.Height) };
      this.trasformationMatrix.TransformPoints(corners);
      Rectangle rectangle = new Rectangle(corners[0], new Size(0, 0));
      Rectangle view = Rectangle.Union(rectangle, new Rectangle(corners[1], new Size(0, 0)));
      if (this.GetLastInputedProfile() > 0)
      {
        for (int column = view.Left / this.GetLastInputedProfile() - 1; column <= view.Right / this.GetLastInputedProfile() + 1; ++column)
          paintArgs.Graphics.DrawLine(this._gridPen, new Point(this.GetLastInputedProfile() * column, view.Top - this.GetLastInputedProfile()), new Point(this.GetLastInputedProfile() * column, view.Bottom + this.GetLastInputedProfile()));
        for (int row = view.Top / this.GetLastInputedProfile() - 1; row <= view.Bottom / this.GetLastInputedProfile() + 1; ++row)
          paintArgs.Graphics.DrawLine(this._gridPen, new Point(view.Left - this.GetLastInputedProfile(), row * this.GetLastInputedProfile()), new Point(view.Right + this.GetLastInputedProfile(), row * this.GetLastInputedProfile()));
      }
      paintArgs.Graphics.DrawLine(this._axisPen, new Point(view.Left - this.GetLastInputedProfile(), 0), new Point(view.Right + this.GetLastInputedProfile(), 0));
      paintArgs.Graphics.DrawLine(this._axisPen, new Point(0, view.Top - this.GetLastInputedProfile()), new Point(0, view.Bottom + this.GetLastInputedProfile()));
      Point[] cursorPoints = new Point[1]{ this._cursorPnt };
      Matrix transform = paintArgs.Graphics.Transform;
      transform.TransformPoints(cursorPoints);
      Point screenPnt = cursorPoints[0];
      paintArgs.Graphics.Transform = new Matrix();
      Point point = screenPnt;
      point.Offset(10, -10);
      paintArgs.Graphics.DrawString(this._cursorPnt.X + "," + this._cursorPnt.Y, Control.DefaultFont, Brushes.DarkGray, (PointF) point);
      paintArgs.Graphics.Transform = transform;
    }

    private void WriteProfile(OffsetProfilo2D profile, StreamWriter writer)
    {
      for (int index = 0; index < profile.GetListaLineaArco().Count; ++index)
      {
        PuntoDueD puntoDueD = profile.GetListaLineaArco()[index].h();
        string str = puntoDueD.X.ToString("G", CultureInfo.InvariantCulture) + "," + puntoDueD.Y.ToString("G", CultureInfo.InvariantCulture);
        writer.WriteLine(str);
      }
    }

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

    public void MethodA(object A_0, MouseEventArgs A_1)
    {
      base.OnMouseWheel(A_1);
      float factor = A_1.Delta <= 0 ? 0.9f : 1.111111f;
      this.trasformationMatrix.Scale(factor, factor);
      this.Invalidate();
    }

    private bool FindBoneNear(ClassAa_OssaSkeletro bone, PuntoDueD target, bool forward)
    {
      if (forward)
      {
        foreach (ClassAa_OssaSkeletro child in bone.MethodL())
        {
          ForseLineaClassA forseLineaClassA = new ForseLineaClassA(bone.MethodJ(), child.MethodJ());
          if (forseLineaClassA.MethodC(target) < 6.0)
          {
            this.l = bone;
            this.k = child;
            return true;
          }
          if (this.FindBoneNear(child, target, forward))
            return true;
        }
        return false;
      }
      foreach (ClassAa_OssaSkeletro parent in bone.methodY())
      {
        ForseLineaClassA forseLineaClassA = new ForseLineaClassA(parent.MethodJ(), bone.MethodJ());
        if (forseLineaClassA.MethodC(target) < 6.0)
        {
          this.l = parent;
          this.k = bone;
          return true;
        }
        if (this.FindBoneNear(parent, target, forward))
          return true;
      }
      return false;
    }

    private void DrawBones(ClassAa_OssaSkeletro bone, PaintEventArgs paintArgs, GraphicEndClassH graphicEnd, bool forward, int level, float markerSize)
    {
      try
      {
        using Pen pen1 = new Pen(PanelCustom.MethodC(level + 1, false).Color, 0.0f);
        pen1.EndCap = LineCap.ArrowAnchor;
        Pen pen2 = pen1;
        using Pen pen3 = new Pen(PanelCustom.MethodC(level + 1, false).Color, 0.0f);
        pen3.EndCap = LineCap.ArrowAnchor;
        Pen pen4 = pen3;
        if (forward)
        {
          foreach (ClassAa_OssaSkeletro child in bone.MethodL())
          {
            bone.MethodAa();
            paintArgs.Graphics.DrawLine(!bone.MethodAa() ? pen2 : pen4, (float) child.MethodJ().X, (float) child.MethodJ().Y, (float) bone.MethodJ().X, (float) bone.MethodJ().Y);
            this.DrawBones(child, paintArgs, graphicEnd, forward, level, markerSize);
          }
        }
        else
        {
          foreach (ClassAa_OssaSkeletro parent in bone.methodY())
          {
            bone.MethodAa();
            paintArgs.Graphics.DrawLine(!bone.MethodAa() ? pen2 : pen4, (float) parent.MethodJ().X, (float) parent.MethodJ().Y, (float) bone.MethodJ().X, (float) bone.MethodJ().Y);
            this.DrawBones(parent, paintArgs, graphicEnd, forward, level, markerSize);
          }
        }
      }
      catch (Exception ex)
      {
      }
    }

    public int GetLastInputedProfile()
    {
      return this._gridStep;
    }

    public void GetLastInputedProfile(PolygonalShape A_0)
    {
      if (!this._polys.Remove(A_0))
        return;
      this.Invalidate();
    }

    public void SetGriglia(bool grigliaAbilitata)
    {
      this._grigliaAbilitata = grigliaAbilitata;
      this.Invalidate();
    }

    public PolygonalShape GetLastInputedProfile(int A_0)
    {
      return this._polys[A_0];
    }

    public void GetLastInputedProfile(string A_0)
    {
      try
      {
        using (FileStream fileStream = new FileStream(A_0, FileMode.Open))
        {
          this._polys = new BinaryFormatter() { Binder = new PolyFileBinder() }.Deserialize(fileStream) as List<PolygonalShape> ?? new List<PolygonalShape>();
          if (this._polys.Count == 1)
          {
            PolygonalShape polygonalShape = this._polys[0];
            polygonalShape.MethodA1(new ClassAb());
          }
          this.Invalidate();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Bad file.");
        this._polys = new List<PolygonalShape>();
        this.Invalidate();
      }
    }

    public static Brush GetLastInputedProfile(int A_0, bool A_1 = false)
    {
      int index = A_0 % 5;
      return !A_1 ? PanelCustom._brushes[index] : PanelCustom._lightBrushes[index];
    }

    public bool IsGrigiaAbilited()
    {
      return this._grigliaAbilitata;
    }

    public void PlotPolygon(PolygonalShape A_0)
    {
      if (this._polys.Contains(A_0))
        return;
      this._polys.Add(A_0);
      this.Invalidate();
    }

    public void MethodC(string A_0)
    {
      if (this._polys.Count == 0)
        return;
      using (StreamWriter streamWriter = new StreamWriter(A_0))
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

    public static Pen MethodC(int A_0, bool A_1 = false)
    {
      int index = A_0 % 5;
      return !A_1 ? PanelCustom._pens[index] : PanelCustom._lightPens[index];
    }

    public bool ContainsPoly()
    {
      if (this._polys.Count == 0)
        this._rectangleMode = false;
      return this._rectangleMode;
    }

    public void MethodD(string A_0)
    {
      if (!File.Exists(A_0))
        return;
      List<PuntoDueD> rim = new List<PuntoDueD>();
      List<List<PuntoDueD>> holes = new List<List<PuntoDueD>>();
      char[] separators = new char[1]{ ',' };
      using (StreamReader streamReader = File.OpenText(A_0))
      {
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
        int intersectionCount = 0;
        foreach (List<PuntoDueD> profilePoints in allProfiles)
        {
          if (profilePoints.Count >= 3)
          {
            ClassO_List_LineArco lineArcs = new ClassO_List_LineArco();
            for (int index = 0; index < profilePoints.Count; ++index)
              lineArcs.Add((ClasseBaseLineaArcoClassAf) new ForseLineaClassA(profilePoints[index], profilePoints[(index + 1) % profilePoints.Count]));
            List<PuntoDueD> intersections = new List<PuntoDueD>();
            List<int> firstIndices = new List<int>();
            List<int> secondIndices = new List<int>();
            lineArcs.MethodA(intersections, firstIndices, secondIndices);
            intersectionCount += intersections.Count;
          }
        }
        bool eliminateIntersections = false;
        if (intersectionCount > 0 && MessageBox.Show(intersectionCount.ToString() + " self-intersection detected, this demo does not deal with self-intersection, you need to do it yourself.\r\n\r\nDo you want to simply eliminate self-intersection now?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
          eliminateIntersections = true;
        ClassN rimProfile = new ClassN();
        rimProfile.MathodA1(rim, eliminateIntersections);
        ClassC shape = new ClassC(rimProfile);
        for (int index = 0; index < holes.Count; ++index)
        {
          if (holes[index].Count >= 3)
          {
            ClassN holeProfile = new ClassN();
            holeProfile.MathodA1(holes[index], eliminateIntersections);
            shape.b(holeProfile);
          }
        }
        this.MethodA();
        this._polys.Add((PolygonalShape) shape);
        this.Invalidate();
      }
    }

    public int MethodE()
    {
      return this._polys.Count;
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      if (e.Button == MouseButtons.Left)
      {
        if (ModifierKeys == Keys.Control)
        {
          Point[] pointArray = new Point[1]
          {
            new Point(e.X, e.Y)
          };
          this.trasformationMatrix.TransformPoints(pointArray);
          this.SelectBoneAt(pointArray[0]);
          this.Invalidate();
        }
        else
        {
          Point[] points = new Point[1]
          {
            new Point(e.X, e.Y)
          };
          this.trasformationMatrix.TransformPoints(points);
          if (this.ContainsPoly() && this.bufferPntInputed.Count > 0)
          {
            Point point1 = points[0];
            this.SnapPntToGrid(ref point1);
            Point point2 = this.bufferPntInputed[0];
            Point point3 = this.bufferPntInputed[0];
            PuntoDueD puntoDueD1 = new PuntoDueD((double) point2.X, (double) point3.Y, false);
            PuntoDueD puntoDueD2 = new PuntoDueD((double) point1.X, (double) point1.Y, false);
            ClassAb classAb = new ClassAb(Math.Min(puntoDueD1.X, puntoDueD2.X), Math.Min(puntoDueD1.Y, puntoDueD2.Y), Math.Max(puntoDueD1.X, puntoDueD2.X), Math.Max(puntoDueD1.Y, puntoDueD2.Y));
            PolygonalShape polygonalShape = this._polys[this._polys.Count - 1];
            List<PuntoDueD> puntoDueDList = new List<PuntoDueD>();
            puntoDueDList.Add(new PuntoDueD(classAb.GetEndPnt()));
            puntoDueDList.Add(new PuntoDueD(classAb.o(), classAb.f(), false));
            puntoDueDList.Add(new PuntoDueD(classAb.GetStartPoint()));
            puntoDueDList.Add(new PuntoDueD(classAb.e(), classAb.k(), false));
            ClassN classN = new ClassN(puntoDueDList, false);
            ClassC classC = new ClassC(classN);
            List<PolygonalShape> results = new List<PolygonalShape>();
            ClassAg classAg = new ClassAg();
            classAg.c = ClassAg.EnumA.a;
            ClassAg options = classAg;
            if (ModifierKeys == Keys.Shift)
              classC.MethodA1(polygonalShape, results, options);
            else
              polygonalShape.c((PolygonalShape) classC, results, options);
            this._polys.AddRange(results);
            this.MethodA(false);
            this.bufferPntInputed.Clear();
            this.Invalidate();
          }
          else
          {
            if (ModifierKeys == Keys.Shift && this.bufferPntInputed.Count > 0)
              points[0] = this.GetOrthoPoint(points[0], this.bufferPntInputed[this.bufferPntInputed.Count - 1]);
            Point pnt = points[0];
            this.SnapPntToGrid(ref pnt);
            this.bufferPntInputed.Add(pnt);
            this.Invalidate();
          }
        }
      }
      else
      {
        if (e.Button != MouseButtons.Right)
          return;
        if (this.bufferPntInputed.Count < 3)
        {
          this.bufferPntInputed.Clear();
          this.Invalidate();
        }
        else
        {
          List<PuntoDueD> profilePoints = new List<PuntoDueD>();
          foreach (Point point in this.bufferPntInputed)
            profilePoints.Add(new PuntoDueD((double) point.X, (double) point.Y, false));
          this.bufferPntInputed.Clear();
          ClassN profile = new ClassN();
          profile.MathodA1(profilePoints, true);
          if (this._polys.Count > 0)
          {
            PolygonalShape polygonalShape = this._polys[this._polys.Count - 1];
            if (polygonalShape.c((OffsetProfilo2D) profile))
            {
              polygonalShape.MethodA1((OffsetProfilo2D) profile);
              this.Invalidate();
              return;
            }
          }
          this.PlotPolygon(new PolygonalShape((OffsetProfilo2D) profile));
        }
      }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (e.Button != MouseButtons.Right || this.bufferPntInputed.Count != 0)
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
        this.trasformationMatrix.Translate((float) (this._panStartPnt.X - e.X), (float) (this._panStartPnt.Y - e.Y));
        this._panStartPnt.X = e.X;
        this._panStartPnt.Y = e.Y;
        this.Invalidate();
      }
      else
      {
        if (this.bufferPntInputed.Count <= 0 && !this.ContainsPoly() && !this.IsGrigiaAbilited())
          return;
        Point[] pointArray = new Point[1]{ new Point(e.X, e.Y) };
        this.trasformationMatrix.TransformPoints(pointArray);
        this._cursorPnt.X = pointArray[0].X;
        this._cursorPnt.Y = pointArray[0].Y;
        if (!this.ContainsPoly() && ModifierKeys == Keys.Shift && this.bufferPntInputed.Count > 0)
          this._cursorPnt = this.GetOrthoPoint(this._cursorPnt, this.bufferPntInputed[this.bufferPntInputed.Count - 1]);
        this.SnapPntToGrid(ref this._cursorPnt);
        this.Invalidate();
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      this._panning = false;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      try
      {
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        Matrix matrix = new Matrix();
        matrix.Multiply(this.trasformationMatrix);
        matrix.Invert();
        PointF[] pointArray = new PointF[2]
        {
          new PointF(0.0f, 0.0f),
          new PointF(4f, 4f)
        };
        this.trasformationMatrix.TransformPoints(pointArray);
        float markerSize = Math.Abs(pointArray[1].X - pointArray[0].X);
        e.Graphics.Transform = matrix;
        this.MethodA(e);
        GraphicEndClassH graphicEndClassH = new GraphicEndClassH();
        int level = 0;
        foreach (ClassAr skeleton in this.j.MethodF())
        {
          foreach (ClassAa_OssaSkeletro bone in skeleton.MethodC())
          {
            this.DrawBones(bone, e, graphicEndClassH, true, level, markerSize);
            this.DrawBones(bone, e, graphicEndClassH, false, level, markerSize);
          }
          ++level;
        }
        if (this.bufferPntInputed.Count > 0)
        {
          if (this.bufferPntInputed.Count > 1)
            e.Graphics.DrawLines(PanelCustom.MethodC(0, false), this.bufferPntInputed.ToArray());
          e.Graphics.DrawLine(PanelCustom.MethodC(2, false), this.bufferPntInputed[this.bufferPntInputed.Count - 1], this._cursorPnt);
          Point point1 = this.bufferPntInputed[0];
          Point point2 = this.bufferPntInputed[0];
          RectangleF rect = new RectangleF((float) point1.X, (float) point2.Y, markerSize / 2f, markerSize / 2f);
          rect.Offset(-markerSize / 4f, -markerSize / 4f);
          e.Graphics.DrawEllipse(PanelCustom.MethodC(0, false), rect);
        }
        if (this.h.Count > 0)
        {
          Pen pen1 = new Pen(Color.Black, 0.0f);
          foreach (ClassO_List_LineArco classOListLineArco in this.h)
          {
            foreach (ClasseBaseLineaArcoClassAf classBaseAf in classOListLineArco)
            {
              try
              {
                if (classBaseAf is ForseLineaClassA)
                  graphicEndClassH.DisegnaLinea(classBaseAf as ForseLineaClassA, e.Graphics, pen1);
                else
                  graphicEndClassH.DisegnaArco(classBaseAf as ForseArco2ClassQ, e.Graphics, pen1);
              }
              catch (Exception ex)
              {
              }
            }
          }
        }
        for (int levelIndex = 0; levelIndex < this.g.Count; ++levelIndex)
        {
          ContenitoreLivello contenitoreLivello = this.g[levelIndex];
          for (int shapeIndex = 0; shapeIndex < contenitoreLivello.Count; ++shapeIndex)
          {
            PolygonalShape polygonalShape = contenitoreLivello[shapeIndex];
            graphicEndClassH.DisegnaPolygonoAncheConIsole(polygonalShape, e.Graphics, PanelCustom.MethodC(levelIndex, true));
          }
        }
        for (int shapeIndex = 0; shapeIndex < this.i.Count; ++shapeIndex)
        {
          PolygonalShape shape = this.i[shapeIndex];
          e.Graphics.FillRegion(PanelCustom.GetLastInputedProfile(shapeIndex, true), PanelCustom.MethodA(shape));
          graphicEndClassH.DisegnaPolygonoAncheConIsole(shape, e.Graphics, PanelCustom.MethodC(shapeIndex, true));
        }
        if (this.k != null && this.l != null)
        {
          ForseLineaClassA forseLineaClassA = new ForseLineaClassA(this.l.MethodJ(), this.k.MethodJ());
          Pen pen1 = new Pen(Color.Gray, 0.0f);
          pen1.EndCap = LineCap.ArrowAnchor;
          Pen pen2 = pen1;
          graphicEndClassH.DisegnaLinea(forseLineaClassA, e.Graphics, pen2);
        }
        for (int polyIndex = 0; polyIndex < this._polys.Count; ++polyIndex)
        {
          PolygonalShape polygonalShape = this._polys[polyIndex];
          graphicEndClassH.DisegnaPolygonoAncheConIsole(polygonalShape, e.Graphics, PanelCustom.MethodC(this._polys.Count - 1 - polyIndex, false));
        }
        if (this.ContainsPoly() && this.bufferPntInputed.Count > 0)
        {
          Point point1 = this.bufferPntInputed[0];
          Point point2 = this.bufferPntInputed[0];
          PuntoDueD puntoDueD1 = new PuntoDueD((double) point1.X, (double) point2.Y, false);
          PuntoDueD puntoDueD2 = new PuntoDueD((double) this._cursorPnt.X, (double) this._cursorPnt.Y, false);
          ClassAb classAb = new ClassAb(Math.Min(puntoDueD1.X, puntoDueD2.X), Math.Min(puntoDueD1.Y, puntoDueD2.Y), Math.Max(puntoDueD1.X, puntoDueD2.X), Math.Max(puntoDueD1.Y, puntoDueD2.Y));
          List<PuntoDueD> rectanglePoints = new List<PuntoDueD>();
          rectanglePoints.Add(new PuntoDueD(classAb.GetEndPnt()));
          rectanglePoints.Add(new PuntoDueD(classAb.o(), classAb.f(), false));
          rectanglePoints.Add(new PuntoDueD(classAb.GetStartPoint()));
          rectanglePoints.Add(new PuntoDueD(classAb.e(), classAb.k(), false));
          ClassN rectangleProfile = new ClassN(rectanglePoints, false);
          graphicEndClassH.DisegnaProfilo(rectangleProfile, e.Graphics, PanelCustom.MethodC(1, false));
        }
        if (this.j.MethodB() > 0)
        {
          ClassAa_OssaSkeletro lastBone = this.j.MethodB(this.j.MethodB() - 1);
          Pen pen1 = new Pen(Color.DarkRed, 0.0f);
          pen1.EndCap = LineCap.ArrowAnchor;
          Pen pen2 = pen1;
          graphicEndClassH.DisegnaLinea(lastBone.MethodC(), e.Graphics, pen2);
          Pen pen3 = new Pen(Color.Green, 0.0f);
          pen3.EndCap = LineCap.ArrowAnchor;
          Pen pen4 = pen3;
          if (lastBone.MethodM() == 1)
          {
            graphicEndClassH.DisegnaLinea(lastBone.MethodA(0).MethodW(), e.Graphics, pen4);
          }
          else
          {
            if (lastBone.MethodM() > 1)
            {
              ClassAa_OssaSkeletro ossaSkeletro1 = lastBone.MethodA(0);
              ClassAa_OssaSkeletro ossaSkeletro2 = lastBone.MethodA(1);
              if (object.ReferenceEquals(ossaSkeletro1.MethodW(), ossaSkeletro2.MethodC()))
                graphicEndClassH.DisegnaLinea(ossaSkeletro1.MethodW(), e.Graphics, pen4);
              else
                graphicEndClassH.DisegnaLinea(ossaSkeletro2.MethodW(), e.Graphics, pen4);
            }
          }
          Pen pen5 = new Pen(Color.Blue, 0.0f);
          pen5.EndCap = LineCap.ArrowAnchor;
          Pen pen6 = pen5;
          graphicEndClassH.DisegnaLinea(lastBone.MethodW(), e.Graphics, pen6);
          if (lastBone.MethodP() != null)
            graphicEndClassH.DisegnaLinea(lastBone.MethodP().MethodW(), e.Graphics, new Pen(Color.Purple, 0.0f));
          Pen pen7 = new Pen(Color.Navy, 0.0f);
          pen7.EndCap = LineCap.ArrowAnchor;
          Pen pen8 = pen7;
          graphicEndClassH.DisegnaLinea(lastBone.GetLineaImp(), e.Graphics, pen8);
        }
        e.Graphics.Transform = new Matrix();
        e.Graphics.DrawString("Operation time span: " + this.m + " millisecond.", Control.DefaultFont, Brushes.DarkGray, 0.0f, 0.0f);
      }
      catch (Exception ex)
      {
      }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      this.trasformationMatrix.Reset();
      this.trasformationMatrix.Translate(-(float) ((double) this.Size.Width / 2.0), (float) ((double) this.Size.Height / 2.0));
      this.trasformationMatrix.Scale(1f, -1f);
      this.Invalidate();
    }

    /// <summary>
    /// Lets a poly5 file make only this program's own types, lists and arrays of them, and
    /// primitives; any other type fails the load as a bad file.
    /// </summary>
    private sealed class PolyFileBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !PolyFileBinder.IsAllowed(type))
          throw new SerializationException("Type not allowed in a poly5 file: " + typeName);
        return type;
      }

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
