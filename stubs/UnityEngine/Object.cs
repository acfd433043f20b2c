// Stand-in for the Unity engine (not on these machines, not rebuilt): objects, components and the
// order in which Unity calls a script's messages. EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave = 52 }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }
        internal bool destroyed;

        // Like Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a is null ? !b : b is null ? !a : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with its components and their field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            copy.SetActive(source.activeSelf);
            return copy;
        }

        /// <summary>
        /// Destruction here takes effect at once, whereas Unity delays it until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && go)
            {
                go.SetActive(false);
                go.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(go);
            }
            if (obj is not null)
            {
                obj.destroyed = true;
            }
        }

        /// <summary>Active objects only, else null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag is set that the project
        /// does not define.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            active = value;
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
            {
                behaviour.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as Behaviour)?.Refresh();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            // Makes a shallow copy of every field. Unity's Instantiate copies only serialized
            // fields and remaps references to the original's own objects onto the clone.
            var copy = (Component)MemberwiseClone();
            if (copy is Behaviour behaviour)
            {
                behaviour.awake = behaviour.live = behaviour.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Refresh(); }
        }

        /// <summary>Awake once on the first activation, then OnEnable or OnDisable as the state turns.</summary>
        internal void Refresh()
        {
            bool active = gameObject.activeSelf && !destroyed;
            if (active && !awake)
            {
                awake = true;
                Send("Awake");
            }
            if (live != (active && isEnabled))
            {
                live = !live;
                Send(live ? "OnEnable" : "OnDisable");
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
        internal void Send(string method, object argument = null)
        {
            var key = (GetType(), method);
            if (!messages.TryGetValue(key, out var info))
            {
                messages[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Resume(new EngineHost.Routine { owner = this, steps = routine });
        }

        public void StopAllCoroutines()
        {
            EngineHost.routines.RemoveAll(r => r.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
