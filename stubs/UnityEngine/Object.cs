// Stand-in for the Unity engine, written for this game: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return (object)a == b || IsNull(a) && IsNull(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Engine.doomed.Add((obj, Time.time + t));
            }
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            Destroy(obj, t);
        }

        // Like the engine, a null target throws.
        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here: a component as original throws
            // InvalidCastException, where Unity copies its object and returns the copy's
            // component.
            var source = (GameObject)(Object)original;
            return (T)(Object)Instantiate(source, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Engine.Clone((GameObject)(Object)original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = c.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(Engine.AllFields))
                    {
                        if (field.GetValue(c) is Object o && map.TryGetValue(o, out Object copy))
                        {
                            field.SetValue(c, copy);
                        }
                    }
                }
            }
            Engine.Activate(clone);
            return (T)(Object)clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab, kept;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            prefab = Engine.buildingPrefab;
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// No OnDisable is sent on deactivating, and reactivating sends OnEnable only to parts
        /// never awoken, where Unity sends both each time.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Activate(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Engine.Activate(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too, unlike Unity's default, which skips inactive
            // objects.
            return Engine.Tree(this).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(go => go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag nobody defined gives an empty array here, where Unity throws.
            return Engine.Live().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal Component Copy()
        {
            // Copies every field, private ones included, and shares any list or array with the
            // original, where Unity's Instantiate copies serialized fields only and gives the copy
            // its own lists.
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            // Keeps only the world position; Unity's parent setter also keeps world rotation and
            // scale.
            set
            {
                Vector3 p = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
            }
        }

        internal Transform root { get { return _parent == null ? this : _parent.root; } }
        internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal bool IsChildOf(Transform other)
        {
            return this == other || _parent != null && _parent.IsChildOf(other);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.parent = null;
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Later(methodName, time));
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }
}
