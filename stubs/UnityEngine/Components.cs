// Stand-in for the Unity engine: renderer, camera, collider and audio source components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;
		public bool enabled = true;
		// Each renderer has its own material instance, made on first use.
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour { }

	// Any two colliders whose world boxes start to overlap give OnTriggerEnter (see Engine.CheckTriggers).
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		// The axis-aligned world box around the collider's eight corners.
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = LocalCenter, e = LocalSize / 2;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	// Nothing is heard: each play is recorded in EngineHost.PlayedSounds with the clip's name and volume.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public void Play() { if (clip != null) EngineHost.PlayedSounds.Add(new KeyValuePair<string, float>(clip.name, volume)); }
	}
}
