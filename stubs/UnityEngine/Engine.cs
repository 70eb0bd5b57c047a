// Stands in for the Unity engine: scenes, frames, messages, activation and the physics step, run
// the way Unity 5 calls the scripts. The host registers the scenes, loads one and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The fixed step: every frame has one FixedUpdate and one Update of this length.</summary>
		public const float Step = 0.02f;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
		static readonly List<Tuple<MonoBehaviour, string, float>> s_Invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static List<Tuple<Collider, Collider>> s_Contacts = new List<Tuple<Collider, Collider>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_Methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static bool s_Building, s_InFrame;
		static int s_PendingLoad = -1;

		/// <summary>The objects of the loaded scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return s_Objects; } }
		/// <summary>Exceptions the scripts threw; each was written to standard error and the frame went on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; set; }
		public static int LoadedLevel { get; private set; }

		/// <summary>Registers a scene builder; its index is the registration order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			s_Scenes.RemoveAll(s => s.Key == name);
			s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static int SceneIndex(string name)
		{
			int index = s_Scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("No scene named " + name);
			return index;
		}

		/// <summary>Takes effect at once between frames, at the frame's end during one.</summary>
		public static void LoadLevel(int index)
		{
			if (s_InFrame) s_PendingLoad = index;
			else Load(index);
		}

		/// <summary>Removes an object from the scene so that it serves only as Instantiate's original.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in Subtree(go)) s_Objects.Remove(o);
			return go;
		}

		static void Load(int index)
		{
			foreach (GameObject go in s_Objects.ToList()) DestroyNow(go);
			s_Objects.Clear();
			s_Invokes.Clear();
			s_ToDestroy.Clear();
			s_Contacts.Clear();
			Time.timeSinceLevelLoad = 0f;
			LoadedLevel = index;
			s_Building = true;
			try { s_Scenes[index].Value(); }
			finally { s_Building = false; }
			foreach (GameObject go in s_Objects.ToList())
				if (go.activeInHierarchy) Wake(go, false);
		}

		public static void Frame()
		{
			s_InFrame = true;
			Time.deltaTime = Step;
			Time.timeSinceLevelLoad += Step;
			List<MonoBehaviour> scripts = s_Objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts)
				if (Live(s) && !s.started) { s.started = true; Send(s, "Start"); }
			foreach (MonoBehaviour s in scripts)
				if (Live(s) && s.started) Send(s, "FixedUpdate");
			PhysicsStep();
			foreach (MonoBehaviour s in scripts)
				if (Live(s) && s.started) Send(s, "Update");
			foreach (var call in s_Invokes.Where(i => i.Item3 <= Time.timeSinceLevelLoad).ToList())
			{
				s_Invokes.Remove(call);
				if (!call.Item1.destroyed) Send(call.Item1, call.Item2, true);
			}
			foreach (GameObject go in s_ToDestroy.ToList()) DestroyNow(go);
			s_ToDestroy.Clear();
			Input.EndFrame();
			s_InFrame = false;
			if (s_PendingLoad >= 0)
			{
				int index = s_PendingLoad;
				s_PendingLoad = -1;
				Load(index);
			}
		}

		static bool Live(Behaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls the message on the most derived class that declares it, public or not. Invoke'd
		/// methods run on disabled scripts too.
		/// </summary>
		static void Send(Component c, string message, bool invoked = false, object arg = null)
		{
			if (!(c is MonoBehaviour) || (!invoked && !Live((Behaviour)c))) return;
			Tuple<Type, string> key = Tuple.Create(c.GetType(), message);
			MethodInfo method;
			if (!s_Methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message);
				s_Methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Add(GameObject go) { s_Objects.Add(go); }

		/// <summary>Components added at run time wake at once when their object is active.</summary>
		internal static void Added(Component c)
		{
			if (!s_Building && c.gameObject.activeInHierarchy && s_Objects.Contains(c.gameObject)) WakeComponent(c);
		}

		static void WakeComponent(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Send(c, "Awake", true);
			}
			SendEnable(c);
		}

		internal static void SendEnable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.awoken || b.enableSent || !b.enabled || !b.gameObject.activeInHierarchy) return;
			b.enableSent = true;
			Send(b, "OnEnable");
		}

		static void Wake(GameObject go, bool children)
		{
			foreach (Component c in go.components.ToList())
				if (go.activeInHierarchy && !c.destroyed) WakeComponent(c);
			if (children)
				foreach (Transform child in go.transform.children.ToList())
					if (child.gameObject.activeInHierarchy) Wake(child.gameObject, true);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (s_Building || !s_Objects.Contains(go)) return;
			if (active)
			{
				Wake(go, true);
				return;
			}
			foreach (GameObject o in Subtree(go))
				foreach (Component c in o.components) c.enableSent = false;
			s_Contacts.RemoveAll(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject o in Subtree(child.gameObject)) yield return o;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			s_Invokes.Add(Tuple.Create(target, method, Time.timeSinceLevelLoad + delay));
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && !s_ToDestroy.Contains(go)) s_ToDestroy.Add(go);
		}

		static void DestroyNow(GameObject go)
		{
			foreach (GameObject o in Subtree(go).ToList())
			{
				foreach (Component c in o.components)
				{
					if (c.destroyed) continue;
					if (c.awoken) Send(c, "OnDestroy", true);
					c.destroyed = true;
				}
				s_Objects.Remove(o);
			}
			go.transform.SetParent(null);
			s_Contacts.RemoveAll(p => p.Item1.destroyed || p.Item2.destroyed);
			s_Invokes.RemoveAll(i => i.Item1.destroyed);
		}

		/// <summary>Copies the object, its children and their components with their field values.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject copy = Copy((GameObject)original, null);
			if (!s_Building && copy.activeInHierarchy) Wake(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
			go.layer = original.layer;
			go.SetActive(original.activeSelf);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.forward = original.transform.forward;
			go.transform.rotation = original.transform.rotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.Copy();
				clone.awoken = clone.enableSent = clone.started = clone.destroyed = false;
				go.components.Add(clone);
				clone.gameObject = go;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform);
			return go;
		}

		/// <summary>
		/// Unity's loader leaves no serialized string, array, list or [Serializable] class null.
		/// </summary>
		internal static void FillSerialized(object obj, int depth)
		{
			for (Type t = obj.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.GetValue(obj) != null)
						continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string))
						value = "";
					else if (ft.IsArray)
						value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						value = Activator.CreateInstance(ft);
					else if (ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(ft) && depth < 7)
					{
						value = Activator.CreateInstance(ft, true);
						FillSerialized(value, depth + 1);
					}
					if (value != null) f.SetValue(obj, value);
				}
			}
		}

		internal static IEnumerable<SphereCollider> ActiveColliders()
		{
			return s_Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<SphereCollider>()).ToList();
		}

		/// <summary>
		/// Moves bodies and agents, then sends the trigger messages of the colliders that overlap,
		/// where at least one of the two objects has a Rigidbody.
		/// </summary>
		static void PhysicsStep()
		{
			foreach (GameObject go in s_Objects.Where(o => o.activeInHierarchy).ToList())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) go.transform.position += body.velocity * Step;
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled && agent.hasDestination)
				{
					Vector3 pos = go.transform.position;
					Vector3 toGo = new Vector3(agent.destination.x - pos.x, 0f, agent.destination.z - pos.z);
					float move = agent.speed * Step;
					go.transform.position = pos + (toGo.magnitude <= move ? toGo : toGo.normalized * move);
				}
			}
			List<SphereCollider> cols = ActiveColliders().ToList();
			List<Tuple<Collider, Collider>> now = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Count; ++i)
				for (int j = i + 1; j < cols.Count; ++j)
				{
					SphereCollider a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null))
						continue;
					float dx = a.transform.position.x - b.transform.position.x, dz = a.transform.position.z - b.transform.position.z;
					float r = a.radius + b.radius;
					if (dx * dx + dz * dz < r * r) now.Add(Tuple.Create<Collider, Collider>(a, b));
				}
			List<Tuple<Collider, Collider>> before = s_Contacts;
			s_Contacts = now;
			foreach (var p in before.Where(p => !now.Contains(p)).ToList()) Trigger(p, "OnTriggerExit");
			foreach (var p in now.ToList()) Trigger(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
		}

		static void Trigger(Tuple<Collider, Collider> pair, string message)
		{
			if (!pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour s in pair.Item1.gameObject.GetComponents<MonoBehaviour>()) Send(s, message, false, pair.Item2);
			foreach (MonoBehaviour s in pair.Item2.gameObject.GetComponents<MonoBehaviour>()) Send(s, message, false, pair.Item1);
		}
	}
}
