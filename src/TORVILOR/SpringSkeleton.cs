using UnityEngine;
using System.Collections.Generic;

namespace TORVILOR
{
	/// <summary>
	/// Springy bones (hair, ribbons, skirts) under this object: every bone with a child swings after
	/// its pose as if its tip had weight. The tip keeps its speed, is pulled back towards where the
	/// pose puts it, sags a little, stays at the bone's length, and is pushed out of each collider's
	/// sphere (the collider's transform and Radius), so hair lies on the body instead of sinking in.
	/// SetEnable(false) holds the bones in their pose; switching back on starts again from rest.
	/// </summary>
	public class SpringSkeleton : MonoBehaviour
	{
		[System.Serializable]
		public class SpringCollider
		{
			public Transform transform;
			public float Radius = 0.05f;
		}

		public SpringCollider[] SpringColliders = new SpringCollider[0];

		private const float Stiffness = 0.1f;
		private const float Drag = 0.2f;
		private const float Sag = 0.0005f;

		private class Bone
		{
			public Transform transform;
			public Quaternion restRotation;
			public Vector3 restTip;
			public Vector3 tip;
			public Vector3 lastTip;
			public float length;
		}

		private List<Bone> mBones;
		private bool mEnabled = true;

		void Start()
		{
			mBones = new List<Bone>();
			// Parents come before their children, so each bone swings after the one above it.
			foreach (Transform t in GetComponentsInChildren<Transform>())
			{
				if (t.childCount == 0)
					continue;
				Bone b = new Bone();
				b.transform = t;
				b.restRotation = t.localRotation;
				b.restTip = t.GetChild(0).localPosition;
				b.length = t.TransformVector(b.restTip).magnitude;
				mBones.Add(b);
			}
			ResetTips();
		}

		public void SetEnable(bool enable)
		{
			if (enable && !mEnabled && mBones != null)
				ResetTips();
			mEnabled = enable;
		}

		private void ResetTips()
		{
			foreach (Bone b in mBones)
			{
				b.tip = b.transform.TransformPoint(b.restTip);
				b.lastTip = b.tip;
			}
		}

		void LateUpdate()
		{
			if (!mEnabled || mBones == null)
				return;
			foreach (Bone b in mBones)
			{
				b.transform.localRotation = b.restRotation;
				Vector3 root = b.transform.position;
				Vector3 restTip = b.transform.TransformPoint(b.restTip);

				Vector3 tip = b.tip + (b.tip - b.lastTip) * (1f - Drag) + (restTip - b.tip) * Stiffness + Vector3.down * Sag;
				tip = root + (tip - root).normalized * b.length;
				foreach (SpringCollider c in SpringColliders)
				{
					if (c == null || c.transform == null)
						continue;
					Vector3 away = tip - c.transform.position;
					if (away.magnitude < c.Radius)
						tip = root + ((c.transform.position + away.normalized * c.Radius) - root).normalized * b.length;
				}
				b.lastTip = b.tip;
				b.tip = tip;

				b.transform.rotation = Quaternion.FromToRotation(restTip - root, tip - root) * b.transform.rotation;
			}
		}
	}
}
