// Plain stand-in for the Unity engine (namespace UnityEngine): objects, game objects, components
// and transforms, with Unity's null semantics for destroyed objects. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Object, game-object, component and transform types mimic Unity's lifecycle: game objects
    /// register in Engine.lSceneObjects, destroyed objects compare equal to null, and activation
    /// changes walk the hierarchy. Transforms compose position, rotation and scale through the
    /// parent chain. Lookup by name and tag, coroutine start-up and scale maths differ from Unity
    /// where marked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        string sName = string.Empty;
        internal bool bDestroyed;

        public virtual string name
        {
            get { return sName; }
            set { sName = value; }
        }

        static bool IsNull(Object _o)
        {
            return ReferenceEquals(_o, null) || _o.bDestroyed;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool bANull = IsNull(_a), bBNull = IsNull(_b);
            if (bANull || bBNull)
                return bANull && bBNull;
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public static implicit operator bool(Object _o)
        {
            return !IsNull(_o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object _original)
        {
            return Cloner.Clone(_original);
        }

        public static void Destroy(Object _obj)
        {
            if (!IsNull(_obj))
                Engine.lDestroyQueue.Add(_obj);
        }

        public static void DontDestroyOnLoad(Object _obj)
        {
            GameObject go = _obj is Component ? ((Component)_obj).gameObject : _obj as GameObject;
            if (go != null)
                go.transform.root.gameObject.bKeepOnLoad = true;
        }

        public static Object FindObjectOfType(Type _type)
        {
            return FindObjectsOfType(_type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type _type)
        {
            List<Object> lResult = new List<Object>();
            foreach (GameObject go in Engine.lSceneObjects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (_type.IsInstanceOfType(go))
                    lResult.Add(go);
                foreach (Component c in go.lComponents)
                    if (_type.IsInstanceOfType(c) && c)
                        lResult.Add(c);
            }
            return lResult.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> lComponents = new List<Component>();
        internal bool bActiveSelf = true;
        internal bool bPrefab;
        internal bool bKeepOnLoad;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _sName)
        {
            name = _sName;
            Transform trsf = new Transform();
            trsf.go = this;
            lComponents.Add(trsf);
            Engine.lSceneObjects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)lComponents[0]; }
        }

        public bool activeSelf
        {
            get { return bActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (bDestroyed || !bActiveSelf)
                    return false;
                Transform trsfParent = transform.parent;
                return trsfParent == null || trsfParent.gameObject.activeInHierarchy;
            }
        }

        internal bool InScene
        {
            get { return !bPrefab && !bDestroyed && !Engine.bBuildingScene; }
        }

        public void SetActive(bool _bValue)
        {
            if (_bValue == bActiveSelf)
                return;
            if (!_bValue)
            {
                bool bWasActive = activeInHierarchy;
                List<GameObject> lTree = bWasActive ? HierarchyActive() : null;
                bActiveSelf = false;
                if (bWasActive && InScene)
                    foreach (GameObject go in lTree)
                        go.Deactivated();
            }
            else
            {
                bActiveSelf = true;
                if (activeInHierarchy && InScene)
                    Engine.Awaken(HierarchyActive());
            }
        }

        internal void Deactivated()
        {
            foreach (Component c in lComponents.ToArray())
                Engine.Deactivate(c);
        }

        internal List<GameObject> HierarchyActive()
        {
            List<GameObject> lResult = new List<GameObject>();
            if (!bActiveSelf || bDestroyed)
                return lResult;
            lResult.Add(this);
            foreach (Transform trsfChild in transform.lChildren.ToArray())
                lResult.AddRange(trsfChild.gameObject.HierarchyActive());
            return lResult;
        }

        internal List<GameObject> Hierarchy()
        {
            List<GameObject> lResult = new List<GameObject> { this };
            foreach (Transform trsfChild in transform.lChildren)
                lResult.AddRange(trsfChild.gameObject.Hierarchy());
            return lResult;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.go = this;
            lComponents.Add(c);
            if (InScene && activeInHierarchy)
                Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component c in lComponents)
                if (_type.IsInstanceOfType(c) && !c.bDestroyed)
                    return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _bIncludeInactive) where T : class
        {
            List<T> lResult = new List<T>();
            foreach (GameObject go in _bIncludeInactive ? Hierarchy() : (activeInHierarchy ? HierarchyActive() : new List<GameObject>()))
                foreach (Component c in go.lComponents)
                    if (c is T && !c.bDestroyed)
                        lResult.Add(c as T);
            return lResult.ToArray();
        }

        public void SendMessage(string _sMethodName)
        {
            SendMessage(_sMethodName, null);
        }

        public void SendMessage(string _sMethodName, object _value)
        {
            foreach (Component c in lComponents.ToArray())
                Engine.Send(c, _sMethodName, _value);
        }

        /// <summary>
        /// Only the whole name is matched, whereas Unity's GameObject.Find also reads a name
        /// containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string _sName)
        {
            foreach (GameObject go in Engine.lSceneObjects)
                if (go.name == _sName && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined finds nothing and gives null here, whereas Unity throws for a
        /// tag missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string _sTag)
        {
            foreach (GameObject go in Engine.lSceneObjects)
                if (go.tag == _sTag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool _bIncludeInactive = false) where T : class
        {
            return go.GetComponentsInChildren<T>(_bIncludeInactive);
        }

        public void SendMessage(string _sMethodName, object _value)
        {
            go.SendMessage(_sMethodName, _value);
        }

        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return go.renderer; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Collider collider { get { return go.collider; } }
        public AudioSource audio { get { return go.audio; } }
        public GUIText guiText { get { return go.guiText; } }
    }

    public class Behaviour : Component
    {
        internal bool bEnabled = true;
        internal bool bAwoken;
        internal bool bStarted;

        public bool enabled
        {
            get { return bEnabled; }
            set
            {
                if (bEnabled == value)
                    return;
                bEnabled = value;
                if (go != null && go.InScene && go.activeInHierarchy && bAwoken)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> lCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return StartCoroutine(_routine, null);
        }

        public Coroutine StartCoroutine(string _sMethodName)
        {
            return StartCoroutine((IEnumerator)Engine.Find(GetType(), _sMethodName).Invoke(this, null), _sMethodName);
        }

        Coroutine StartCoroutine(IEnumerator _routine, string _sMethodName)
        {
            Coroutine co = new Coroutine { routine = _routine, owner = this, sMethodName = _sMethodName };
            // An inactive owner only gets a warning here, whereas Unity logs this case as an
            // error. The returned coroutine is marked done and never added to lCoroutines.
            if (!go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.bDone = true;
                return co;
            }
            lCoroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string _sMethodName)
        {
            foreach (Coroutine co in lCoroutines.ToArray())
                if (co.sMethodName == _sMethodName)
                    co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in lCoroutines.ToArray())
                co.Stop();
        }
    }

    public class Transform : Component
    {
        internal Transform trsfParent;
        internal List<Transform> lChildren = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return trsfParent; }
            set
            {
                Vector3 vPos = position;
                Quaternion qRot = rotation;
                Vector3 vScale = lossyScale;
                if (trsfParent != null)
                    trsfParent.lChildren.Remove(this);
                trsfParent = value;
                if (value != null)
                    value.lChildren.Add(this);
                position = vPos;
                rotation = qRot;
                Vector3 vParentScale = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(vScale.x, vParentScale.x), Div(vScale.y, vParentScale.y), Div(vScale.z, vParentScale.z));
            }
        }

        static float Div(float _a, float _b)
        {
            return _b == 0 ? _a : _a / _b;
        }

        public Transform root
        {
            get { return trsfParent == null ? this : trsfParent.root; }
        }

        public int childCount
        {
            get { return lChildren.Count; }
        }

        /// <summary>
        /// An index out of range throws List's ArgumentOutOfRangeException here, not the
        /// UnityException that Unity raises for a bad child index.
        /// </summary>
        public Transform GetChild(int _iIndex)
        {
            return lChildren[_iIndex];
        }

        public Vector3 lossyScale
        {
            // Local scales are multiplied per axis and rotation is ignored. With a rotated child
            // under a non-uniformly scaled parent, this value and TransformPoint built on it
            // differ from Unity, whose matrices also carry the resulting shear.
            get { return trsfParent == null ? localScale : Vector3.Scale(trsfParent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return trsfParent == null ? localPosition : trsfParent.TransformPoint(localPosition); }
            set { localPosition = trsfParent == null ? value : trsfParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return trsfParent == null ? localRotation : trsfParent.rotation * localRotation; }
            set { localRotation = trsfParent == null ? value : Quaternion.Inverse(trsfParent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 _vLocal)
        {
            return position + rotation * Vector3.Scale(lossyScale, _vLocal);
        }

        public Vector3 InverseTransformPoint(Vector3 _vWorld)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (_vWorld - position);
            Vector3 vScale = lossyScale;
            return new Vector3(Div(v.x, vScale.x), Div(v.y, vScale.y), Div(v.z, vScale.z));
        }

        public void LookAt(Vector3 _vTarget)
        {
            rotation = Quaternion.LookRotation(_vTarget - position, Vector3.up);
        }
    }
}
