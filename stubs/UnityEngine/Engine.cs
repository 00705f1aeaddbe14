// Stand-in for the Unity player loop: the host (or a test) calls Tick once a frame; messages go out by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const double TIME_EPSILON = 1e-6;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		static readonly List<Object> sPendingDestroy = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool sInTick;
		static bool sEndOfFramePhase;
		static int sFrameCount;

		// Exceptions thrown by messages and coroutines: logged and kept, as the frame goes on (tests read them).
		public static readonly List<Exception> errors = new List<Exception>();

		//--HOST API--
		// One frame: Time, Start, Update, coroutines, tweens, end-of-frame coroutines, then the destroys
		// asked for during the frame.
		public static void Tick(float deltaTime)
		{
			sInTick = true;
			sEndOfFramePhase = false;
			sFrameCount++;
			Time.deltaTime = deltaTime;
			Time.timeExact += deltaTime;
			try
			{
				foreach (MonoBehaviour mb in sBehaviours.ToArray())
				{
					if (!mb.mEngineStarted && mb.EngineActive)
					{
						mb.mEngineStarted = true;
						Send(mb, "Start");
					}
				}
				// Only Start and Update go out each frame; unlike Unity's loop, no FixedUpdate or
				// LateUpdate is sent.
				SendToStarted("Update");
				foreach (Coroutine co in sRoutines.ToArray())
				{
					if (!co.done && !co.waitEndOfFrame && IsReady(co))
					{
						Step(co);
					}
				}
				DG.Tweening.DOTween.ManualUpdate(deltaTime);
				sEndOfFramePhase = true;
				foreach (Coroutine co in sRoutines.ToArray())
				{
					if (!co.done && co.waitEndOfFrame && sFrameCount >= co.waitFrame)
					{
						Step(co);
					}
				}
				while (sPendingDestroy.Count > 0)
				{
					Object[] pending = sPendingDestroy.ToArray();
					sPendingDestroy.Clear();
					foreach (Object obj in pending)
					{
						DestroyNow(obj);
					}
				}
			}
			finally
			{
				sInTick = false;
				sEndOfFramePhase = false;
			}
		}

		public static void Pause(bool paused)
		{
			SendToAll("OnApplicationPause", paused);
		}

		// Destroys every object (kept ones too, with OnDisable/OnDestroy), clears the scene, coroutines,
		// caches and recorded lists, and sets Time back to 0.
		public static void Reset()
		{
			sInTick = false;
			sEndOfFramePhase = false;
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.transform.parent is null)
				{
					DestroyNow(go);
				}
			}
			sObjects.Clear();
			sBehaviours.Clear();
			errors.Clear();
			sRoutines.Clear();
			sPendingDestroy.Clear();
			sFrameCount = 0;
			Time.deltaTime = 0f;
			Time.timeExact = 0;
			SceneManagement.SceneManager.EngineReset();
			Resources.EngineReset();
			Application.openedUrls.Clear();
			AudioSource.played.Clear();
			Analytics.Analytics.events.Clear();
			global::SRDebug.EngineReset();
		}

		//--MESSAGES--
		static MethodInfo FindMethod(Type type, string name, Type[] parameters)
		{
			var key = (type, name, parameters.Length);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
			{
				return found;
			}
			const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethod(name, FLAGS, null, parameters, null);
			}
			sMethods[key] = found;
			return found;
		}

		// Calls the most-derived declaration of the message, at any access level.
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			if (mb.mEngineDestroyed || mb.gameObject is null || mb.gameObject.mEngineAsset)
			{
				return;
			}
			Type[] types = args.Length == 0 ? Type.EmptyTypes : Array.ConvertAll(args, a => a.GetType());
			MethodInfo method = FindMethod(mb.GetType(), message, types);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		internal static void SendToAll(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				Send(mb, message, args);
			}
		}

		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mEngineStarted && mb.EngineActive)
				{
					Send(mb, message);
				}
			}
		}

		// Awake at once; OnEnable when active.
		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb is null || c.gameObject.mEngineAsset)
			{
				return;
			}
			// Awake is sent even when the object is inactive, whereas Unity holds it back until
			// the object first becomes active.
			Send(mb, "Awake");
			if (mb.EngineActive)
			{
				Send(mb, "OnEnable");
			}
		}

		// The object's active-in-hierarchy state changed: OnEnable or OnDisable for the behaviours
		// below it; deactivation stops their coroutines.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			List<GameObject> affected = new List<GameObject>();
			CollectActive(go, affected, true);
			foreach (GameObject g in affected)
			{
				foreach (Component c in g.EngineComponents.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb is null)
					{
						continue;
					}
					if (!active)
					{
						StopAllCoroutines(mb);
					}
					Send(mb, active ? "OnEnable" : "OnDisable");
				}
			}
		}

		static void CollectActive(GameObject go, List<GameObject> into, bool isRoot)
		{
			if (!isRoot && !go.activeSelf)
			{
				return;
			}
			into.Add(go);
			for (int i = 0; i < go.transform.childCount; i++)
			{
				CollectActive(go.transform.GetChild(i).gameObject, into, false);
			}
		}

		//--DESTROY--
		// Within a frame the object goes at the frame's end, else at once.
		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			if (sInTick)
			{
				if (!sPendingDestroy.Contains(obj))
				{
					sPendingDestroy.Add(obj);
				}
			}
			else
			{
				// Outside a frame the object goes at once, whereas Unity's Destroy always waits
				// until after the current Update loop.
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go is not null)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectActive(go, tree, true);
				if (go.activeInHierarchy)
				{
					foreach (GameObject g in tree)
					{
						foreach (Component c in g.EngineComponents.ToArray())
						{
							if (c is MonoBehaviour)
							{
								Send((MonoBehaviour)c, "OnDisable");
							}
						}
					}
				}
				tree.Clear();
				CollectAll(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.EngineComponents.ToArray())
					{
						if (c is MonoBehaviour)
						{
							Send((MonoBehaviour)c, "OnDestroy");
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.EngineComponents)
					{
						Forget(c);
					}
					g.mEngineDestroyed = true;
					sObjects.Remove(g);
				}
				go.transform.EngineDetachFromParent();
			}
			else if (comp is not null)
			{
				if (comp is Transform)
				{
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb is not null)
				{
					if (mb.EngineActive)
					{
						Send(mb, "OnDisable");
					}
					Send(mb, "OnDestroy");
				}
				Forget(comp);
				comp.gameObject.EngineDetach(comp);
			}
			else
			{
				obj.mEngineDestroyed = true;
			}
		}

		static void CollectAll(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			for (int i = 0; i < go.transform.childCount; i++)
			{
				CollectAll(go.transform.GetChild(i).gameObject, into);
			}
		}

		static void Forget(Component c)
		{
			c.mEngineDestroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb is not null)
			{
				sBehaviours.Remove(mb);
				StopAllCoroutines(mb);
			}
		}

		//--COROUTINES--
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			sRoutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			co.done = true;
			sRoutines.Remove(co);
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in sRoutines.ToArray())
			{
				if (ReferenceEquals(co.owner, owner))
				{
					StopCoroutine(co);
				}
			}
		}

		static bool IsReady(Coroutine co)
		{
			return sFrameCount >= co.waitFrame && Time.timeExact + TIME_EPSILON >= co.waitUntil;
		}

		// Runs the routine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			if (Object.IsNull(co.owner))
			{
				StopCoroutine(co);
				return;
			}
			try
			{
				if (!co.routine.MoveNext())
				{
					StopCoroutine(co);
					return;
				}
			}
			catch (Exception e)
			{
				errors.Add(e);
				Debug.LogError(e);
				StopCoroutine(co);
				return;
			}
			object yielded = co.routine.Current;
			co.waitEndOfFrame = false;
			co.waitUntil = 0;
			// Any other yield, a nested Coroutine included, resumes after one frame, whereas Unity
			// waits for the nested coroutine to finish.
			co.waitFrame = sFrameCount + 1;
			if (yielded is WaitForSeconds)
			{
				co.waitUntil = Time.timeExact + ((WaitForSeconds)yielded).seconds;
			}
			else if (yielded is WaitForEndOfFrame)
			{
				co.waitEndOfFrame = true;
				co.waitFrame = sInTick && !sEndOfFramePhase ? sFrameCount : sFrameCount + 1;
			}
		}
	}
}
