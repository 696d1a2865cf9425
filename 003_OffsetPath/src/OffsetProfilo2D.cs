using System;
using System.Collections.Generic;
using System.Linq;

namespace OffsetPath
{
    /// <summary>
    /// Closed profile: a loop of line and arc elements, with the bounds of each element (w(),
    /// index-aligned with the elements) and of the whole profile (z()). After the element list is
    /// rebuilt, ab() refreshes the element bounds; after any edit, y() refreshes the overall ones.
    /// </summary>
    public class OffsetProfilo2D : ClassAk
    {
        public ClassO_List_LineArco ap = new ClassO_List_LineArco();

        public ClassAb am = new ClassAb();

        private readonly List<ClassAb> bounds = new List<ClassAb>();

        public OffsetProfilo2D()
        {
        }

        public OffsetProfilo2D(OffsetProfilo2D other)
        {
            MethodA(other);
        }

        public ClassO_List_LineArco GetListaLineaArco()
        {
            return ap;
        }

        /// <summary>
        /// Removes every element.
        /// </summary>
        public void e()
        {
            ap.Clear();
            ab();
            y();
        }

        /// <summary>
        /// Reverses the direction of travel: the element order and each element. A line starts
        /// from its old end with its direction negated; an arc swaps its ends, so its sense and the
        /// side of its centre flip.
        /// </summary>
        public void aa()
        {
            ap.Reverse();
            foreach (ClasseBaseLineaArcoClassAf element in ap)
            {
                if (element is ForseLineaClassA line)
                {
                    PuntoDueD start = new PuntoDueD(line.i());
                    line.b.d();
                    line.a = start;
                }
                else if (element is ForseArco2ClassQ arc)
                {
                    arc.MethodA(new PuntoDueD(arc.i()), new PuntoDueD(arc.h()), arc.d, !arc.c, !arc.b);
                }
            }
            bounds.Reverse();
        }

        /// <summary>
        /// Rebuilds the element bounds w(), one box per element.
        /// </summary>
        public void ab()
        {
            bounds.Clear();
            foreach (ClasseBaseLineaArcoClassAf element in ap)
            {
                ClassAb box = new ClassAb();
                element.f(box);
                bounds.Add(box);
            }
        }

        /// <summary>
        /// Recomputes the overall bounds z() from the elements.
        /// </summary>
        public void y()
        {
            f(am);
        }

        /// <summary>
        /// True when two elements that are not neighbours meet.
        /// </summary>
        public bool u()
        {
            List<PuntoDueD> intersections = new List<PuntoDueD>();
            ap.MethodA(intersections, new List<int>(), new List<int>());
            return intersections.Count > 0;
        }

        public List<ClassAb> w()
        {
            return bounds;
        }

        public ClassAb z()
        {
            return am;
        }

        /// <summary>
        /// Replaces the elements with copies of those of other.
        /// </summary>
        public void MethodA(OffsetProfilo2D other)
        {
            SetElements(other.ap.ConvertAll(element => element.MethodA()));
        }

        /// <summary>
        /// Replaces the elements with copies of those of the loop.
        /// </summary>
        public void MethodA(ClassO_List_LineArco segments)
        {
            SetElements(segments.ConvertAll(element => element.MethodA()));
        }

        /// <summary>
        /// Replaces the elements with those of the loop themselves, not copies.
        /// </summary>
        public void MethodB(ClassO_List_LineArco segments)
        {
            SetElements(new List<ClasseBaseLineaArcoClassAf>(segments));
        }

        /// <summary>
        /// True when the element crosses an element of the profile. Meeting points at the ends of
        /// the element, within ClassAtAs.MethodA(), do not count, so an element that only joins
        /// the outline at its ends does not cross it.
        /// </summary>
        public bool MethodB(ClasseBaseLineaArcoClassAf element)
        {
            double tolerance = ClassAtAs.MethodA();
            PuntoDueD start = element.h();
            PuntoDueD end = element.i();
            foreach (ClasseBaseLineaArcoClassAf own in ap)
            {
                List<PuntoDueD> points = new List<PuntoDueD>();
                if (element.MethodB(own, points) &&
                    points.Exists(point => point.MethodC(start) > tolerance && point.MethodC(end) > tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when an element of other crosses this outline.
        /// </summary>
        public bool MethodC(OffsetProfilo2D other)
        {
            return other.ap.Exists(MethodB);
        }

        /// <summary>
        /// True when the point lies inside the outline, taken as the polygon through the element
        /// ends (arcs as their chords); ray casting, so points on the outline may go either way.
        /// </summary>
        public bool d(PuntoDueD point)
        {
            bool inside = false;
            foreach (ClasseBaseLineaArcoClassAf element in ap)
            {
                PuntoDueD start = element.h();
                PuntoDueD end = element.i();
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
        public void MethodA(OffsetProfilo2D other, List<PolygonalShape> result, ClassAg options)
        {
            new PolygonalShape(this).MethodA1(new PolygonalShape(other), result, false, false, options);
        }

        /// <summary>
        /// Intersection with other.
        /// </summary>
        public void MethodB(OffsetProfilo2D other, List<PolygonalShape> result, ClassAg options)
        {
            new PolygonalShape(this).MethodA1(new PolygonalShape(other), result, true, true, options);
        }

        /// <summary>
        /// This profile minus other.
        /// </summary>
        public void MethodC(OffsetProfilo2D other, List<PolygonalShape> result, ClassAg options)
        {
            new PolygonalShape(this).MethodA1(new PolygonalShape(other), result, false, true, options);
        }

        /// <summary>
        /// Distance from the point to the nearest element; double.MaxValue for an empty profile.
        /// </summary>
        public override double MethodC(PuntoDueD point)
        {
            return ap.Count == 0 ? double.MaxValue : ap.Min(element => element.MethodC(point));
        }

        /// <summary>
        /// Sets box to the bounds of all elements; an empty profile gives an empty box.
        /// </summary>
        public override void f(ClassAb box)
        {
            box.g(new ClassAb());
            foreach (ClasseBaseLineaArcoClassAf element in ap)
            {
                ClassAb elementBox = new ClassAb();
                element.f(elementBox);
                box.d(elementBox);
            }
        }

        public override void k(ForseLineaClassA line, ClassAj range)
        {
            Project(range, (element, elementRange) => element.k(line, elementRange));
        }

        public override void l(ClassAtPuntoIncrementale axis, ClassAj range)
        {
            Project(range, (element, elementRange) => element.l(axis, elementRange));
        }

        public override void n(ClassAg grid)
        {
            Transform(element => element.n(grid));
        }

        public override void o(double factor, PuntoDueD origin)
        {
            Transform(element => element.o(factor, origin));
        }

        public override void p(ClassAtPuntoIncrementale offset)
        {
            Transform(element => element.p(offset));
        }

        /// <summary>
        /// Mirrors across the axis, then reverses the profile so that it keeps its winding.
        /// </summary>
        public override void q(ForseLineaClassA axis)
        {
            Transform(element => element.q(axis));
            aa();
        }

        public override void r(PuntoDueD centre)
        {
            Transform(element => element.r(centre));
        }

        public override void GetStartPoint(double angle, PuntoDueD origin)
        {
            Transform(element => element.GetStartPoint(angle, origin));
        }

        private void SetElements(List<ClasseBaseLineaArcoClassAf> elements)
        {
            ap.Clear();
            ap.AddRange(elements);
            ab();
            y();
        }

        /// <summary>
        /// Sets range to the union of the element ranges; an empty profile leaves it unchanged.
        /// </summary>
        private void Project(ClassAj range, Action<ClasseBaseLineaArcoClassAf, ClassAj> project)
        {
            for (int index = 0; index < ap.Count; index++)
            {
                ClassAj elementRange = index == 0 ? range : new ClassAj();
                project(ap[index], elementRange);
                if (index > 0)
                {
                    range.MethodB(elementRange);
                }
            }
        }

        private void Transform(Action<ClasseBaseLineaArcoClassAf> transform)
        {
            ap.ForEach(transform);
            ab();
            y();
        }
    }
}
