using System;
using System.Collections.Generic;
namespace OffsetPath
{
	public class PresuntoSkeletroClassAe
	{
		/// <summary>
		/// While bones are still pending, this returns double.MinValue instead of the last height
		/// set.
		/// </summary>
		public double MethodA()
		{
			if (this.contenitoreOssa.Count > 0)
			{
				return double.MinValue;
			}
			return this.quotaCorrente;
		}

		private void MethodA(ClassAa_OssaSkeletro osso)
		{
			// The node stored under chiaveNodo marks a bone as already queued. The null check
			// keeps a bone from being added to linkedList_e twice.
			if (osso.MethodAa() && osso.MethodA(PresuntoSkeletroClassAe.chiaveNodo) == null)
			{
				LinkedListNode<ClassAa_OssaSkeletro> value = this.linkedList_e.AddLast(osso);
				osso.MethodA(PresuntoSkeletroClassAe.chiaveNodo, value);
			}
		}

		public void MethodA(ClassAb limitiDaAggiungere)
		{
			this.limiti.g(limitiDaAggiungere);
		}

		public void MethodA(ClassAr gruppo)
		{
			this.gruppi.Add(gruppo);
			gruppo.MethodA(this);
		}

		public void MethodA(ClassF elemento)
		{
			this.elenchiF.Add(elemento);
		}

		/// <summary>
		/// Recomputes every queued bone at the new height. If any bone's event changed, the queue
		/// is re-sorted once at the end rather than once per bone.
		/// </summary>
		public void MethodA(double quota)
		{
			this.quotaCorrente = quota;
			if (this.linkedList_e.Count == 0)
			{
				return;
			}
			foreach (ClassAa_OssaSkeletro ossaSkeletro in this.linkedList_e)
			{
				if (ossaSkeletro.MethodAa())
				{
					if (ossaSkeletro.MethodA(quota))
					{
						this.flagNeedSorting = true;
					}
					// Clearing the node key lets the bone be queued again in a later pass. It must
					// match the Clear call below.
					ossaSkeletro.MethodA(PresuntoSkeletroClassAe.chiaveNodo, null);
				}
			}
			this.linkedList_e.Clear();
			this.RiordinaOssa();
		}

		public ClassF MethodA(int indice)
		{
			return this.elenchiF[indice];
		}

		/// <summary>
		/// Comparison used to sort the queue. Bones where MethodI is false go first, then bones
		/// whose MethodH is NaN or infinite, then finite heights from highest to lowest. MethodH
		/// pops from the end, so the lowest finite height is taken first.
		/// </summary>
		private static int RiordinaOssa(ClassAa_OssaSkeletro primo, ClassAa_OssaSkeletro secondo)
		{
			if (primo != secondo)
			{
				if (!primo.MethodI() && !secondo.MethodI())
				{
					return 0;
				}
				if (!primo.MethodI() && secondo.MethodI())
				{
					return -1;
				}
				if (primo.MethodI() && !secondo.MethodI())
				{
					return 1;
				}
				bool flag = double.IsNaN(primo.MethodH()) || double.IsInfinity(primo.MethodH());
				bool flag2 = double.IsNaN(secondo.MethodH()) || double.IsInfinity(secondo.MethodH());
				if (flag)
				{
					if (flag2)
					{
						return 0;
					}
				}
				if (flag)
				{
					return -1;
				}
				if (flag2)
				{
					return 1;
				}
				// Heights within the ClassAtAs.MethodB tolerance count as equal, so the MethodG,
				// MethodT and MethodD flags decide the order instead. This keeps near-equal events
				// in a stable priority.
				if (Math.Abs(primo.MethodH() - secondo.MethodH()) > ClassAtAs.MethodB())
				{
					if (primo.MethodH() > secondo.MethodH())
					{
						return -1;
					}
					if (primo.MethodH() < secondo.MethodH())
					{
						return 1;
					}
				}
				if (primo.MethodG() && !secondo.MethodG())
				{
					return 1;
				}
				if (!primo.MethodG() && secondo.MethodG())
				{
					return -1;
				}
				if (primo.MethodT() && !secondo.MethodT())
				{
					return 1;
				}
				if (!primo.MethodT() && secondo.MethodT())
				{
					return -1;
				}
				if (primo.MethodD() && !secondo.MethodD())
				{
					return -1;
				}
				if (!primo.MethodD() && secondo.MethodD())
				{
					return 1;
				}
			}
			return 0;
		}

		public void MethodA(ClassAa_OssaSkeletro osso, double quota)
		{
			foreach (ClassAa_OssaSkeletro current in osso.methodY())
			{
				this.MethodA(current.MethodW(), quota, true);
			}
		}

		/// <summary>
		/// When accodaOssa is false, the line's own bones are skipped. Only bones reached through
		/// ClassL entries are queued, and only if their event changed.
		/// </summary>
		private void MethodA(SkeletroBaseLineaClasseI linea, double quota, bool accodaOssa = true)
		{
			if (accodaOssa)
			{
				foreach (ClassAa_OssaSkeletro osso in linea.MethodD())
				{
					this.MethodA(osso);
				}
			}
			IEnumerable<ClassL> enumerable = linea.o();
			if (enumerable != null)
			{
				foreach (ClassL classL in enumerable)
				{
					ClassAa_OssaSkeletro ossaSkeletro = classL.MethodE();
					if (ossaSkeletro.MethodAa() && ossaSkeletro.MethodA(classL, quota))
					{
						this.MethodA(ossaSkeletro);
					}
				}
			}
		}

		public void MethodA(ClassAa_OssaSkeletro osso, ClassAa_OssaSkeletro osso1, ClassAa_OssaSkeletro osso2, double quota)
		{
			this.MethodA(osso.MethodW(), quota, true);
			this.MethodA(osso1.MethodC(), quota, true);
			this.MethodA(osso1.MethodW(), quota, true);
			this.MethodA(osso2.MethodC(), quota, true);
			this.MethodA(osso2.MethodW(), quota, true);
			this.MethodA(osso1.MethodN());
			this.MethodA(osso1.Method());
			this.MethodA(osso2.MethodN());
			this.MethodA(osso2.Method());
		}

		public void MethodA(ClassAa_OssaSkeletro osso, ClassAa_OssaSkeletro osso1, ClassAa_OssaSkeletro osso2, ClassAr gruppo1, ClassAr gruppo2, double quota)
		{
			this.MethodA(osso.MethodW(), quota, true);
			this.MethodA(osso1.MethodC(), quota, true);
			this.MethodA(osso1.MethodW(), quota, true);
			this.MethodA(osso2.MethodC(), quota, true);
			this.MethodA(osso2.MethodW(), quota, true);
			this.MethodA(osso1.MethodN());
			this.MethodA(osso1.Method());
			this.MethodA(osso2.MethodN());
			this.MethodA(osso2.Method());
		}

		public int MethodB()
		{
			return this.contenitoreOssa.Count;
		}

		public void MethodB(ClassAa_OssaSkeletro osso)
		{
			// A new bone may belong anywhere in the order, so the next RiordinaOssa call has to
			// sort again.
			this.contenitoreOssa.Add(osso);
			this.flagNeedSorting = true;
		}

		/// <summary>
		/// Throws if the group is null or was not registered. After removal the group's
		/// back-reference is cleared.
		/// </summary>
		public void MethodB(ClassAr gruppo)
		{
			if (gruppo == null)
			{
				throw new ArgumentNullException();
			}
			if (!this.gruppi.Remove(gruppo))
			{
				throw new InvalidOperationException();
			}
			gruppo.MethodA((PresuntoSkeletroClassAe)null);
		}

		public ClassAa_OssaSkeletro MethodB(int indice)
		{
			return this.contenitoreOssa[indice];
		}

		public void MethodB(ClassAa_OssaSkeletro osso, double quota)
		{
			this.MethodA(osso.MethodW(), quota, false);
		}

		public void MethodB(ClassAa_OssaSkeletro osso, ClassAa_OssaSkeletro osso1, ClassAa_OssaSkeletro osso2, double quota)
		{
			this.MethodA(osso1.MethodW(), quota, true);
			this.MethodA(osso2.MethodW(), quota, true);
			this.MethodA(osso.MethodC(), quota, true);
			this.MethodA(osso.MethodW(), quota, true);
			this.MethodA(osso.MethodN().MethodC(), quota, true);
			this.MethodA(osso.Method().MethodW(), quota, true);
			this.MethodA(osso.MethodN());
			this.MethodA(osso.Method());
		}

		/// <summary>
		/// Stops at the first group for which MethodB is true. The flag is false only when no group
		/// reports true, including when there are no groups.
		/// </summary>
		public void MethodC()
		{
			foreach (ClassAr classAr in this.gruppi)
			{
				if (classAr.MethodB())
				{
					this.flagGruppoAttivo = true;
					return;
				}
			}
			this.flagGruppoAttivo = false;
		}

		public int MethodD()
		{
			return this.elenchiF.Count;
		}

		public ClassAb MethodE()
		{
			return this.limiti;
		}

		public IEnumerable<ClassAr> MethodF()
		{
			return this.gruppi;
		}

		public void MethodG()
		{
			foreach (ClassAr classAr in this.gruppi)
			{
				foreach (ClassAa_OssaSkeletro ossaSkeletro in classAr.MethodC())
				{
					ClassAa_OssaSkeletro ossaSkeletro2 = ossaSkeletro.MethodK();
					if (ossaSkeletro2 != null)
					{
						// The new bone takes its start angle from its source before it joins the
						// queue.
						ossaSkeletro2.GetLineaImp().a.AngleStart = ossaSkeletro.GetLineaImp().a.AngleStart;
						this.contenitoreOssa.Add(ossaSkeletro2);
					}
				}
			}
			this.flagNeedSorting = true;
			this.RiordinaOssa();
		}

		/// <summary>
		/// Pops the last element, which is the next event in the sorted order. Returns null when
		/// the queue is empty.
		/// </summary>
		public ClassAa_OssaSkeletro MethodH()
		{
			if (this.contenitoreOssa.Count == 0)
			{
				return null;
			}
			ClassAa_OssaSkeletro result = this.contenitoreOssa[this.contenitoreOssa.Count - 1];
			this.contenitoreOssa.RemoveAt(this.contenitoreOssa.Count - 1);
			return result;
		}

		/// <summary>
		/// Unlinks every queued bone's node key before clearing the list, so those bones can be
		/// queued again later.
		/// </summary>
		public void MethodI()
		{
			this.gruppi.Clear();
			this.flagNeedSorting = false;
			this.contenitoreOssa.Clear();
			foreach (ClassAa_OssaSkeletro ossaSkeletro in this.linkedList_e)
			{
				ossaSkeletro.MethodA(PresuntoSkeletroClassAe.chiaveNodo, null);
			}
			this.linkedList_e.Clear();
			this.flagGruppoAttivo = false;
			this.elenchiF.Clear();
		}

		public bool MethodJ()
		{
			return this.flagGruppoAttivo;
		}

		public void RiordinaOssa()
		{
			if (this.flagNeedSorting)
			{
				this.contenitoreOssa.Sort(new Comparison<ClassAa_OssaSkeletro>(PresuntoSkeletroClassAe.RiordinaOssa));
				this.flagNeedSorting = false;
			}
		}

		private List<ClassAr> gruppi = new List<ClassAr>();

		private List<ClassAa_OssaSkeletro> contenitoreOssa = new List<ClassAa_OssaSkeletro>();

		private bool flagNeedSorting;

		private static ClassAa_OssaSkeletro.SubClassA chiaveNodo = new ClassAa_OssaSkeletro.SubClassA();

		private LinkedList<ClassAa_OssaSkeletro> linkedList_e = new LinkedList<ClassAa_OssaSkeletro>();

		/// <summary>
		/// Starts with extreme values so the first bounds merged in through g replace them.
		/// </summary>
		private ClassAb limiti = new ClassAb(double.MinValue, double.MaxValue, double.MaxValue, double.MinValue);

		private double quotaCorrente = double.MinValue;

		private List<ClassF> elenchiF = new List<ClassF>();

		private bool flagGruppoAttivo;
	}
}
