// Plain stand-in for the Unity engine (namespace UnityEngine): Instantiate's copy of a hierarchy,
// copying fields as Unity serializes them and pointing references into the copy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object skip = new object();

        public static Object Clone(Object _original)
        {
            GameObject goSource = _original is Component ? ((Component)_original).gameObject : (GameObject)_original;
            Dictionary<object, object> dMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject goClone = CloneTree(goSource, null, dMap);
            goClone.name = goSource.name + "(Clone)";
            goClone.transform.localPosition = goSource.transform.position;
            goClone.transform.localRotation = goSource.transform.rotation;
            foreach (KeyValuePair<object, object> pair in dMap.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, dMap, 0);
            if (goClone.activeInHierarchy && goClone.InScene)
                Engine.Awaken(goClone.HierarchyActive());
            return (Object)dMap[_original];
        }

        static GameObject CloneTree(GameObject _goSource, Transform _trsfParent, Dictionary<object, object> _dMap)
        {
            GameObject go = new GameObject(_goSource.name) { tag = _goSource.tag, layer = _goSource.layer };
            go.bActiveSelf = _goSource.bActiveSelf;
            _dMap[_goSource] = go;
            _dMap[_goSource.transform] = go.transform;
            go.transform.trsfParent = _trsfParent;
            if (_trsfParent != null)
                _trsfParent.lChildren.Add(go.transform);
            go.transform.localPosition = _goSource.transform.localPosition;
            go.transform.localRotation = _goSource.transform.localRotation;
            go.transform.localScale = _goSource.transform.localScale;
            foreach (Component c in _goSource.lComponents.Skip(1))
            {
                Component cNew = (Component)Activator.CreateInstance(c.GetType(), true);
                cNew.go = go;
                if (c is Behaviour)
                    ((Behaviour)cNew).bEnabled = ((Behaviour)c).bEnabled;
                go.lComponents.Add(cNew);
                _dMap[c] = cNew;
            }
            foreach (Transform trsfChild in _goSource.transform.lChildren)
                CloneTree(trsfChild.gameObject, go.transform, _dMap);
            return go;
        }

        static void CopyFields(object _source, object _target, Dictionary<object, object> _dMap, int _iDepth)
        {
            for (Type t = _source.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsInitOnly || fi.IsNotSerialized || !(fi.IsPublic || fi.IsDefined(typeof(SerializeField))))
                        continue;
                    object value = CopyValue(fi.GetValue(_source), fi.FieldType, _dMap, _iDepth);
                    if (value != skip)
                        fi.SetValue(_target, value);
                }
            }
        }

        static object CopyValue(object _value, Type _type, Dictionary<object, object> _dMap, int _iDepth)
        {
            if (typeof(Delegate).IsAssignableFrom(_type) || _iDepth > 7)
                return skip;
            // A null field stays null in the copy, whereas Unity's serializer gives the copy an
            // empty array or list, or a new instance of a serializable class.
            if (_value == null)
                return null;
            if (_value is Object)
            {
                object mapped;
                return _dMap.TryGetValue(_value, out mapped) ? mapped : _value;
            }
            if (_type.IsPrimitive || _type.IsEnum || _value is string)
                return _value;
            if (_type.IsArray)
            {
                Array tSource = (Array)_value;
                Array tCopy = Array.CreateInstance(_type.GetElementType(), tSource.Length);
                for (int i = 0; i < tSource.Length; i++)
                {
                    object item = CopyValue(tSource.GetValue(i), _type.GetElementType(), _dMap, _iDepth + 1);
                    tCopy.SetValue(item == skip ? null : item, i);
                }
                return tCopy;
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList lCopy = (IList)Activator.CreateInstance(_type);
                foreach (object item in (IList)_value)
                {
                    object itemCopy = CopyValue(item, _type.GetGenericArguments()[0], _dMap, _iDepth + 1);
                    lCopy.Add(itemCopy == skip ? null : itemCopy);
                }
                return lCopy;
            }
            if (_type.IsDefined(typeof(SerializableAttribute), false) && (_type.Namespace == null || !_type.Namespace.StartsWith("System")))
            {
                object copy = _type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(_type, true) : RuntimeHelpers.GetUninitializedObject(_type);
                CopyFields(_value, copy, _dMap, _iDepth + 1);
                return copy;
            }
            return skip;
        }
    }
}
