// Stand-in for Unity's Transform and RectTransform: the object tree and its positions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent (value); } }
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];

		public Transform FindChild (string name)
		{
			foreach (Transform t in children)
				if (t.gameObject.name == name)
					return t;
			return null;
		}

		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale (parentValue.lossyScale, localScale);

		public Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint (localPosition); }
			set {
				if (parentValue == null) {
					localPosition = value;
					return;
				}
				Vector3 p = Quaternion.Inverse (parentValue.rotation) * (value - parentValue.position);
				Vector3 s = parentValue.lossyScale;
				localPosition = new Vector3 (Div (p.x, s.x), Div (p.y, s.y), Div (p.z, s.z));
			}
		}

		static float Div (float a, float b) => b == 0f ? 0f : a / b;

		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse (parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public void SetParent (Transform parent) => SetParent (parent, true);

		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null)
				parentValue.children.Remove (this);
			parentValue = parent;
			if (parent != null)
				parent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			// Only becoming active calls into Engine here, so moving under an inactive parent
			// sends no OnDisable, unlike Unity.
			if (!wasActive && gameObject.activeInHierarchy)
				Engine.Enabled (gameObject);
		}

		public void Rotate (Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis (angle, axis);

		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);

		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
	}

	public class RectTransform : Transform
	{
	}
}
