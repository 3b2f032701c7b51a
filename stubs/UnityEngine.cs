// Plain stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts
// call, plus what a host (the example or a test) needs to build a scene and drive it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// A copy of a GameObject with a copy of each component, each pointing at the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be copied here, and its children are not copied. Component
			// fields that point at other components still point at the original's. Unity copies
			// any Object and the whole hierarchy, and redirects such references to the copy.
			var source = original as GameObject;
			var copy = new GameObject { layer = source.layer };
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			foreach (var component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		// Every GameObject made so far: the scene that Physics.Raycast searches.
		public static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public int layer;

		public GameObject()
		{
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Adding a RectTransform replaces the Transform, as in Unity.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform) components.Remove(transform);
			components.Add(component);
			return component;
		}

		// Calls the named method, private ones too, on each MonoBehaviour that has it.
		public void SendMessage(string methodName)
		{
			// A GameObject where no component has the method is passed over silently. By default
			// Unity logs an error for it.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added, so a parent's rotation and scale never move the
			// child, unlike Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform parent
		{
			get => parentTransform;
			// The child's localPosition is kept, so its world position jumps to follow the new
			// parent. Assigning parent in Unity keeps the world position instead.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
	}

	// No layout engine: the host sets rect.
	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
		public Rect rect;
	}

	public struct Rect { public float height; }

	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 left => new Vector2(-1, 0);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 down => new Vector2(0, -1);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Unity's Euler order (z, then x, then y) is System.Numerics' roll, pitch, yaw.
	public struct Quaternion
	{
		System.Numerics.Quaternion value;
		public static Quaternion identity => new Quaternion { value = System.Numerics.Quaternion.Identity };

		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * System.MathF.PI / 180, x * System.MathF.PI / 180, z * System.MathF.PI / 180) };

		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			var turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color { public float r, g, b, a; }

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : System.Attribute { }

	public class Camera : Component { public int pixelHeight; }

	public class Canvas : Component { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class ParticleSystem : Component
	{
		public int playCount;
		public void Play() => playCount++;
	}

	public class AudioSource : Component
	{
		public int playCount;
		public void Play() => playCount++;
	}

	public enum KeyCode { A, D, S, W }

	// The keyboard is a device: the host sets which keys are held and which were let go this frame.
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
	}

	// A box around its transform's position.
	public class Collider : Component { public Vector3 size = new Vector3(1, 1, 1); }

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;

		// Unity's built-in layers; the host adds the game's own, from 8 on.
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

		public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var layer) ? layer : -1;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		// The nearest box in front of the origin within maxDistance whose layer is in the mask; by
		// default every layer but 2, "Ignore Raycast".
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2))
		{
			hitInfo = default;
			var step = direction / direction.magnitude;
			float nearest = maxDistance;
			foreach (var box in GameObject.all.Select(g => g.GetComponent<Collider>()).Where(c => c != null && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 low = box.transform.position - box.size / 2, high = box.transform.position + box.size / 2;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				void Slab(float start, float along, float from, float to)
				{
					float t1 = (from - start) / along, t2 = (to - start) / along;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				Slab(origin.x, step.x, low.x, high.x);
				Slab(origin.y, step.y, low.y, high.y);
				Slab(origin.z, step.z, low.z, high.z);
				if (near < 0 || near > far || near > nearest) continue;
				nearest = near;
				hitInfo = new RaycastHit { point = origin + step * near, collider = box };
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI
{
	// No renderer: records the alpha it fades to.
	public class Graphic : MonoBehaviour
	{
		public float alpha = 1;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}

	public class Image : Graphic { }
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }

	public class PointerEventData { public Vector2 position; }
}
