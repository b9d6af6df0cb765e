// Stand-in for the Unity engine: Object, the base of every engine object, with Unity's null
// semantics for destroyed objects, Instantiate (a deep copy of a GameObject) and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            // This stub destroys at once and calls no OnDisable or OnDestroy, unlike Unity, which
            // delays destruction until after the current Update loop and calls OnDestroy.
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) Destroy(go.transform.GetChild(i).gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParentLocal(null);
                Engine.objects.Remove(go);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Copies a GameObject with its children and components. Fields that point into the copied
        /// hierarchy are pointed at the copies; the root is named "X(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localRotation = t.localRotation;
                    copy.transform.localScale = t.localScale;
                    map[t] = copy.transform;
                }
                else
                {
                    // CloneFor starts from MemberwiseClone, so every field carries into the copy,
                    // private and unserialized ones included, where Unity copies only serialized
                    // fields.
                    map[c] = c.CloneFor(copy);
                }
            }
            if (parent != null) copy.transform.SetParentLocal(parent);
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array)
                    {
                        // Only fields holding a single object or an object array are pointed at
                        // copies; a List of objects keeps pointing at the originals in this stub,
                        // while Unity remaps serialized lists as well.
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] is Object e && map.TryGetValue(e, out Object m)) copied[i] = m;
                        f.SetValue(c, copied);
                    }
                }
        }
    }
}
