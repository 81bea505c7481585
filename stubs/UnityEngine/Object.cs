// Stand-in for the Unity engine (not the engine): objects, components and the messages the scripts
// rely on, with only the members that the scripts and host/ call. See ../../README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Like the engine's Object, a destroyed object tests as false.
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.name = source.name + "(Clone)";
            Engine.Activate(copy, true);
            if (original is GameObject)
            {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unlike Unity, which finishes destroying an object only after the current frame's
        /// updates, this stub deactivates, unparents and removes a GameObject, or detaches a
        /// component, at once, so the object tests as false on the very next line.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject g)
            {
                Engine.Activate(g, false);
                if (g.transform.parent != null)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
                g.Remove();
                return;
            }
            Component c = (Component)obj;
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                Engine.Enable(b, false);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.destroyAt.Add(new KeyValuePair<Object, double>(obj, Time.clock + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.objects)
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        // A UI object is made with typeof(RectTransform) among its types, as in the engine.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            foreach (Type type in types)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (was)
            {
                Engine.Activate(this, false);
            }
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this, true);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && !Engine.loading)
            {
                Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            if (found == null && transform.parent != null)
            {
                return transform.parent.gameObject.GetComponentInParent<T>();
            }
            return found;
        }

        // Calls the named method, public or private, on each behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }

        /// <summary>
        /// The name must match as a whole here, while Unity also reads a name with slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag with no match gives null in this stub, unlike Unity, which throws when the tag is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = (GameObject)Copy();
            Engine.objects.Add(copy);
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is Behaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(k);
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = null;
            copy.transform.SetParent(parent);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool changed = isEnabled != value;
                isEnabled = value;
                if (changed && awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Positions are world positions, so a new parent keeps the object where it is.
        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;

        // Bottom-left, top-left, top-right, bottom-right, around position as the centre.
        public void GetWorldCorners(Vector3[] corners)
        {
            // Unity places the corners by the rect's pivot and the transform's rotation and scale,
            // while this stub ignores rect.x, rect.y, rotation and scale and uses only width and
            // height.
            float w = rect.width / 2, h = rect.height / 2;
            corners[0] = new Vector3(position.x - w, position.y - h, position.z);
            corners[1] = new Vector3(position.x - w, position.y + h, position.z);
            corners[2] = new Vector3(position.x + w, position.y + h, position.z);
            corners[3] = new Vector3(position.x + w, position.y - h, position.z);
        }
    }
}
