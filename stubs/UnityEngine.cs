// Stand-in for the Unity engine (UnityEngine): a plain object model (objects, hierarchy, components,
// scripts, coroutines) and a frame loop (EngineHost) written for this game, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of everything in a scene. A destroyed object compares equal to null.</summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool IsDead => destroyed;

		public override string ToString()
		{
			if (IsDead)
				return "null";
			Type t = GetType();
			return name + " (" + (t.Namespace == null ? "" : t.Namespace + ".") + t.Name + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.IsDead;
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Removes the object (a game object with its children, or one component) at the
		/// end of the frame.</summary>
		public static void Destroy(Object obj) => EngineHost.Destroy(obj, 0f);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { owner = this };
			components.Add(transform);
			EngineHost.Register(this);
		}

		public GameObject() : this("New Game Object") { }

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parentT is null || transform.parentT.owner.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value != selfActive)
				EngineHost.ChangeActivity(this, () => selfActive = value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb && EngineHost.loading == 0 && activeInHierarchy)
				EngineHost.Activated(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default;
		}

		/// <summary>The components of type T in the order they were added.</summary>
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					list.Add(t);
			return list.ToArray();
		}

		/// <summary>This object first, then its children depth first, skipping inactive children.</summary>
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			CollectInChildren(this, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> list)
		{
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed)
					list.Add(t);
			foreach (Transform child in go.transform.children)
				if (child.owner.activeInHierarchy)
					CollectInChildren(child.owner, list);
		}

		/// <summary>This object first, then its parents upwards.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.parentT)
			{
				T found = t.owner.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		/// <summary>Calls the named method (public or private) on every script of this object
		/// (scripts without it are skipped); a method returning IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName) => Send(methodName, Array.Empty<object>());
		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

		void Send(string methodName, object[] args)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && EngineHost.Send(mb, methodName, args) is IEnumerator routine)
					mb.StartCoroutine(routine);
		}

		/// <summary>The first active object with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineHost.objects)
				if (go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }
		internal override bool IsDead => destroyed || owner is null || owner.destroyed;

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
	}

	/// <summary>Position and rotation of an object, relative to its parent. World values compose
	/// the parents' rotation and translation; the scale is stored but plays no part in the maths.
	/// Enumerating a transform gives its children in order.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get => parentT is null ? localPos : parentT.rotation * localPos + parentT.position;
			set => localPos = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT is null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT is null ? value.Normalized() : (Quaternion.Inverse(parentT.rotation) * value.Normalized()).Normalized();
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent { get => parentT; set => SetParent(value, true); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, parentT))
				return;
			for (Transform t = p; !(t is null); t = t.parentT)
				if (ReferenceEquals(t, this))
					throw new InvalidOperationException("A transform cannot become its own descendant.");
			Vector3 pos = position;
			Quaternion rot = rotation;
			EngineHost.ChangeActivity(owner, () =>
			{
				parentT?.children.Remove(this);
				parentT = p;
				p?.children.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		/// <summary>Turns about the object's own axes (degrees).</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
	}

	/// <summary>A component that can be switched on and off.</summary>
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				EnabledChanged();
			}
		}

		public bool isActiveAndEnabled => isEnabled && !IsDead && owner.activeInHierarchy;

		internal virtual void EnabledChanged() { }
	}

	/// <summary>A game script. The host calls its messages (Awake, OnEnable, Start, Update,
	/// OnDisable, OnTriggerEnter, OnApplicationQuit, OnApplicationPause) when it declares them.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void EnabledChanged()
		{
			if (EngineHost.loading > 0 || IsDead || !owner.activeInHierarchy)
				return;
			if (enabled)
				EngineHost.Activated(this);
			else
				EngineHost.Send(this, "OnDisable");
		}

		/// <summary>Runs the routine at once up to its first yield, then once per frame as its
		/// yields allow. It stops when this object is deactivated or destroyed.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (IsDead || !owner.activeInHierarchy)
			{
				Console.Out.WriteLine("Coroutine couldn't be started: the game object '" + (IsDead ? "(destroyed)" : name) + "' is inactive.");
				return null;
			}
			var c = new Coroutine(this, routine);
			EngineHost.coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>Starts the method of that name (public or private, no parameters) that returns
		/// an IEnumerator.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
					return StartCoroutine((IEnumerator)m.Invoke(this, null));
			}
			Console.Out.WriteLine("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name + ".");
			return null;
		}
	}

	/// <summary>Base of what a coroutine can yield besides null.</summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>A running coroutine; yield it to wait until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool finished;
		int resumeFrame;
		double resumeTime;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready => waitFor != null ? waitFor.finished :
			EngineHost.frameCount >= resumeFrame && EngineHost.gameTime + 1e-5 >= resumeTime;

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				EngineHost.LogException(e);
				more = false;
			}
			if (finished)
				return;
			if (!more)
			{
				finished = true;
				// a coroutine waiting for this one goes on at once
				foreach (Coroutine c in EngineHost.coroutines.ToArray())
					if (c.waitFor == this && !c.finished)
						c.Step();
				return;
			}
			waitFor = null;
			resumeTime = 0;
			resumeFrame = EngineHost.frameCount + 1;
			switch (routine.Current)
			{
				case WaitForSeconds w:
					resumeTime = EngineHost.gameTime + w.seconds;
					break;
				case Coroutine c:
					waitFor = c;
					break;
				case IEnumerator nested:
					waitFor = owner.StartCoroutine(nested);
					break;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Application
	{
		/// <summary>The folder named by the environment variable GAME_DATA_PATH, else "persistent"
		/// under the current directory; created when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.CurrentDirectory, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Sends OnApplicationQuit to the active scripts, then ends the host loop.</summary>
		public static void Quit() => EngineHost.Quit();
	}

	/// <summary>
	/// The host loop: the part of the engine that loads scenes and runs frames. A frame advances
	/// Time.time by FrameStep, calls Start on scripts not yet started, steps physics (rigid bodies,
	/// navigation agents, trigger contacts), calls Update, resumes due coroutines, carries out
	/// Destroy calls and then a scene load requested during the frame.
	/// </summary>
	public static class EngineHost
	{
		/// <summary>Game seconds per frame.</summary>
		public static float FrameStep = 0.05f;
		public static bool QuitRequested;
		/// <summary>Exceptions thrown by scripts (logged, the frame went on).</summary>
		public static int ExceptionCount;
		public static Exception LastException;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		internal static double gameTime;
		internal static int frameCount;
		internal static int loading;
		static bool inFrame;
		static int pendingScene = -1;

		/// <summary>Every object of the scene, active or not, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		/// <summary>Unloads every object and builds the scene again with its registered builder.
		/// Scripts created by the builder get Awake and OnEnable when the build ends.</summary>
		public static void LoadScene(int index)
		{
			if (!scenes.TryGetValue(index, out Action build))
				throw new ArgumentException("No scene registered with index " + index);
			Unload();
			loading++;
			try
			{
				build();
			}
			finally
			{
				loading--;
			}
			if (loading == 0)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						Activated(go);
		}

		public static void Frame()
		{
			if (inFrame)
				throw new InvalidOperationException("EngineHost.Frame is not reentrant.");
			inFrame = true;
			try
			{
				frameCount++;
				gameTime += FrameStep;
				foreach (MonoBehaviour mb in All<MonoBehaviour>())
					if (!mb.started && mb.isActiveAndEnabled)
						RunStart(mb);
				Physics.Step(FrameStep);
				foreach (MonoBehaviour mb in All<MonoBehaviour>())
				{
					if (!mb.isActiveAndEnabled)
						continue;
					if (!mb.started)
						RunStart(mb);
					if (mb.isActiveAndEnabled)
						Send(mb, "Update");
				}
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.finished && c.Ready)
						c.Step();
				coroutines.RemoveAll(c => c.finished);
				foreach (var d in doomed.ToArray())
					if (d.at <= gameTime + 1e-5)
					{
						doomed.Remove(d);
						DestroyNow(d.obj);
					}
			}
			finally
			{
				inFrame = false;
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
		}

		/// <summary>Runs frames until that much game time has passed or the game quits.</summary>
		public static void Run(float seconds)
		{
			double end = gameTime + seconds - 1e-6;
			while (gameTime < end && !QuitRequested)
				Frame();
		}

		/// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in All<MonoBehaviour>())
				if (mb.isActiveAndEnabled)
					Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>Unloads everything and restarts time, randomness and the counters (for tests).</summary>
		public static void Reset()
		{
			Unload();
			pendingScene = -1;
			gameTime = 0;
			frameCount = 0;
			QuitRequested = false;
			ExceptionCount = 0;
			LastException = null;
			Random.InitState(Random.DefaultSeed);
		}

		internal static void Register(GameObject go) => objects.Add(go);

		internal static void RequestScene(int index)
		{
			if (inFrame)
				pendingScene = index;
			else
				LoadScene(index);
		}

		internal static void Quit()
		{
			if (QuitRequested)
				return;
			foreach (MonoBehaviour mb in All<MonoBehaviour>())
				if (mb.isActiveAndEnabled)
					Send(mb, "OnApplicationQuit");
			QuitRequested = true;
		}

		static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					SendOnDisable(go);
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			foreach (Coroutine c in coroutines)
				c.finished = true;
			coroutines.Clear();
			doomed.Clear();
			Physics.Clear();
		}

		/// <summary>The components of type T in the scene, by object creation order.</summary>
		internal static List<T> All<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed)
						list.Add(t);
			return list;
		}

		static void RunStart(MonoBehaviour mb)
		{
			mb.started = true;
			if (Send(mb, "Start") is IEnumerator routine)
				mb.StartCoroutine(routine);
		}

		/// <summary>Calls a script message if the script declares it; exceptions are logged.</summary>
		internal static object Send(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo m = FindMessage(mb.GetType(), method, args.Length);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			}
			catch (Exception e)
			{
				LogException(e);
				return null;
			}
		}

		static MethodInfo FindMessage(Type type, string name, int argCount)
		{
			if (messages.TryGetValue((type, name, argCount), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
			if (found == null && argCount == 1)
				found = FindMessage(type, name, 0);
			messages[(type, name, argCount)] = found;
			return found;
		}

		/// <summary>Prints an exception the way the engine logs it and counts it.</summary>
		internal static void LogException(Exception e)
		{
			ExceptionCount++;
			LastException = e;
			Console.Out.WriteLine(e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (line.Trim().Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("UnityEngine.EngineHost.Send(")
					&& !line.Contains("UnityEngine.Coroutine.Step(") && !line.Contains(" InvokeStub_"))
					Console.Out.WriteLine(line.TrimEnd());
		}

		/// <summary>A script becoming active and enabled: Awake the first time, then OnEnable.</summary>
		internal static void Activated(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.isActiveAndEnabled)
				Send(mb, "OnEnable");
		}

		internal static void Activated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.IsDead && go.activeInHierarchy)
					Activated(mb);
		}

		static void SendOnDisable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.IsDead && mb.enabled && mb.awoken)
					Send(mb, "OnDisable");
		}

		static void StopCoroutines(Func<MonoBehaviour, bool> whose)
		{
			foreach (Coroutine c in coroutines)
				if (whose(c.owner))
					c.finished = true;
		}

		/// <summary>Runs a change of parent or of activeSelf and tells the scripts whose objects
		/// became active (OnEnable) or inactive (OnDisable, coroutines stopped).</summary>
		internal static void ChangeActivity(GameObject root, Action change)
		{
			var tree = new List<GameObject>();
			Collect(root, tree);
			var was = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++)
				was[i] = tree[i].activeInHierarchy;
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject go = tree[i];
				bool now = go.activeInHierarchy;
				if (now == was[i] || go.destroyed)
					continue;
				if (now)
				{
					if (loading == 0)
						Activated(go);
				}
				else
				{
					if (loading == 0)
						SendOnDisable(go);
					StopCoroutines(mb => mb.owner == go);
				}
			}
		}

		internal static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.owner, into);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.IsDead)
				return;
			if (delay > 0f || inFrame)
				doomed.Add((obj, gameTime + delay));
			else
				DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.IsDead)
				return;
			if (obj is GameObject go)
			{
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					if (g.activeInHierarchy)
						SendOnDisable(g);
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					objects.Remove(g);
				}
				StopCoroutines(mb => tree.Contains(mb.owner));
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled && mb.awoken)
					Send(mb, "OnDisable");
				c.owner.components.Remove(c);
				c.destroyed = true;
				StopCoroutines(m => m == c);
			}
		}
	}
}
