// Stand-in for the Unity engine's objects, components and transforms, written from what the game's
// scripts call; not Unity's own code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public class Object
	{
		public string name;
		internal bool Destroyed;

		// A destroyed object compares equal to null, as the scripts expect.
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Destroyed;

		/// <summary>
		/// This stub destroys at once, unlike Unity, which defers it to the end of the frame. A
		/// behaviour gets OnDisable but never OnDestroy, which Unity sends.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}

			if (obj is GameObject gameObject)
			{
				foreach (var child in gameObject.transform.Children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (var component in gameObject.Components.ToArray())
				{
					Destroy(component);
				}
				gameObject.transform.parent?.Children.Remove(gameObject.transform);
				SceneManager.Objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
				{
					behaviour.SetLive(false);
				}
				component.gameObject.Components.Remove(component);
			}
			obj.Destroyed = true;
		}

		/// <summary>
		/// Clones the object with its children and components; the clone's references to its own
		/// parts point into the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clones = new Dictionary<Object, Object>();
			var clone = Clone(original, clones);
			clone.name += "(Clone)";
			foreach (var pair in clones)
			{
				if (pair.Key is Component source && !(source is Transform))
				{
					CopyFields(source, (Component)pair.Value, clones);
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation.Value;
			clone.SetActive(original.activeSelf);
			return clone;
		}

		private static GameObject Clone(GameObject original, Dictionary<Object, Object> clones)
		{
			var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, ActiveSelf = false };
			clones[original] = clone;
			clones[original.transform] = clone.transform;
			clone.transform.localScale = original.transform.localScale;
			foreach (var component in original.Components)
			{
				if (!(component is Transform))
				{
					var copy = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.Attach(copy);
					clones[component] = copy;
				}
			}
			foreach (var child in original.transform.Children)
			{
				var childClone = Clone(child.gameObject, clones);
				childClone.transform.parent = clone.transform;
				childClone.transform.LocalPosition = child.LocalPosition;
				childClone.transform.LocalRotation = child.LocalRotation;
				childClone.ActiveSelf = child.gameObject.activeSelf;
			}
			return clone;
		}

		// Copies what Unity serializes: public fields and those marked SerializeField.
		private static void CopyFields(Component source, Component target, Dictionary<Object, Object> clones)
		{
			for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
					{
						field.SetValue(target, Remap(field.GetValue(source), clones));
					}
				}
			}
		}

		/// <summary>
		/// Only Object references and Object arrays are remapped in this stub. A list of references
		/// stays shared with the original, whereas Unity gives the clone its own list pointing into
		/// the clone.
		/// </summary>
		private static object Remap(object value, Dictionary<Object, Object> clones)
		{
			if (value is Object obj && clones.TryGetValue(obj, out var clone))
			{
				return clone;
			}
			if (value is Object[] array)
			{
				var copy = (Object[])array.Clone();
				for (var i = 0; i < copy.Length; i++)
				{
					copy[i] = (Object)Remap(copy[i], clones);
				}
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool ActiveSelf = true;
		internal readonly List<Component> Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			SceneManager.Objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => ActiveSelf;
		public bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			var wasActive = activeInHierarchy;
			ActiveSelf = value;
			if (wasActive != activeInHierarchy)
			{
				SetLive(value);
			}
		}

		// Sends OnEnable or OnDisable through the object and its active children.
		private void SetLive(bool live)
		{
			foreach (var component in Components.ToArray())
			{
				(component as MonoBehaviour)?.SetLive(live);
			}
			foreach (var child in transform.Children.ToArray())
			{
				if (child.gameObject.ActiveSelf)
				{
					child.gameObject.SetLive(live);
				}
			}
		}

		public T GetComponent<T>()
		{
			foreach (var component in Components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default;
		}

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			if (activeInHierarchy)
			{
				(component as MonoBehaviour)?.SetLive(true);
			}
			return component;
		}

		internal void Attach(Component component)
		{
			component.Owner = this;
			Components.Add(component);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var component in Components.ToArray())
			{
				if (component is MonoBehaviour && component != null)
				{
					Host.Send(component, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject Owner;

		public GameObject gameObject => Owner;
		public Transform transform => Owner.transform;

		public T GetComponent<T>() => Owner.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken;
		internal bool Started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Timers.Add(new Host.Timer { Target = this, Method = methodName, Time = Time.timeSinceLevelLoad + time, Repeat = repeatRate });
		}

		internal void SetLive(bool live)
		{
			if (live && !Awoken)
			{
				Awoken = true;
				Host.Send(this, "Awake");
			}
			if (enabled)
			{
				Host.Send(this, live ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Transform : Component
	{
		internal Vector3 LocalPosition;
		internal N.Quaternion LocalRotation = N.Quaternion.Identity;
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as Unity does.
		/// </summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				var worldPosition = position;
				var worldRotation = rotation;
				_parent?.Children.Remove(this);
				_parent = value;
				_parent?.Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => Vector3.From(LocalToWorld().Translation);
			set
			{
				if (_parent == null)
				{
					LocalPosition = value;
					return;
				}
				N.Matrix4x4.Invert(_parent.LocalToWorld(), out var worldToParent);
				LocalPosition = Vector3.From(N.Vector3.Transform(value.ToNumerics(), worldToParent));
			}
		}

		internal N.Quaternion rotation
		{
			get => _parent == null ? LocalRotation : _parent.rotation * LocalRotation;
			set => LocalRotation = _parent == null ? value : N.Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => Quaternion.ToEuler(rotation);
			set => rotation = Quaternion.Euler(value);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			LocalRotation *= Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Translate(float x, float y, float z)
		{
			position += Vector3.From(N.Vector3.Transform(new N.Vector3(x, y, z), rotation));
		}

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.x == 0f && d.y == 0f && d.z == 0f)
			{
				return;
			}
			const float toDegrees = 180f / MathF.PI;
			eulerAngles = new Vector3(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees, MathF.Atan2(d.x, d.z) * toDegrees, 0f);
		}

		private N.Matrix4x4 LocalToWorld()
		{
			var local = N.Matrix4x4.CreateScale(localScale.ToNumerics()) * N.Matrix4x4.CreateFromQuaternion(LocalRotation) * N.Matrix4x4.CreateTranslation(LocalPosition.ToNumerics());
			return _parent == null ? local : local * _parent.LocalToWorld();
		}
	}
}
