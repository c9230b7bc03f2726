// Stands in for Unity's UnityEngine.Transform: local position, rotation and scale under a parent;
// world values through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get
			{
				if(parentT == null) return localPosition;
				return parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
			}
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		// Keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				SetParent(value);
				if(value == null) {
					localPosition = pos;
					localRotation = rot;
					localScale = scale;
					return;
				}
				Vector3 ps = value.lossyScale;
				Vector3 d = Quaternion.Inverse(value.rotation) * (pos - value.position);
				localPosition = new Vector3(d.x / ps.x, d.y / ps.y, d.z / ps.z);
				localRotation = Quaternion.Inverse(value.rotation) * rot;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
		}

		// Moves under p without changing the local values.
		internal void SetParent(Transform p)
		{
			if(parentT != null) parentT.children.Remove(this);
			parentT = p;
			if(p != null) p.children.Add(this);
		}
	}
}
