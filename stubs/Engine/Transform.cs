// Stand-in for Unity's UnityEngine.Transform and RectTransform: hierarchy, local and world position/rotation/scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalize(value); }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => p; set => SetParent(value); }
		public Transform root => p == null ? this : p.root;
		public int childCount => kids.Count;

		/// <summary>On a blank object a missing child is added (blank).</summary>
		public Transform GetChild(int index)
		{
			while (go.blank && index >= kids.Count)
				new GameObject("Child" + kids.Count, go.tmpl) { blank = true }.tf.Reparent(this);
			return kids[index];
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			var q = lr * Vector3.Scale(localScale, v) + localPosition;
			return p == null ? q : p.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			var l = Quaternion.Inverse(lr) * ((p == null ? w : p.InverseTransformPoint(w)) - localPosition);
			return Div(l, localScale);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Vector3 position
		{
			get => p == null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = p == null ? value : p.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => p == null ? lr : p.rotation * lr;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

		/// <summary>Rotates about the local axes (Space.Self).</summary>
		public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);

		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			Reparent(parent);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				localScale = p == null ? ws : Div(ws, p.lossyScale);
			}
			if (was != go.activeInHierarchy) go.RefreshTree();
		}

		internal void Reparent(Transform np)
		{
			for (var t = np; t != null; t = t.p) if (t == (object)this) return;
			p?.kids.Remove(this);
			p = np;
			np?.kids.Add(this);
		}
	}

	public class RectTransform : Transform { }
}
