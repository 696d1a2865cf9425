namespace OffsetPath
{
    /// <summary>
    /// Axis-aligned box held as two live corners: GetTopLeft() = (minX, maxY) and GetBottomRight() =
    /// (maxX, minY). A box made with Box() is empty until it is set or extended: the first
    /// point or box added sets it, and it overlaps and contains nothing.
    /// </summary>
    public class Box
    {
        private readonly PuntoDueD topLeft = new PuntoDueD();

        private readonly PuntoDueD bottomRight = new PuntoDueD();

        private bool empty;

        public Box()
        {
            empty = true;
        }

        /// <summary>
        /// Box spanned by two opposite corners, given in any order.
        /// </summary>
        public Box(double x1, double y1, double x2, double y2)
        {
            Set(x1, y1, x2, y2);
        }

        /// <summary>
        /// Corner (maxX, minY). Callers may move it in place; Include(this) then restores the order.
        /// </summary>
        public PuntoDueD GetBottomRight()
        {
            return bottomRight;
        }

        /// <summary>
        /// Corner (minX, maxY). Callers may move it in place; Include(this) then restores the order.
        /// </summary>
        public PuntoDueD GetTopLeft()
        {
            return topLeft;
        }

        /// <summary>
        /// Sets the box from two opposite corners, given in any order.
        /// </summary>
        public void Set(double x1, double y1, double x2, double y2)
        {
            topLeft.Set(System.Math.Min(x1, x2), System.Math.Max(y1, y2));
            bottomRight.Set(System.Math.Max(x1, x2), System.Math.Min(y1, y2));
            empty = false;
        }

        /// <summary>
        /// Centre point.
        /// </summary>
        public PuntoDueD GetCenter()
        {
            return new PuntoDueD((MinX() + MaxX()) / 2.0, (MinY() + MaxY()) / 2.0);
        }

        /// <summary>
        /// Scales the width by factor about the centre.
        /// </summary>
        public void ScaleWidth(double factor)
        {
            double centre = (MinX() + MaxX()) / 2.0;
            double half = Width() * factor / 2.0;
            Set(centre - half, MinY(), centre + half, MaxY());
        }

        /// <summary>
        /// Extends the box to include the point; an empty box becomes the point itself. Corners
        /// moved out of order are put back in order.
        /// </summary>
        public void Include(PuntoDueD point)
        {
            if (empty)
            {
                Set(point.X, point.Y, point.X, point.Y);
                return;
            }
            Set(System.Math.Min(System.Math.Min(topLeft.X, bottomRight.X), point.X),
                System.Math.Min(System.Math.Min(topLeft.Y, bottomRight.Y), point.Y),
                System.Math.Max(System.Math.Max(topLeft.X, bottomRight.X), point.X),
                System.Math.Max(System.Math.Max(topLeft.Y, bottomRight.Y), point.Y));
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool OverlapsBox(Box other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Size as a point (width, height).
        /// </summary>
        public PuntoDueD GetSize()
        {
            return new PuntoDueD(Width(), Height());
        }

        /// <summary>
        /// True if the point lies inside the box or on its border.
        /// </summary>
        public bool Contains(PuntoDueD point)
        {
            return !empty && point.X >= MinX() && point.X <= MaxX() && point.Y >= MinY() && point.Y <= MaxY();
        }

        /// <summary>
        /// Extends the box to include other; Include(this) puts corners moved out of order back in order.
        /// </summary>
        public void Include(Box other)
        {
            if (other.empty)
            {
                return;
            }
            Include(other.topLeft);
            Include(other.bottomRight);
        }

        /// <summary>
        /// Minimum X (left).
        /// </summary>
        public double MinX()
        {
            return topLeft.X;
        }

        /// <summary>
        /// Scales the height by factor about the centre.
        /// </summary>
        public void ScaleHeight(double factor)
        {
            double centre = (MinY() + MaxY()) / 2.0;
            double half = Height() * factor / 2.0;
            Set(MinX(), centre - half, MaxX(), centre + half);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool Intersects(Box other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Maximum Y (top).
        /// </summary>
        public double MaxY()
        {
            return topLeft.Y;
        }

        /// <summary>
        /// Scales both sides by factor about the centre.
        /// </summary>
        public void Scale(double factor)
        {
            ScaleWidth(factor);
            ScaleHeight(factor);
        }

        /// <summary>
        /// Copies other.
        /// </summary>
        public void CopyFrom(Box other)
        {
            Set(other.MinX(), other.MinY(), other.MaxX(), other.MaxY());
            empty = other.empty;
        }

        /// <summary>
        /// Moves every side outward by margin.
        /// </summary>
        public void Inflate(double margin)
        {
            Set(MinX() - margin, MinY() - margin, MaxX() + margin, MaxY() + margin);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool SharesPointWith(Box other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool IsOverlappedBy(Box other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Minimum Y (bottom).
        /// </summary>
        public double MinY()
        {
            return bottomRight.Y;
        }

        /// <summary>
        /// Width.
        /// </summary>
        public double Width()
        {
            return MaxX() - MinX();
        }

        /// <summary>
        /// Height.
        /// </summary>
        public double Height()
        {
            return MaxY() - MinY();
        }

        /// <summary>
        /// Maximum X (right).
        /// </summary>
        public double MaxX()
        {
            return bottomRight.X;
        }

        public void Translate(Vector offset)
        {
            topLeft.Translate(offset);
            bottomRight.Translate(offset);
        }

        private bool Overlaps(Box other)
        {
            return !empty && !other.empty && MinX() <= other.MaxX() && other.MinX() <= MaxX() && MinY() <= other.MaxY() && other.MinY() <= MaxY();
        }
    }
}
