// Stand-in for the Unity engine's renderers, physics, animation, sound and resources, written from
// what the game's scripts call; not Unity's own code. Nothing is drawn or heard: renderers hold their
// values, a sound or animation plays for its clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			get => sharedMaterial;
			set => sharedMaterial = value;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	public class TrailRenderer : Renderer
	{
		public void Clear()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	/// <summary>
	/// Physics only as far as the ball needs: velocity and gravity move the body, and reaching the
	/// ground (y = 0) stops it and sends OnCollisionEnter.
	/// </summary>
	public class Rigidbody : Component
	{
		private const float Gravity = 9.81f;
		// Unity's default mass and fixed time step: a force changes the velocity by force * 0.02.
		private const float ForceStep = 0.02f;

		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity += force * ForceStep;
		}

		internal void Step()
		{
			if (isKinematic)
			{
				return;
			}
			if (useGravity)
			{
				velocity.y -= Gravity * Time.deltaTime;
			}
			var wasAboveGround = transform.position.y > 0f;
			var position = transform.position + velocity * Time.deltaTime;
			var landed = position.y <= 0f;
			if (landed)
			{
				position.y = 0f;
				velocity = Vector3.zero;
			}
			transform.position = position;
			if (landed && wasAboveGround)
			{
				gameObject.SendMessage("OnCollisionEnter", new Collision());
			}
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		private float _endTime = -1f;

		public AnimationClip clip;

		public AnimationState this[string name] => _states.TryGetValue(name, out var state) ? state : null;

		public bool isPlaying => Time.timeSinceLevelLoad < _endTime;

		public void AddClip(AnimationClip clip, string newName)
		{
			_states[newName] = new AnimationState { clip = clip };
		}

		public bool Play(string animation)
		{
			if (!_states.TryGetValue(animation, out var state))
			{
				return false;
			}
			_endTime = Time.timeSinceLevelLoad + state.clip.length;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName, int layer, float normalizedTime)
		{
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		private float _endTime = -1f;

		public AudioClip clip;

		public bool isPlaying => Time.timeSinceLevelLoad < _endTime;

		public void Play()
		{
			_endTime = Time.timeSinceLevelLoad + (clip == null ? 0f : clip.length);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

		public static Object Load(string path) => Assets.TryGetValue(path, out var asset) ? asset : null;
	}
}
