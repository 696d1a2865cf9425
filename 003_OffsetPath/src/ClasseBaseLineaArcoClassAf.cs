namespace OffsetPath {
    using System.Collections.Generic;

    /// <summary>
    /// Abstract base for line and arc segments used by the skeleton.
    /// </summary>
    public abstract class ClasseBaseLineaArcoClassAf : ClassAk {
        public abstract ClasseBaseLineaArcoClassAf MethodA();
        public abstract bool MethodB(ClasseBaseLineaArcoClassAf A_0, List<PuntoDueD> A_1);
        public abstract double MethodD(PuntoDueD A_0, PuntoDueD A_1);
        public abstract double e(ClasseBaseLineaArcoClassAf A_0, PuntoDueD A_1, PuntoDueD A_2);
        public abstract double g();
        public abstract PuntoDueD h();
        public abstract PuntoDueD i();
        public abstract void j(List<PuntoDueD> A_0, List<ClasseBaseLineaArcoClassAf> A_1);
        public abstract void m();
    }
}
