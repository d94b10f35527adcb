// Stand-in for UnityEngine.Transform: position, z rotation and scale in a parent chain.
// Setting parent keeps the world placement, as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				var worldPosition = position;
				var worldAngle = angle;
				var worldScale = lossyScale;
				SetParent(value);
				var baseScale = value == null ? Vector3.one : value.lossyScale;
				var baseAngle = value == null ? 0f : value.angle;
				var offset = worldPosition - (value == null ? Vector3.zero : value.position);
				offset = Rotate(offset, -baseAngle);
				localPosition = Unscale(offset, baseScale);
				localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, worldAngle - baseAngle);
				localScale = Unscale(worldScale, baseScale);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Re-parents without touching the local values.
		internal void SetParent(Transform value)
		{
			// Unlike Unity's public SetParent, which keeps the world placement by default, this
			// internal one leaves the local values as they are, so the world placement moves with
			// the new parent.
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add(this);
			}
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				return parentTransform.position + Rotate(Vector3.Scale(localPosition, parentTransform.lossyScale), parentTransform.angle);
			}
		}

		public Vector3 lossyScale {
			get {
				if (parentTransform == null) {
					return localScale;
				}
				return Vector3.Scale(localScale, parentTransform.lossyScale);
			}
		}

		// World rotation about z, in degrees.
		internal float angle { get { return (parentTransform == null ? 0f : parentTransform.angle) + localEulerAngles.z; } }

		static Vector3 Unscale(Vector3 v, Vector3 scale)
		{
			return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
		}

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			double a = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}
}
