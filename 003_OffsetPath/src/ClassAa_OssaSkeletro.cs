namespace OffsetPath {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A skeleton node: a point with an incoming and an outgoing base line and the distance it was
    /// reached at. It keeps its nearest split candidate and nearest neighbour-bisector meeting, and
    /// lazily builds the node it evolves into.
    /// </summary>
    public class ClassAa_OssaSkeletro {
        private ClassAr regione;
        private ClassL infoMigliore;
        private ClassAa_OssaSkeletro figlioMigliore;
        private List<ClassL> listaInfo;
        private ClassAa_OssaSkeletro precedente;
        private ClassAa_OssaSkeletro successivo;
        internal PuntoDueD punto;
        private SkeletroBaseLineaClasseI ifaceSkeletroBaseLinea;
        private SkeletroBaseLineaClasseI outfaceSkeletroBaseLinea;
        private ForseLineaClassA lineaImp;
        private double distanza;
        private BitArray flags;
        private static int bitU;
        private static int bitF;
        private static int bitE;
        private static int bitT;
        private static int bitG;
        private static int bitI;
        private static bool[] flagsIniziali;
        private List<ClassAa_OssaSkeletro> figli;
        private List<ClassAa_OssaSkeletro> genitori;
        private ClassAa_OssaSkeletro evoluto;
        private int? hashCode;
        private Dictionary<SubClassA, object> datiAggiuntivi;
        private PuntoDueD puntoIntersezione;
        private SkeletroBaseLineaClasseI ifaceIntersezione;
        private SkeletroBaseLineaClasseI outfaceIntersezione;
        private double distanzaIntersezione;
        private ClassAa_OssaSkeletro vicinoIntersezione;

        static ClassAa_OssaSkeletro() {
            bitU = 0;
            bitF = 1;
            bitE = 2;
            bitT = 3;
            bitG = 4;
            bitI = 7;
            // Bit indexes match the initial array: bitF (1) and bitI (7) start true, the others
            // false. Bits 5 and 6 are unused.
            flagsIniziali = new bool[8] { false, true, false, false, false, false, false, true };
        }

        public ClassAa_OssaSkeletro() {
            // MaxValue marks "no distance yet"; each constructor sets it before anything else
            // runs.
            distanza = double.MaxValue;
            flags = new BitArray(flagsIniziali);
            figli = new List<ClassAa_OssaSkeletro>();
            genitori = new List<ClassAa_OssaSkeletro>();
            hashCode = null;
            distanzaIntersezione = double.MaxValue;
            MethodD(false);
        }

        public ClassAa_OssaSkeletro(PuntoDueD A_0, SkeletroBaseLineaClasseI A_1, SkeletroBaseLineaClasseI A_2) {
            distanza = double.MaxValue;
            flags = new BitArray(flagsIniziali);
            figli = new List<ClassAa_OssaSkeletro>();
            genitori = new List<ClassAa_OssaSkeletro>();
            hashCode = null;
            distanzaIntersezione = double.MaxValue;
            // Resetting to MaxValue here matters because the point set-up below overwrites
            // distanza from the outgoing line.
            MethodA(A_0, A_1, A_2);
        }

        public ClassAa_OssaSkeletro(PuntoDueD A_0, SkeletroBaseLineaClasseI A_1, SkeletroBaseLineaClasseI A_2, bool A_3)
            : this(A_0, A_1, A_2) {
            MethodF(A_3);
        }

        public ClassAa_OssaSkeletro(PuntoDueD A_0, SkeletroBaseLineaClasseI A_1, SkeletroBaseLineaClasseI A_2, ClassL A_3, ClassAa_OssaSkeletro A_4)
            : this(A_0, A_1, A_2, true) {
            infoMigliore = A_3;
            figlioMigliore = A_4;
        }

        /// <summary>
        /// Detaches this node from every parent, keeping both sides of the parent/child links
        /// consistent.
        /// </summary>
        private void MethodA() {
            foreach (ClassAa_OssaSkeletro smScheletroPunto in genitori) {
                smScheletroPunto.figli.Remove(this);
            }

            genitori.Clear();
        }

        public void MethodA(ClassAa_OssaSkeletro A_0) {
            successivo = A_0;
        }

        public object MethodA(SubClassA subClass0) {
            if (datiAggiuntivi != null) {
                object obj = null;
                if (datiAggiuntivi.TryGetValue(subClass0, out obj)) {
                    return obj;
                }
            }
            return null;
        }

        private void MethodA(ClassAr A_0) {
            foreach (ClassAa_OssaSkeletro smScheletroPunto in A_0.MethodC()) {
                ClassL info = MethodA(smScheletroPunto.MethodW());
                if (info != null) {
                    listaInfo.Add(info);
                    smScheletroPunto.MethodW().MethodA(info);
                }
            }
        }

        private ClassL MethodA(SkeletroBaseLineaClasseI A_0) {
            // An edge adjacent to this node or to its neighbours cannot be split by this node, so
            // no candidate comes from it.
            if (A_0 == MethodW()) {
                return null;
            }

            if (MethodW() == A_0 || MethodC() == A_0 || Method().MethodW() == A_0 || MethodN().MethodC() == A_0) {
                return null;
            }

            if (ClassAtAs.MethodA(A_0, MethodJ(), true) == false) {
                return null;
            }

            // Only edges whose direction turns by more than pi relative to the bisector are kept;
            // angles in [0, pi] are rejected.
            double valueAngle = A_0.b.c(GetLineaImp().b);
            if (valueAngle >= 0 && valueAngle <= Math.PI) {
                return null;
            }

            PuntoDueD puntoDiMezzo = null;
            // With the outgoing line meeting the edge, the candidate point lies on the bisector of
            // that corner where it crosses this node's bisector; otherwise it is the midpoint
            // between this point and where the bisector hits the edge.
            PuntoDueD da = ClassAtAs.MethodB(MethodW(), A_0);
            if (da != null) {
                ClassAtPuntoIncrementale by = new ClassAtPuntoIncrementale(A_0.b);
                by.d();
                by.c(by.d(MethodW().b) / 2);

                puntoDiMezzo = ClassAtAs.MethodA(da, by, GetLineaImp().a, GetLineaImp().b);
            } else {
                da = ClassAtAs.MethodB(GetLineaImp(), A_0);
                if (da != null) {
                    puntoDiMezzo = new PuntoDueD((MethodJ().X + da.X) / 2, (MethodJ().Y + da.Y) / 2, false);
                }
            }

            if (puntoDiMezzo == null) {
                return null;
            }

            // The candidate must fall inside the region's outline and on the edge itself, or it is
            // discarded.
            if (MethodS().MethodE().MethodE().d(puntoDiMezzo) == false) {
                return null;
            }

            if (ClassAtAs.MethodA(A_0, puntoDiMezzo, true) == false) {
                return null;
            }

            double nd = ClassAtAs.MethodA(MethodW(), puntoDiMezzo);
            ClassL info = new ClassL();
            info.MethodA(this);
            info.MethodA(A_0);
            info.MethodA(puntoDiMezzo);
            info.MethodA(nd);
            info.MethodC();
            return info;
        }

        public void MethodA(bool A_0) {
            flags.Set(bitT, A_0);
        }

        /// <summary>
        /// Recomputes both event kinds at the given distance and updates the existing evolved node
        /// in place. Returns false when nothing changed, so callers can stop propagating.
        /// </summary>
        public bool MethodA(double A_0) {
            if (evoluto == null) {
                return false;
            }

            MethodB(A_0);
            MethodC(A_0);

            // A split event wins when it is nearer than any neighbour-bisector meeting.
            if (MethodD()) {
                if (evoluto.infoMigliore == infoMigliore && evoluto.figlioMigliore == figlioMigliore && evoluto.MethodI()) {
                    if (figlioMigliore.MethodT()) {
                        evoluto.MethodD(figlioMigliore.MethodH());
                    }
                    return false;
                }

                evoluto.MethodA(infoMigliore.MethodD(), MethodC(), MethodW());
                if (MethodT()) {
                    evoluto.MethodD(MethodH());
                    evoluto.MethodC(true);
                } else if (figlioMigliore.MethodT()) {
                    evoluto.MethodD(figlioMigliore.MethodH());
                }

                evoluto.infoMigliore = infoMigliore;
                evoluto.figlioMigliore = figlioMigliore;
                // Relinks the evolved node: its old parents are dropped before this node becomes
                // its parent again.
                evoluto.MethodA();
                MethodC(evoluto);
                evoluto.MethodD(true);
                return true;
            }

            if (vicinoIntersezione != null) {
                if (evoluto.infoMigliore == null && evoluto.figlioMigliore == null && evoluto.MethodI() && evoluto.MethodC() == ifaceIntersezione && evoluto.MethodW() == outfaceIntersezione) {
                    return false;
                }

                evoluto.MethodA(puntoIntersezione, ifaceIntersezione, outfaceIntersezione);
                if (MethodT()) {
                    evoluto.MethodD(MethodH());
                    evoluto.MethodC(true);
                } else if (vicinoIntersezione.MethodT()) {
                    evoluto.MethodD(vicinoIntersezione.MethodH());
                }

                evoluto.infoMigliore = null;
                evoluto.figlioMigliore = null;
                evoluto.MethodA();
                MethodC(evoluto);
                vicinoIntersezione.MethodC(evoluto);
                evoluto.MethodD(true);
                return true;
            }

            if (!evoluto.MethodI()) {
                return false;
            }

            evoluto.MethodA(MethodJ(), MethodC(), MethodW());
            evoluto.MethodD(false);
            return true;
        }

        public ClassAa_OssaSkeletro MethodA(int A_0) {
            return genitori[A_0];
        }

        public void MethodA(SubClassA subClass0, object A_1) {
            if (datiAggiuntivi == null) {
                datiAggiuntivi = new Dictionary<SubClassA, object>();
            }

            datiAggiuntivi[subClass0] = A_1;
        }

        /// <summary>
        /// Decides whether candidate A_0 should replace the current best. Nodes with bitF set never
        /// take split candidates.
        /// </summary>
        public bool MethodA(ClassL A_0, double A_1) {
            if (MethodF()) {
                return false;
            }

            ClassAa_OssaSkeletro smScheletroPunto = A_0.MethodB();
            A_0.MethodC();
            // Only when the current best is at or beyond A_1 does the comparison matter; a best
            // nearer than A_1 is always replaced.
            if (infoMigliore == null || infoMigliore.f() >= A_1) {
                if (smScheletroPunto == A_0.MethodB()) {
                    return false;
                }

                if (infoMigliore == A_0) {
                    return true;
                }

                if (infoMigliore != null && A_0.f() > infoMigliore.f()) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the point so later edits to A_0 do not move this node.
        /// </summary>
        private void MethodA(PuntoDueD A_0, SkeletroBaseLineaClasseI A_1, SkeletroBaseLineaClasseI A_2) {
            punto = new PuntoDueD();
            punto.e(A_0);
            ifaceSkeletroBaseLinea = A_1;
            outfaceSkeletroBaseLinea = A_2;

            MethodB(false);
            MethodA(false);

            // No intersection between the two lines means they are parallel; opposite signs in a
            // direction component mark them as antiparallel.
            if (ClassAtAs.MethodB(A_1, A_2) == null) {
                MethodB(true);
                if (A_1.b.a * A_2.b.a < 0 || A_1.b.b * A_2.b.b < 0) {
                    MethodA(true);
                }
            }

            lineaImp = new ForseLineaClassA(A_0, A_2.b);

            if (MethodE() == false) {
                ClassAtPuntoIncrementale clAtPuntoIncrementale = new ClassAtPuntoIncrementale(A_1.b);
                clAtPuntoIncrementale.d();
                double angolo = lineaImp.b.c(clAtPuntoIncrementale);
                // Rotating the outgoing direction by half the corner angle turns it into the angle
                // bisector.
                lineaImp.b.MethodB(angolo / 2);
            } else if (MethodT() == false) {
                lineaImp.b.MethodB();
            }

            distanza = ClassAtAs.MethodA(outfaceSkeletroBaseLinea, punto);

            if (MethodE()) {
                MethodE(true);
            } else {
                // A corner below pi gets bitF; parallel lines always get it.
                MethodE(ifaceSkeletroBaseLinea.b.c(outfaceSkeletroBaseLinea.b) < Math.PI);
            }
        }

        public bool MethodAa() {
            return regione != null && regione.MethodD() >= 3;
        }

        private void MethodB() {
            if (MethodF() == false && listaInfo == null) {
                listaInfo = new List<ClassL>();
                ClassAr caAreaSkeletro = MethodS();
                PresuntoSkeletroClassAe cgScheletroProspetto = caAreaSkeletro.MethodE();
                if (cgScheletroProspetto.MethodJ()) {
                    foreach (ClassAr caAreaSkeletro2 in cgScheletroProspetto.MethodF()) {
                        MethodA(caAreaSkeletro2);
                    }
                } else {
                    MethodA(caAreaSkeletro);
                }

                listaInfo.Sort(SubClassB.a);
            }
        }

        public void MethodB(ClassAa_OssaSkeletro A_0) {
            precedente = A_0;
        }

        public void MethodB(SubClassA subClass0) {
            if (datiAggiuntivi != null) {
                datiAggiuntivi.Remove(subClass0);
            }
        }

        /// <summary>
        /// Registers or unregisters this node on its outgoing line only when the region goes from
        /// null to set or back.
        /// </summary>
        public void MethodB(ClassAr A_0) {
            if (regione != A_0) {
                ClassAr caAreaSkeletro = regione;
                regione = A_0;
                if (regione == null && caAreaSkeletro != null) {
                    MethodW().MethodB(this);
                } else if (regione != null && caAreaSkeletro == null) {
                    MethodW().MethodC(this);
                }
            }
        }

        public void MethodB(bool A_0) {
            flags.Set(bitE, A_0);
        }

        public bool MethodB(double A_0) {
            ClassAa_OssaSkeletro smScheletroPunto = vicinoIntersezione;

            puntoIntersezione = null;
            ifaceIntersezione = null;
            outfaceIntersezione = null;
            distanzaIntersezione = double.MaxValue;
            vicinoIntersezione = null;

            ClassAa_OssaSkeletro smScheletroPunto2 = MethodN();
            ClassAa_OssaSkeletro smScheletroPunto3 = Method();
            // A neighbour is ignored if it is this node, has a region under 3, or neither it nor
            // this node has bitF set.
            if (smScheletroPunto2 == this || !smScheletroPunto2.MethodAa() || (!smScheletroPunto2.MethodF() && !MethodF())) {
                smScheletroPunto2 = null;
            }

            if (smScheletroPunto3 == this || !smScheletroPunto3.MethodAa() || (!smScheletroPunto3.MethodF() && !MethodF())) {
                smScheletroPunto3 = null;
            }

            if (smScheletroPunto2 != null || smScheletroPunto3 != null) {
                PuntoDueD puntoRitornoSu = (smScheletroPunto2 == null) ? null : ClassAtAs.MethodA(GetLineaImp(), smScheletroPunto2.GetLineaImp());
                PuntoDueD puntoRitornoSu2 = (smScheletroPunto3 == null) ? null : ClassAtAs.MethodA(GetLineaImp(), smScheletroPunto3.GetLineaImp());

                double num = (puntoRitornoSu == null) ? double.MaxValue : ClassAtAs.MethodA(MethodW(), puntoRitornoSu);
                double num2 = (puntoRitornoSu2 == null) ? double.MaxValue : ClassAtAs.MethodA(MethodW(), puntoRitornoSu2);
                // Meetings behind the current distance, beyond the tolerance from
                // ClassAtAs.MethodB(), are discarded so events never go backwards.
                if (num < A_0 - ClassAtAs.MethodB()) {
                    num = double.MaxValue;
                    puntoRitornoSu = null;
                }

                if (num2 < A_0 - ClassAtAs.MethodB()) {
                    num2 = double.MaxValue;
                    puntoRitornoSu2 = null;
                }

                if (puntoRitornoSu == null && puntoRitornoSu2 == null) {
                    return smScheletroPunto != vicinoIntersezione;
                }

                // When both meetings exist on a bitT node, the nearer point, not the nearer
                // distance, decides.
                if (MethodT() && puntoRitornoSu != null && puntoRitornoSu2 != null) {
                    double num3 = puntoRitornoSu.MethodC(MethodJ());
                    double num4 = puntoRitornoSu2.MethodC(MethodJ());
                    if (num3 <= num4) {
                        puntoIntersezione = puntoRitornoSu;
                        ifaceIntersezione = smScheletroPunto2.MethodC();
                        outfaceIntersezione = MethodW();
                        distanzaIntersezione = num;
                        vicinoIntersezione = smScheletroPunto2;
                    } else {
                        puntoIntersezione = puntoRitornoSu2;
                        ifaceIntersezione = MethodC();
                        outfaceIntersezione = smScheletroPunto3.MethodW();
                        distanzaIntersezione = num2;
                        vicinoIntersezione = smScheletroPunto3;
                    }
                } else if (num < num2) {
                    if (puntoRitornoSu != null) {
                        puntoIntersezione = puntoRitornoSu;
                        ifaceIntersezione = smScheletroPunto2.MethodC();
                        outfaceIntersezione = MethodW();
                        distanzaIntersezione = num;
                        vicinoIntersezione = smScheletroPunto2;
                    }
                } else if (puntoRitornoSu2 != null) {
                    puntoIntersezione = puntoRitornoSu2;
                    ifaceIntersezione = MethodC();
                    outfaceIntersezione = smScheletroPunto3.MethodW();
                    distanzaIntersezione = num2;
                    vicinoIntersezione = smScheletroPunto3;
                }
            }

            // True when the chosen neighbour differs from the one before the call.
            return smScheletroPunto != vicinoIntersezione;
        }

        public ClassAa_OssaSkeletro MethodB(int A_0) {
            return figli[A_0];
        }

        public SkeletroBaseLineaClasseI MethodC() {
            return ifaceSkeletroBaseLinea;
        }

        public void MethodC(ClassAa_OssaSkeletro A_0) {
            // MethodH calls here have no effect, since they only return distanza.
            A_0.MethodH();
            MethodH();
            // Duplicate links are skipped, so linking twice is harmless.
            if (figli.IndexOf(A_0) == -1) {
                figli.Add(A_0);
            }

            if (A_0.genitori.IndexOf(this) == -1) {
                A_0.genitori.Add(this);
            }
        }

        public void MethodC(bool A_0) {
            flags.Set(bitG, A_0);
        }

        public bool MethodC(double A_0) {
            ClassAa_OssaSkeletro smScheletroPunto = figlioMigliore;
            figlioMigliore = null;
            infoMigliore = null;

            MethodB();

            if (listaInfo == null) {
                return false;
            }

            ClassL info = new ClassL();
            // The lower bound is shifted down by the tolerance so candidates exactly at A_0 are
            // still found; a negative BinarySearch result is complemented into the insertion
            // index.
            info.MethodA(A_0 - ClassAtAs.MethodB());
            int num = listaInfo.BinarySearch(info, SubClassB.a);
            if (num < 0) {
                num = ~num;
            }

            PresuntoSkeletroClassAe cgScheletroProspetto = MethodS().MethodE();
            bool flag = cgScheletroProspetto.MethodJ();

            // listaInfo is sorted by distance, so the first valid entry from num on is the nearest
            // split.
            for (int i = num; i < listaInfo.Count; i++) {
                ClassL info2 = listaInfo[i];
                if (MethodW() != info2.MethodA() && MethodC() != info2.MethodA() && Method().MethodW() != info2.MethodA() && MethodN().MethodC() != info2.MethodA()
                    && info2.f() >= A_0 - ClassAtAs.MethodB() && info2.MethodB() != null) {
                    infoMigliore = info2;
                    figlioMigliore = info2.MethodB();
                    break;
                }
            }

            return smScheletroPunto != figlioMigliore;
        }

        public bool MethodD() {
            // A split only counts when it is strictly nearer than the neighbour meeting; ties go
            // to the meeting.
            return infoMigliore != null && infoMigliore.f() < distanzaIntersezione;
        }

        public void MethodD(ClassAa_OssaSkeletro A_0) {
            figli.Remove(A_0);
            A_0.genitori.Remove(this);
        }

        public void MethodD(bool A_0) {
            flags.Set(bitI, A_0);
        }

        public void MethodD(double A_0) {
            distanza = A_0;
        }

        public bool MethodE() {
            return flags.Get(bitE);
        }

        public void MethodE(ClassAa_OssaSkeletro A_0) {
            MethodS().MethodB(this, A_0);
        }

        public void MethodE(bool A_0) {
            flags.Set(bitF, A_0);
        }

        public bool MethodF() {
            return flags.Get(bitF);
        }

        public void MethodF(ClassAa_OssaSkeletro A_0) {
            MethodS().MethodA(this, A_0);
        }

        public void MethodF(bool A_0) {
            flags.Set(bitU, A_0);
        }

        public bool MethodG() {
            return flags.Get(bitG);
        }

        /// <summary>
        /// A random per-instance hash, fixed on first use, so nodes hash by identity.
        /// </summary>
        public override int GetHashCode() {
            if (hashCode == null) {
                hashCode = Guid.NewGuid().GetHashCode();
            }
            return hashCode.Value;
        }

        public double MethodH() {
            return distanza;
        }

        public bool MethodI() {
            return flags.Get(bitI);
        }

        public PuntoDueD MethodJ() {
            return punto;
        }

        /// <summary>
        /// Lazily creates the next node once; later calls return the cached one until
        /// MethodA(double) updates it.
        /// </summary>
        public ClassAa_OssaSkeletro MethodK() {
            if (evoluto == null) {
                MethodB(MethodH());
                MethodC(MethodH());

                if (MethodD()) {
                    evoluto = new ClassAa_OssaSkeletro(infoMigliore.MethodD(), MethodC(), MethodW(), infoMigliore, figlioMigliore);
                    if (MethodT()) {
                        evoluto.MethodD(MethodH());
                        evoluto.MethodC(true);
                    } else if (figlioMigliore.MethodT()) {
                        evoluto.MethodD(figlioMigliore.MethodH());
                    }

                    MethodC(evoluto);
                    return evoluto;
                }

                if (vicinoIntersezione != null) {
                    evoluto = new ClassAa_OssaSkeletro(puntoIntersezione, ifaceIntersezione, outfaceIntersezione, true);
                    if (MethodT()) {
                        evoluto.MethodD(MethodH());
                        evoluto.MethodC(true);
                    } else if (vicinoIntersezione.MethodT()) {
                        evoluto.MethodD(vicinoIntersezione.MethodH());
                    }

                    MethodC(evoluto);
                    vicinoIntersezione.MethodC(evoluto);
                    return evoluto;
                }

                // With no event ahead the node just continues with the same point and lines,
                // marked with bitI cleared.
                evoluto = new ClassAa_OssaSkeletro(MethodJ(), MethodC(), MethodW());
                evoluto.MethodD(false);
            }

            return evoluto;
        }

        public IEnumerable<ClassAa_OssaSkeletro> MethodL() {
            return figli;
        }

        public int MethodM() {
            return genitori.Count;
        }

        public ClassAa_OssaSkeletro MethodN() {
            return precedente;
        }

        public void MethodO() {
            MethodS().MethodB(this);
        }

        public ClassAa_OssaSkeletro MethodP() {
            return figlioMigliore;
        }

        public ForseLineaClassA GetLineaImp() {
            return lineaImp;
        }

        public ClassL MethodR() {
            return infoMigliore;
        }

        public ClassAr MethodS() {
            return regione;
        }

        public bool MethodT() {
            return flags.Get(bitT);
        }

        public bool MethodU() {
            return flags.Get(bitU);
        }

        public void MethodV() {
            regione = null;
            figlioMigliore = null;
            if (listaInfo != null) {
                listaInfo.Clear();
            }
        }

        public SkeletroBaseLineaClasseI MethodW() {
            return outfaceSkeletroBaseLinea;
        }

        public int MethodX() {
            return figli.Count;
        }

        public IEnumerable<ClassAa_OssaSkeletro> methodY() {
            return genitori;
        }

        public ClassAa_OssaSkeletro Method() {
            return successivo;
        }

        /// <summary>
        /// Orders candidates by distance; the same instance compares equal to itself.
        /// </summary>
        private class SubClassB : IComparer<ClassL> {
            public static SubClassB a = new SubClassB();

            public int Compare(ClassL info1, ClassL info2) {
                if (info1 != info2) {
                    if (info1.f() > info2.f()) {
                        return 1;
                    }

                    if (info1.f() < info2.f()) {
                        return -1;
                    }
                }
                return 0;
            }
        }

        public class SubClassA {
            private int codice = Guid.NewGuid().GetHashCode();

            public override int GetHashCode() {
                return codice;
            }
        }
    }
}
