// Stand-in for the Unity engine (UnityEngine): sound, animation, rigid bodies and ray casts against
// spheres. Nothing is heard, drawn or simulated: plays are listed for the host, clips are blank and
// last a second. Written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank placeholder with a name, one second long.</summary>
	public class AudioClip : Object
	{
		public float length = 1;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public float minDistance = 1;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip != null)
			{
				Engine.sounds.Add(clip.name);
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	/// <summary>A blank placeholder with a name, one second long.</summary>
	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length = 1;

		public AnimationClip(string name)
		{
			this.name = name;
		}
	}

	public class AnimationState
	{
		readonly AnimationClip clip;

		internal AnimationState(AnimationClip clip)
		{
			this.clip = clip;
		}

		public WrapMode wrapMode { get { return clip.wrapMode; } set { clip.wrapMode = value; } }
	}

	/// <summary>A clip plays until its length has passed; a Loop clip until another is played.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		readonly Queue<string> queued = new Queue<string>();
		string playing;
		float playedFor;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			return clips.TryGetValue(name, out clip) ? clip : null;
		}

		public AnimationState this[string name] { get { return new AnimationState(GetClip(name)); } }

		public bool Play(string name)
		{
			if (!clips.ContainsKey(name))
			{
				return false;
			}
			playing = name;
			playedFor = 0;
			queued.Clear();
			return true;
		}

		/// <summary>Plays after the current clip ends.</summary>
		public void PlayQueued(string name)
		{
			if (playing == null)
			{
				Play(name);
			}
			else
			{
				queued.Enqueue(name);
			}
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		internal void Advance(float seconds)
		{
			if (playing == null || clips[playing].wrapMode == WrapMode.Loop)
			{
				return;
			}
			playedFor += seconds;
			if (playedFor >= clips[playing].length)
			{
				playing = queued.Count > 0 ? queued.Dequeue() : null;
				playedFor = 0;
			}
		}
	}

	/// <summary>Keeps the forces it is given as a world-space velocity; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddRelativeForce(float x, float y, float z)
		{
			velocity = velocity + transform.rotation * new Vector3(x, y, z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A sphere centred on its object's position.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere that the ray enters ahead of its origin, within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 along = direction.normalized;
			foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>())
			{
				Vector3 fromCentre = origin - sphere.transform.position;
				float b = Vector3.Dot(fromCentre, along);
				float discriminant = b * b - fromCentre.sqrMagnitude + sphere.radius * sphere.radius;
				if (!sphere.enabled || discriminant < 0)
				{
					continue;
				}
				float entry = -b - System.MathF.Sqrt(discriminant);
				if (entry >= 0 && entry <= maxDistance && (!hit || entry < hitInfo.distance))
				{
					hit = true;
					hitInfo.collider = sphere;
					hitInfo.distance = entry;
					hitInfo.point = origin + along * entry;
				}
			}
			return hit;
		}
	}
}
