// Stand-in for UnityEngine's Collider, SphereCollider, Animator, AudioSource and AudioClip: only what
// the scripts call. Collisions are circles in the x-y plane; an animation is one clip of a set length.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float worldRadius {
			get {
				var s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public int fullPathHash;
	}

	public class Animator : Behaviour
	{
		public float length = 1f;	// the clip's length in seconds
		float time;
		int lastFrame = -2;

		// An animator that is not playing gives an empty state.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (!enabled || !gameObject.activeInHierarchy) {
				return new AnimatorStateInfo();
			}
			return new AnimatorStateInfo { normalizedTime = time / length, fullPathHash = name.GetHashCode() };
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			time = normalizedTime * length;
		}

		// Time starts from 0 when the object is enabled and runs on scaled time.
		internal override void Tick()
		{
			if (lastFrame != Engine.frameCount - 1) {
				time = 0f;
			}
			lastFrame = Engine.frameCount;
			if (enabled) {
				time += Time.deltaTime;
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// Prints the clip's name instead of playing it.
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}
}
