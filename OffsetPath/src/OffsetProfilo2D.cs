using System;
using System.Collections.Generic;
using System.Linq;

namespace OffsetPath
{
    /// <summary>
    /// Closed profile: a loop of line and arc elements, with the bounds of each element (GetElementBounds(),
    /// index-aligned with the elements) and of the whole profile (GetBounds()). After the element list is
    /// rebuilt, UpdateElementBounds() refreshes the element bounds; after any edit, UpdateBounds() refreshes the overall ones.
    /// </summary>
    public class OffsetProfilo2D : GeometricElement
    {
        public ElementLoop elements = new ElementLoop();

        public Box overallBounds = new Box();

        private readonly List<Box> elementBounds = new List<Box>();

        public OffsetProfilo2D()
        {
        }

        public OffsetProfilo2D(OffsetProfilo2D other)
        {
            CopyFrom(other);
        }

        public ElementLoop GetListaLineaArco()
        {
            return elements;
        }

        /// <summary>
        /// Removes every element.
        /// </summary>
        public void Clear()
        {
            elements.Clear();
            UpdateElementBounds();
            UpdateBounds();
        }

        /// <summary>
        /// Reverses the direction of travel: the element order and each element. A line starts
        /// from its old end with its direction negated; an arc swaps its ends, so its sense and the
        /// side of its centre flip.
        /// </summary>
        public void Reverse()
        {
            elements.Reverse();
            foreach (PathElement element in elements)
            {
                if (element is Line line)
                {
                    PuntoDueD start = new PuntoDueD(line.End());
                    line.direction.Negate();
                    line.startPoint = start;
                }
                else if (element is Arc arc)
                {
                    arc.Set(new PuntoDueD(arc.End()), new PuntoDueD(arc.Start()), arc.radius, !arc.centreOnRight, !arc.counterClockwise);
                }
            }
            elementBounds.Reverse();
        }

        /// <summary>
        /// Rebuilds the element bounds GetElementBounds(), one box per element.
        /// </summary>
        public void UpdateElementBounds()
        {
            elementBounds.Clear();
            foreach (PathElement element in elements)
            {
                Box box = new Box();
                element.GetBounds(box);
                elementBounds.Add(box);
            }
        }

        /// <summary>
        /// Recomputes the overall bounds GetBounds() from the elements.
        /// </summary>
        public void UpdateBounds()
        {
            GetBounds(overallBounds);
        }

        /// <summary>
        /// True when two elements that are not neighbours meet.
        /// </summary>
        public bool HasSelfIntersections()
        {
            List<PuntoDueD> intersections = new List<PuntoDueD>();
            elements.FindSelfIntersections(intersections, new List<int>(), new List<int>());
            return intersections.Count > 0;
        }

        public List<Box> GetElementBounds()
        {
            return elementBounds;
        }

        public Box GetBounds()
        {
            return overallBounds;
        }

        /// <summary>
        /// Replaces the elements with copies of those of other.
        /// </summary>
        public void CopyFrom(OffsetProfilo2D other)
        {
            SetElements(other.elements.ConvertAll(element => element.Clone()));
        }

        /// <summary>
        /// Replaces the elements with copies of those of the loop.
        /// </summary>
        public void CopyFrom(ElementLoop loop)
        {
            SetElements(loop.ConvertAll(element => element.Clone()));
        }

        /// <summary>
        /// Replaces the elements with those of the loop themselves, not copies.
        /// </summary>
        public void TakeElements(ElementLoop loop)
        {
            SetElements(new List<PathElement>(loop));
        }

        /// <summary>
        /// True when the element crosses an element of the profile. Meeting points at the ends of
        /// the element, within Geometry.GetTolerance(), do not count, so an element that only joins
        /// the outline at its ends does not cross it.
        /// </summary>
        public bool IsCrossedBy(PathElement element)
        {
            double tolerance = Geometry.GetTolerance();
            PuntoDueD start = element.Start();
            PuntoDueD end = element.End();
            foreach (PathElement own in elements)
            {
                List<PuntoDueD> points = new List<PuntoDueD>();
                if (element.Intersect(own, points) &&
                    points.Exists(point => point.DistanceTo(start) > tolerance && point.DistanceTo(end) > tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when an element of other crosses this outline.
        /// </summary>
        public bool IsCrossedBy(OffsetProfilo2D other)
        {
            return other.elements.Exists(IsCrossedBy);
        }

        /// <summary>
        /// True when the point lies inside the outline, taken as the polygon through the element
        /// ends (arcs as their chords); ray casting, so points on the outline may go either way.
        /// </summary>
        public bool Contains(PuntoDueD point)
        {
            bool inside = false;
            foreach (PathElement element in elements)
            {
                PuntoDueD start = element.Start();
                PuntoDueD end = element.End();
                if ((start.Y > point.Y) != (end.Y > point.Y) &&
                    point.X < start.X + (point.Y - start.Y) * (end.X - start.X) / (end.Y - start.Y))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Union with other.
        /// </summary>
        public void Union(OffsetProfilo2D other, List<PolygonalShape> result, Settings options)
        {
            new PolygonalShape(this).BooleanOperation(new PolygonalShape(other), result, false, false, options);
        }

        /// <summary>
        /// Intersection with other.
        /// </summary>
        public void Intersect(OffsetProfilo2D other, List<PolygonalShape> result, Settings options)
        {
            new PolygonalShape(this).BooleanOperation(new PolygonalShape(other), result, true, true, options);
        }

        /// <summary>
        /// This profile minus other.
        /// </summary>
        public void Subtract(OffsetProfilo2D other, List<PolygonalShape> result, Settings options)
        {
            new PolygonalShape(this).BooleanOperation(new PolygonalShape(other), result, false, true, options);
        }

        /// <summary>
        /// Distance from the point to the nearest element; double.MaxValue for an empty profile.
        /// </summary>
        public override double DistanceTo(PuntoDueD point)
        {
            return elements.Count == 0 ? double.MaxValue : elements.Min(element => element.DistanceTo(point));
        }

        /// <summary>
        /// Sets box to the bounds of all elements; an empty profile gives an empty box.
        /// </summary>
        public override void GetBounds(Box box)
        {
            box.CopyFrom(new Box());
            foreach (PathElement element in elements)
            {
                Box elementBox = new Box();
                element.GetBounds(elementBox);
                box.Include(elementBox);
            }
        }

        public override void ProjectOntoLine(Line line, Interval range)
        {
            Project(range, (element, elementRange) => element.ProjectOntoLine(line, elementRange));
        }

        public override void ProjectOntoAxis(Vector axis, Interval range)
        {
            Project(range, (element, elementRange) => element.ProjectOntoAxis(axis, elementRange));
        }

        public override void SnapToGrid(Settings grid)
        {
            Transform(element => element.SnapToGrid(grid));
        }

        public override void Scale(double factor, PuntoDueD origin)
        {
            Transform(element => element.Scale(factor, origin));
        }

        public override void Translate(Vector offset)
        {
            Transform(element => element.Translate(offset));
        }

        /// <summary>
        /// Mirrors across the axis, then reverses the profile so that it keeps its winding.
        /// </summary>
        public override void Mirror(Line axis)
        {
            Transform(element => element.Mirror(axis));
            Reverse();
        }

        public override void ReflectThrough(PuntoDueD centre)
        {
            Transform(element => element.ReflectThrough(centre));
        }

        public override void Rotate(double angle, PuntoDueD origin)
        {
            Transform(element => element.Rotate(angle, origin));
        }

        private void SetElements(List<PathElement> newElements)
        {
            elements.Clear();
            elements.AddRange(newElements);
            UpdateElementBounds();
            UpdateBounds();
        }

        /// <summary>
        /// Sets range to the union of the element ranges; an empty profile leaves it unchanged.
        /// </summary>
        private void Project(Interval range, Action<PathElement, Interval> project)
        {
            for (int index = 0; index < elements.Count; index++)
            {
                Interval elementRange = index == 0 ? range : new Interval();
                project(elements[index], elementRange);
                if (index > 0)
                {
                    range.Include(elementRange);
                }
            }
        }

        private void Transform(Action<PathElement> transform)
        {
            elements.ForEach(transform);
            UpdateElementBounds();
            UpdateBounds();
        }
    }
}
