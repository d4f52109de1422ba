// Stand-in for Unity's Transform and RectTransform: a real parent/child hierarchy with local
// position, rotation and scale; world values are computed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		// Keeps the world position and rotation, as Unity's default does.
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (newParent != null)
			{
				Engine.SetScene(this, newParent.gameObject.sceneOf);
			}
			position = worldPosition;
			rotation = worldRotation;
		}

		// Moves along the object's own axes.
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parentTransform != null)
			{
				point = parentTransform.InverseTransformPoint(point);
			}
			Vector3 local = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
	}

	// In Unity it replaces the Transform of a UI object; here it is a separate component that only
	// holds the two values.
	public sealed class RectTransform : Component
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
