using System;
using System.Collections.Generic;

namespace OffsetPath
{
	public class SkeletroBaseLineaClasseI : ForseLineaClassA
	{
		private LinkedList<ClassL> links;
		
		private List<ClassAa_OssaSkeletro> bones;
		
		private int? hashCode;
		
		private SkeletroBaseLineaClasseI classI2;
		
		private SkeletroBaseLineaClasseI classI3;
		
		private List<ClassAa_OssaSkeletro> extraBones;
		
		private ForseLineaClassA sourceLine;
		
		private ClassF owner;
		
		private ClassAa_OssaSkeletro selectedBone;
		
		private ClassAa_OssaSkeletro linkedBone;
		
		public SkeletroBaseLineaClasseI(ForseLineaClassA classA0) : base(classA0) {
			bones = new List<ClassAa_OssaSkeletro>();
			hashCode = null;
			extraBones = new List<ClassAa_OssaSkeletro>();
		}
		
		public SkeletroBaseLineaClasseI(PuntoDueD A_0, PuntoDueD A_1) : base(A_0, A_1) {
			bones = new List<ClassAa_OssaSkeletro>();
			hashCode = null;
			extraBones = new List<ClassAa_OssaSkeletro>();
		}
		
		public void MethodA(ForseLineaClassA classA0) {
			sourceLine = classA0;
		}
		
		public void MethodA(ClassAa_OssaSkeletro A_0) {
			linkedBone = A_0;
		}
		
		/// <summary>
		/// An owner can be set once; setting a different one throws, while repeating the same one
		/// is allowed.
		/// </summary>
		public void MethodA(ClassF A_0) {
			if (owner != null && owner != A_0) {
				throw new InvalidOperationException();
			}
			owner = A_0;
		}
		
		public void MethodA(SkeletroBaseLineaClasseI A_0) {
			classI3 = A_0;
		}
		
		/// <summary>
		/// Only links whose line is this instance are accepted; the list is created lazily, so o()
		/// returns null until the first link is added.
		/// </summary>
		public void MethodA(ClassL A_0) {
			if (A_0 == null || A_0.MethodA() != this) {
				throw new ArgumentException();
			}
			if (links == null) {
				links = new LinkedList<ClassL>();
			}
			links.AddLast(A_0);
		}
		
		/// <summary>
		/// Indexes extraBones, not bones; the bounds come from MethodJ().
		/// </summary>
		public ClassAa_OssaSkeletro MethodA(int A_0) {
			return extraBones[A_0];
		}
		
		public ClassAa_OssaSkeletro MethodB() {
			return selectedBone;
		}
		
		public void MethodB(ClassAa_OssaSkeletro A_0) {
			if (A_0.MethodS() != null) {
				throw new InvalidOperationException();
			}
			bones.Remove(A_0);
		}
		
		public void MethodB(SkeletroBaseLineaClasseI A_0) {
			classI2 = A_0;
		}
		
		public ClassAa_OssaSkeletro MethodB(int A_0) {
			return bones[A_0];
		}
		
		public ClassF MethodC() {
			return owner;
		}
		
		/// <summary>
		/// Only bones with a non-null MethodS() may be added, and only bones whose MethodS() is
		/// null may be removed.
		/// </summary>
		public void MethodC(ClassAa_OssaSkeletro A_0) {
			if (A_0.MethodS() == null) {
				throw new InvalidOperationException();
			}
			bones.Add(A_0);
		}
		
		public IEnumerable<ClassAa_OssaSkeletro> MethodD() {
			return bones;
		}
		
		public void MethodD(ClassAa_OssaSkeletro A_0) {
			extraBones.Add(A_0);
		}
		
		public ClassAa_OssaSkeletro MethodE() {
			return linkedBone;
		}
		
		public void MethodE(ClassAa_OssaSkeletro A_0) {
			selectedBone = A_0;
		}
		
		public SkeletroBaseLineaClasseI MethodF() {
			return classI3;
		}
		
		/// <summary>
		/// The hash is drawn once from a new Guid and cached, so it is stable for this instance but
		/// differs between runs and between equal-looking lines.
		/// </summary>
		public override int GetHashCode() {
			if (!hashCode.HasValue) {
				hashCode = new int?(Guid.NewGuid().GetHashCode());
			}
			return hashCode.Value;
		}
		
		public int MethodJ() {
			return extraBones.Count;
		}
		
		public SkeletroBaseLineaClasseI k() {
			return classI2;
		}
		
		public int l() {
			return bones.Count;
		}
		
		public ForseLineaClassA n() {
			return sourceLine;
		}
		
		public IEnumerable<ClassL> o() {
			return links;
		}
	}
}
