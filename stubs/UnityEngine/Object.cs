// Stand-in for Unity's Object: names, the registry of live objects, Instantiate, Destroy and "fake null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Live GameObjects and components in creation order; destroyed ones are swept each frame.
        /// </summary>
        internal static List<Object> _live = new List<Object>();

        [NonSerialized]
        internal bool _destroyed;

        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            if ((object)y == null)
                return (object)x == null || x._destroyed;
            if ((object)x == null)
                return y._destroyed;
            return (object)x == (object)y;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Active objects or components of type T, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in _live)
            {
                GameObject go = o is Component c ? c.gameObject : (GameObject)o;
                if (o is T t && !o._destroyed && go.activeInHierarchy)
                    found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>
        /// GameObject: OnDisable and OnDestroy for it and its children; a component: just it.
        /// Happens at once (Unity waits for the end of the frame).
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
                go.Kill();
            else if (obj is Component c)
                c.Kill();
            obj._destroyed = true;
        }

        internal static void DestroyAll()
        {
            foreach (Object o in _live.ToArray())
            {
                if (o is GameObject go && go.transform._parent is null)
                    Destroy(go);
            }
            _live.RemoveAll(o => o._destroyed);
        }

        /// <summary>
        /// Clones the GameObject (or the component's GameObject) with its children and components.
        /// Fields are copied; references into the cloned hierarchy point at the clones, and arrays
        /// and lists are copied the same way. The clone is active when the original's activeSelf is.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Clone(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component))
                    continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute)))
                            f.SetValue(pair.Value, Redirect(f.GetValue(pair.Key), map));
                    }
                }
            }
            clone.name = source.name + "(Clone)";
            if (parent == null)
                clone.transform.localPosition = source.transform.position;
            else
                clone.transform.SetParent(parent, false);
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, source.transform.GetType());
            clone._activeSelf = false;
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source._components)
            {
                if (c != source.transform)
                    map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject g = Clone(child.gameObject, map);
                g.transform.SetParent(clone.transform, false);
                g._activeSelf = child.gameObject._activeSelf;
            }
            return clone;
        }

        private static object Redirect(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object clone) ? clone : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Redirect(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Redirect(item, map));
                return copy;
            }
            return value;
        }
    }
}
