// Stand-in for Unity's Transform: position and rotation compose through the parents; enumerating it gives its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();

		// Like Unity, a new parent keeps the object where it is in the world.
		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 at = position;
				Quaternion turn = rotation;
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
				position = at;
				rotation = turn;
			}
		}

		public Vector3 position
		{
			// Scale is ignored here: localScale never enters position, unlike Unity, where a
			// parent's scale stretches the child's offset.
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
