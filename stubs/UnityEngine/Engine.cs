// Plain stand-in for the Unity engine (namespace UnityEngine): the frame loop that the start drives,
// scene loading, messages found by name, coroutines and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does: the start registers scene builders, loads the first one and runs
    /// frames of a fixed step of simulated time, so that runs repeat.
    /// </summary>
    public static class Engine
    {
        public const float fFrameStep = 1f / 60f;
        public const float fFixedStep = 0.02f;

        internal static List<GameObject> lSceneObjects = new List<GameObject>();
        internal static List<Object> lDestroyQueue = new List<Object>();
        internal static List<Coroutine> lCoroutines = new List<Coroutine>();
        internal static bool bBuildingScene;

        static Dictionary<string, Action> dScenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> dMethods = new Dictionary<(Type, string), MethodInfo>();
        static string sPendingLevel;
        static float fFixedTime;

        public static void RegisterScene(string _sName, Action _builder)
        {
            dScenes[_sName] = _builder;
        }

        internal static void RequestLevel(string _sName)
        {
            sPendingLevel = _sName;
        }

        /// <summary>Destroys what was not kept, builds the scene, then wakes it as a loaded scene.</summary>
        public static void LoadScene(string _sName)
        {
            foreach (GameObject go in lSceneObjects.ToArray())
                if (go.transform.parent == null && !go.bKeepOnLoad)
                    DestroyNow(go);
            int iFirst = lSceneObjects.Count;
            bBuildingScene = true;
            try
            {
                dScenes[_sName]();
            }
            finally
            {
                bBuildingScene = false;
            }
            Awaken(lSceneObjects.Skip(iFirst).Where(go => go.activeInHierarchy).ToList());
        }

        /// <summary>Keeps a built object and its children out of the scene until instantiated.</summary>
        public static void MakePrefab(GameObject _go)
        {
            foreach (GameObject go in _go.Hierarchy())
            {
                go.bPrefab = true;
                lSceneObjects.Remove(go);
            }
        }

        /// <summary>Tears the whole scene down, kept objects included, and restarts the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in lSceneObjects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            lSceneObjects.Clear();
            lDestroyQueue.Clear();
            lCoroutines.Clear();
            sPendingLevel = null;
            fFixedTime = 0;
            Time.Reset();
            Input.EndFrame();
        }

        public static void Run(float _fSeconds)
        {
            int iFrames = Mathf.RoundToInt(_fSeconds / fFrameStep);
            for (int i = 0; i < iFrames; i++)
                Frame();
        }

        public static void Frame()
        {
            Time.Advance(fFrameStep);
            while (fFixedTime + fFixedStep <= Time.time + 1e-5f)
            {
                fFixedTime += fFixedStep;
                // A behaviour that has not started is left out here, and Start only runs after
                // this loop, so it misses the fixed steps of its first frame; Unity calls Start
                // before them.
                foreach (Behaviour b in ActiveBehaviours())
                    if (b.bStarted)
                        Send(b, "FixedUpdate");
                Physics.Step(fFixedStep);
            }
            foreach (Behaviour b in ActiveBehaviours())
            {
                if (!b.bStarted && b is MonoBehaviour && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.bStarted = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in ActiveBehaviours())
                if (b.bStarted && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "Update");
            foreach (Coroutine co in lCoroutines.ToArray())
                if (co.Ready())
                    co.Step();
            foreach (AudioSource source in ActiveBehaviours().OfType<AudioSource>())
                source.Advance(Time.deltaTime);
            foreach (Behaviour b in ActiveBehaviours())
                if (b.bStarted && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "LateUpdate");
            Input.EndFrame();
            foreach (Object o in lDestroyQueue.ToArray())
            {
                if (o is GameObject)
                    DestroyNow((GameObject)o);
                else if (o is Component)
                    DestroyNow((Component)o);
            }
            lDestroyQueue.Clear();
            if (sPendingLevel != null)
            {
                string sLevel = sPendingLevel;
                sPendingLevel = null;
                LoadScene(sLevel);
            }
        }

        internal static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> lResult = new List<Behaviour>();
            foreach (GameObject go in lSceneObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.lComponents.ToArray())
                        if (c is Behaviour && !c.bDestroyed && ((Behaviour)c).bEnabled)
                            lResult.Add((Behaviour)c);
            return lResult;
        }

        static void DestroyNow(GameObject _go)
        {
            if (_go.bDestroyed)
                return;
            if (_go.activeInHierarchy && _go.InScene)
                foreach (GameObject go in _go.HierarchyActive())
                    go.Deactivated();
            foreach (GameObject go in _go.Hierarchy())
            {
                go.bDestroyed = true;
                foreach (Component c in go.lComponents)
                    c.bDestroyed = true;
                lSceneObjects.Remove(go);
            }
            if (_go.transform.trsfParent != null)
                _go.transform.trsfParent.lChildren.Remove(_go.transform);
        }

        static void DestroyNow(Component _c)
        {
            if (_c.bDestroyed)
                return;
            if (_c.gameObject.activeInHierarchy)
                Deactivate(_c);
            // On this path Deactivate sends only OnDisable, and no OnDestroy is sent, which Unity
            // calls on a destroyed behaviour.
            _c.bDestroyed = true;
            _c.gameObject.lComponents.Remove(_c);
        }

        /// <summary>OnDisable for an awoken, enabled behaviour, and its coroutines stopped.</summary>
        internal static void Deactivate(Component _c)
        {
            Behaviour b = _c as Behaviour;
            if (b != null && b.bAwoken && b.bEnabled)
                Send(b, "OnDisable");
            if (_c is MonoBehaviour)
                ((MonoBehaviour)_c).StopAllCoroutines();
        }

        /// <summary>Awake, then OnEnable when enabled, for each component of these active objects.</summary>
        internal static void Awaken(List<GameObject> _lObjects)
        {
            foreach (GameObject go in _lObjects)
                foreach (Component c in go.lComponents.ToArray())
                    Awaken(c);
        }

        internal static void Awaken(Component _c)
        {
            Behaviour b = _c as Behaviour;
            if (b == null || b.bDestroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.bAwoken)
            {
                b.bAwoken = true;
                Send(b, "Awake");
            }
            if (b.bEnabled && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        internal static MethodInfo Find(Type _type, string _sName)
        {
            MethodInfo mi;
            if (dMethods.TryGetValue((_type, _sName), out mi))
                return mi;
            for (Type t = _type; t != null && t != typeof(Object); t = t.BaseType)
            {
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .FirstOrDefault(m => m.Name == _sName && m.GetParameters().Length <= 1);
                if (mi != null)
                    break;
            }
            dMethods[(_type, _sName)] = mi;
            return mi;
        }

        /// <summary>Calls the named method whatever its access; an exception is logged, as Unity does.</summary>
        internal static void Send(Component _c, string _sName, object _arg = null)
        {
            MethodInfo mi = Find(_c.GetType(), _sName);
            if (mi == null)
                return;
            try
            {
                mi.Invoke(_c, mi.GetParameters().Length == 0 ? null : new[] { _arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float fSeconds;

        public WaitForSeconds(float _fSeconds)
        {
            fSeconds = _fSeconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string sMethodName;
        internal bool bDone;
        object waitFor;
        float fResumeAt;
        int iFrame;

        internal bool Ready()
        {
            if (bDone || Time.frameCount <= iFrame || Time.time + 1e-5f < fResumeAt)
                return false;
            if (waitFor is WWW)
                ((WWW)waitFor).Wait();
            return !(waitFor is Coroutine) || ((Coroutine)waitFor).bDone;
        }

        internal void Step()
        {
            if (!Engine.lCoroutines.Contains(this))
                Engine.lCoroutines.Add(this);
            bool bMore;
            try
            {
                bMore = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                bMore = false;
            }
            if (!bMore || bDone)
            {
                Stop();
                return;
            }
            waitFor = routine.Current;
            iFrame = Time.frameCount;
            fResumeAt = waitFor is WaitForSeconds ? Time.time + ((WaitForSeconds)waitFor).fSeconds : 0;
        }

        internal void Stop()
        {
            bDone = true;
            Engine.lCoroutines.Remove(this);
            owner.lCoroutines.Remove(this);
        }
    }
}
