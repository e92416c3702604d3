// Stand-in for the Unity engine: the player loop (not Unity API) used by the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames: scene builds, Start, Update, due Invokes, coroutine steps, then the destroys of the frame.
	/// Time is virtual (Time.deltaTime = 1/30 s per frame).
	/// </summary>
	public static class EngineLoop
	{
		internal const double DeltaTime = 1.0 / 30.0;
		const int SettleFrames = 2;
		const int MaxFrames = 2000;

		sealed class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
		static readonly List<Object> s_toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, List<GameObject>> s_sceneRoots = new Dictionary<string, List<GameObject>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> s_sceneLoads = new List<KeyValuePair<string, AsyncOperation>>();

		internal static int __frame;
		internal static double __time;

		/// <summary>Runs one frame.</summary>
		public static void RunFrame()
		{
			__frame++;
			__time += DeltaTime;

			// scenes asked for by SceneManager.LoadSceneAsync
			if (s_sceneLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation>[] loads = s_sceneLoads.ToArray();
				s_sceneLoads.Clear();
				for (int i = 0; i < loads.Length; i++)
				{
					buildScene(loads[i].Key);
					loads[i].Value.__done = true;
				}
			}

			MonoBehaviour[] all = s_behaviours.ToArray();
			for (int i = 0; i < all.Length; i++)
			{
				MonoBehaviour mb = all[i];
				if (!mb.__started && canRun(mb))
				{
					mb.__started = true;
					IEnumerator routine = Lifecycle.Send(mb, "Start") as IEnumerator;
					if (routine != null)
						mb.StartCoroutine(routine);
				}
			}
			for (int i = 0; i < all.Length; i++)
			{
				MonoBehaviour mb = all[i];
				if (mb.__started && canRun(mb) && Lifecycle.FindMessage(mb.GetType(), "Update") != null)
					Lifecycle.Send(mb, "Update");
			}

			if (s_invokes.Count > 0)
			{
				PendingInvoke[] invokes = s_invokes.ToArray();
				for (int i = 0; i < invokes.Length; i++)
				{
					PendingInvoke inv = invokes[i];
					if (inv.due > __time + 1e-9 || !s_invokes.Contains(inv))
						continue;
					s_invokes.Remove(inv);
					if (!inv.target.__destroyed)
						Lifecycle.Send(inv.target, inv.method);
				}
			}

			Coroutine[] coroutines = s_coroutines.ToArray();
			for (int i = 0; i < coroutines.Length; i++)
			{
				if (coroutines[i].isReady())
					coroutines[i].step();
			}
			s_coroutines.RemoveAll(isDone);

			while (s_toDestroy.Count > 0)
			{
				Object o = s_toDestroy[0];
				s_toDestroy.RemoveAt(0);
				Lifecycle.DestroyNow(o);
			}
		}

		/// <summary>
		/// Runs frames until nothing is pending (no scene build, Start, destroy, coroutine step, HTTP request
		/// or Invoke), then SettleFrames more frames that stay idle (so that work queued by an Update is done).
		/// When only timers are pending the clock jumps to the next one; while a request is in flight each
		/// frame sleeps a few ms. Stops after MaxFrames frames at the most.
		/// </summary>
		public static void RunUntilIdle()
		{
			int quiet = 0;
			for (int i = 0; i < MaxFrames; i++)
			{
				bool frameWork;
				bool http;
				double nextTimer;
				pending(out frameWork, out http, out nextTimer);
				bool timers = nextTimer < double.MaxValue;
				if (!frameWork && !http && !timers)
				{
					quiet++;
					if (quiet > SettleFrames)
						return;
				}
				else
					quiet = 0;
				if (!frameWork && !http && timers && nextTimer > __time + DeltaTime)
					__time = nextTimer - DeltaTime;
				if (http)
					Thread.Sleep(5);
				RunFrame();
			}
		}

		/// <summary>Registers the code that builds the scene of that name (SceneManager.LoadSceneAsync, LoadScene).</summary>
		public static void RegisterScene(string _name, Action _build)
		{
			s_scenes[_name] = _build;
		}

		/// <summary>Builds the registered scene now (added to what is loaded).</summary>
		public static void LoadScene(string _name)
		{
			if (!s_scenes.ContainsKey(_name))
			{
				logMissingScene(_name);
				return;
			}
			buildScene(_name);
		}

		/// <summary>The names of the scenes loaded now.</summary>
		public static List<string> LoadedScenes()
		{
			return new List<string>(s_sceneRoots.Keys);
		}

		/// <summary>Destroys every object at once, drops coroutines, invokes and pending loads; the clock restarts at 0.</summary>
		public static void Reset()
		{
			GameObject[] objects = s_objects.ToArray();
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].__transform.__parent == null)
					Lifecycle.DestroyNow(objects[i]);
			}
			for (int i = 0; i < s_coroutines.Count; i++)
				s_coroutines[i].stop();
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_toDestroy.Clear();
			s_sceneRoots.Clear();
			s_sceneLoads.Clear();
			__frame = 0;
			__time = 0;
		}

		// ---- used by the rest of the stand-in ----

		internal static void RegisterObject(GameObject _go)
		{
			s_objects.Add(_go);
		}

		internal static void UnregisterObject(GameObject _go)
		{
			s_objects.Remove(_go);
		}

		internal static void RegisterBehaviour(MonoBehaviour _mb)
		{
			s_behaviours.Add(_mb);
		}

		internal static void UnregisterBehaviour(MonoBehaviour _mb)
		{
			s_behaviours.Remove(_mb);
		}

		internal static void QueueDestroy(Object _o)
		{
			if (!_o.__destroyed && !s_toDestroy.Contains(_o))
				s_toDestroy.Add(_o);
		}

		internal static void AddCoroutine(Coroutine _c)
		{
			s_coroutines.Add(_c);
		}

		internal static void StopCoroutines(MonoBehaviour _mb)
		{
			for (int i = 0; i < s_coroutines.Count; i++)
			{
				if (s_coroutines[i].__owner == _mb)
					s_coroutines[i].stop();
			}
		}

		internal static void AddInvoke(MonoBehaviour _mb, string _method, float _delay)
		{
			PendingInvoke inv = new PendingInvoke();
			inv.target = _mb;
			inv.method = _method;
			inv.due = __time + _delay;
			s_invokes.Add(inv);
		}

		internal static void CancelInvokes(MonoBehaviour _mb)
		{
			s_invokes.RemoveAll(delegate(PendingInvoke _i) { return _i.target == _mb; });
		}

		internal static bool IsInvoking(MonoBehaviour _mb)
		{
			for (int i = 0; i < s_invokes.Count; i++)
			{
				if (s_invokes[i].target == _mb)
					return true;
			}
			return false;
		}

		/// <summary>SceneManager.LoadSceneAsync: the build runs at the start of the next frame; null if not registered.</summary>
		internal static AsyncOperation LoadSceneAsync(string _name)
		{
			if (!s_scenes.ContainsKey(_name))
			{
				logMissingScene(_name);
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			s_sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(_name, op));
			return op;
		}

		/// <summary>SceneManager.UnloadSceneAsync: destroys the roots made by that scene's builds.</summary>
		internal static AsyncOperation UnloadScene(string _name)
		{
			List<GameObject> roots;
			if (s_sceneRoots.TryGetValue(_name, out roots))
			{
				s_sceneRoots.Remove(_name);
				for (int i = 0; i < roots.Count; i++)
					Object.Destroy(roots[i]);
			}
			AsyncOperation op = new AsyncOperation();
			op.__done = true;
			return op;
		}

		static void logMissingScene(string _name)
		{
			Debug.LogError("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
		}

		static void buildScene(string _name)
		{
			HashSet<GameObject> before = new HashSet<GameObject>();
			for (int i = 0; i < s_objects.Count; i++)
			{
				if (s_objects[i].__transform.__parent == null)
					before.Add(s_objects[i]);
			}
			try
			{
				s_scenes[_name]();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			List<GameObject> roots;
			if (!s_sceneRoots.TryGetValue(_name, out roots))
			{
				roots = new List<GameObject>();
				s_sceneRoots[_name] = roots;
			}
			for (int i = 0; i < s_objects.Count; i++)
			{
				GameObject go = s_objects[i];
				if (go.__transform.__parent == null && !before.Contains(go))
					roots.Add(go);
			}
		}

		static bool canRun(MonoBehaviour _mb)
		{
			return !_mb.__destroyed && _mb.__gameObject.activeInHierarchy;
		}

		static bool isDone(Coroutine _c)
		{
			return _c.__done;
		}

		static void pending(out bool _frameWork, out bool _http, out double _nextTimer)
		{
			_frameWork = s_toDestroy.Count > 0 || s_sceneLoads.Count > 0;
			_http = HttpJob.InFlight > 0;
			_nextTimer = double.MaxValue;
			for (int i = 0; i < s_invokes.Count; i++)
				_nextTimer = Math.Min(_nextTimer, s_invokes[i].due);
			for (int i = 0; i < s_coroutines.Count && !_frameWork; i++)
			{
				if (s_coroutines[i].__done)
					continue;
				double due;
				int kind = s_coroutines[i].waitKind(out due);
				if (kind == 1)
					_frameWork = true;
				else if (kind == 2)
					_nextTimer = Math.Min(_nextTimer, due);
				else if (kind == 3)
					_http = true;
			}
			for (int i = 0; i < s_behaviours.Count && !_frameWork; i++)
			{
				if (!s_behaviours[i].__started && canRun(s_behaviours[i]))
					_frameWork = true;
			}
		}
	}
}
