// A stand-in for the Unity engine, not Unity's code: what the game's scripts and the example call, and a frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b){ return N.Vector3.Distance(a, b); }
		public static implicit operator N.Vector3(Vector3 v){ return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v){ return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator N.Quaternion(Quaternion q){ return new N.Quaternion(q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion(N.Quaternion q){ return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}

	public class Object {
		internal bool destroyed;

		public static implicit operator bool(Object o){ return o != null && !((o as Component)?.gameObject ?? o).destroyed; }

		/// <summary>
		/// The clone joins the scene active and gets a memberwise copy of each component except the
		/// Transform, with no child objects. Unity instead clones the whole hierarchy and keeps the
		/// original's active state.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject clone = new GameObject(original.name) { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in original.components.Skip(1))
				clone.Add((Component)c.MemberwiseClone());
			return clone;
		}

		public static void Destroy(GameObject obj, float t = 0){
			obj.destroyAt = Engine.time + t;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		internal float destroyAt = float.PositiveInfinity;
		public string name, tag = "Untagged";
		public Transform transform;

		public GameObject(string name){
			this.name = name;
			transform = Add(new Transform());
			Engine.scene.Add(this);
		}

		internal T Add<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component, new(){ return Add(new T()); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public T GetComponentInParent<T>() where T : Component {
			return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
		}

		public void SetActive(bool value){
			Engine.scene.Remove(this);
			if (value) Engine.scene.Add(this);
		}

		public static GameObject Find(string name){ return Engine.scene.Find(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag){ return Engine.scene.Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag){ return Engine.scene.FindAll(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine){ Engine.Run(this, routine); }
	}

	public class Transform : Component {
		N.Quaternion rot = N.Quaternion.Identity;
		internal Transform parent;
		internal List<Transform> children = new();
		/// <summary>
		/// Position is a plain field here, so children do not follow their parent. In Unity, a
		/// child moves with its parent.
		/// </summary>
		public Vector3 position;

		public Quaternion rotation {
			get { return rot; }
			set { rot = value; }
		}

		public void SetParent(Transform p){
			parent = p;
			p.children.Add(this);
		}

		public Transform GetChild(int i){ return children[i]; }
		public Vector3 TransformDirection(Vector3 v){ return N.Vector3.Transform(v, rot); }

		public void LookAt(Transform target){
			N.Vector3 forward = (N.Vector3)target.position - position;
			rot = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward, N.Vector3.UnitY));
		}
	}

	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component { }
	public class MeshRenderer : Behaviour { }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// Play does nothing in this stub, whereas Unity plays the clip.
		/// </summary>
		public void Play(){ }
	}
	public class Collision { public GameObject gameObject; }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key){ return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value){ ints[key] = value; }
	}

	public static class Engine {
		public static float time;
		internal static List<GameObject> scene = new();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();

		public static void Reset(){
			scene.Clear();
			routines.Clear();
			time = 0;
		}

		public static void Step(float seconds){
			time += seconds;
			foreach (MonoBehaviour b in scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
				if (!b.enabled) continue;
				if (!b.started) { b.started = true; Send(b, "Start"); }
				Send(b, "Update");
			}
			foreach (var r in routines.ToList()) {
				if (r.due > time) continue;
				routines.Remove(r);
				if (r.owner) Run(r.owner, r.routine);
			}
			foreach (GameObject g in scene.ToList()) {
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (rb == null) continue;
				g.transform.position = (N.Vector3)g.transform.position + (N.Vector3)rb.velocity * seconds;
				// Here, contact means any object with a Collider within 2 units. OnCollisionEnter
				// is sent on every step while contact lasts, and only to the moving object's
				// scripts. Unity sends it once per new contact, to both sides.
				foreach (GameObject h in scene.ToList())
					if (h != g && h.GetComponent<Collider>() != null && Vector3.Distance(g.transform.position, h.transform.position) <= 2)
						foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
							Send(m, "OnCollisionEnter", new Collision { gameObject = h });
			}
			foreach (GameObject g in scene.FindAll(g => g.destroyAt <= time)) {
				g.destroyed = true;
				scene.Remove(g);
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine){
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Send(object target, string message, params object[] args){
			// Only non-public message methods are found here, whereas Unity also calls public
			// ones.
			target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, args);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component { public string text; }
}
