// Plain stand-in for the Unity engine API that src/ and Host.cs call; it draws nothing.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies a GameObject, its components and children; fields into the original point into the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			GameObject copy = ((GameObject)original).Copy(map);
			foreach (var c in map.Values.OfType<Component>()) {
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
					object v = f.GetValue(c);
					if (v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
				}
			}
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
		/// <summary>
		/// Removes the object at once, unlike Unity, which finishes destroying after the current
		/// Update loop; passing a component here fails the cast, while Unity destroys just that
		/// component.
		/// </summary>
		public static void Destroy (Object obj) { GameObject.all.Remove((GameObject)obj); }
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>(); // the loaded scene
		public string tag;
		public Transform transform;
		public bool kept;
		List<Component> components = new List<Component>();

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return all.Where(g => g.tag == tag).ToArray(); }

		internal GameObject Copy (Dictionary<object, object> map) {
			var c = new GameObject(map.Count == 0 ? name + "(Clone)" : name) { tag = tag };
			map[this] = c;
			map[transform] = c.transform;
			c.transform.position = transform.position;
			c.transform.rotation = transform.rotation;
			foreach (var k in components) {
				map[k] = k.Clone();
				c.components.Add((Component)map[k]);
			}
			foreach (var child in transform.children) child.gameObject.Copy(map).transform.parent = c.transform;
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		internal Component Clone () { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
	}

	// World position and a turn about the up axis; children move and turn with it.
	public class Transform {
		public GameObject gameObject;
		public List<Transform> children = new List<Transform>();
		Vector3 pos;
		Quaternion rot;
		Transform par;

		public Vector3 position {
			get { return pos; }
			set {
				foreach (var c in children) c.position += value - pos;
				pos = value;
			}
		}

		public Quaternion rotation { get { return rot; } set { Rotate(Vector3.up * (value.yaw - rot.yaw)); } }
		public Vector3 forward { get { return rot * new Vector3(0, 0, 1); } }

		public Transform parent {
			get { return par; }
			set { par?.children.Remove(this); (par = value)?.children.Add(this); }
		}

		public void Rotate (Vector3 eulers) {
			rot.yaw += eulers.y;
			foreach (var c in children) {
				c.position = pos + new Quaternion(eulers.y) * (c.position - pos);
				c.Rotate(eulers);
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// A turn of yaw degrees about the up axis, clockwise seen from above.
	public struct Quaternion {
		public float yaw;
		public static readonly Quaternion identity;
		public Quaternion (float yaw) { this.yaw = yaw; }

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double r = q.yaw * System.Math.PI / 180, cos = System.Math.Cos(r), sin = System.Math.Sin(r);
			return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
		}
	}

	public struct Rect {
		/// <summary>
		/// The arguments are ignored here, unlike Unity's Rect, which keeps its position and size.
		/// </summary>
		public Rect (float x, float y, float width, float height) { }
	}

	public class Texture : Object {
		public Texture (string name) { this.name = name; }
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class Time {
		/// <summary>
		/// Fixed for every frame here, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine(message); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	// Answers from what the host set for this frame.
	public static class Input {
		public static bool anyKeyDown;
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// An unknown axis or button reads as 0 or false here, unlike Unity, which throws for one
		/// that is not set up.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.GetValueOrDefault(axisName); }
		public static bool GetButtonDown (string buttonName) { return buttons.Contains(buttonName); }
	}

	// Notes what was drawn this frame; a button is clicked when its label was typed.
	public static class GUI {
		public static List<string> drawn = new List<string>();
		public static void Box (Rect position, string text) { drawn.Add("[" + text + "]"); }
		public static void DrawTexture (Rect position, Texture image) { drawn.Add("{" + image.name + "}"); }

		public static bool Button (Rect position, string text) {
			drawn.Add("<" + text + ">");
			return Input.GetButtonDown(text);
		}
	}

	public static class Application {
		public static int levelToLoad = -1;
		public static bool quitting;
		public static void LoadLevel (int index) { levelToLoad = index; }
		public static void Quit () { quitting = true; }
	}
}
