// Stand-in for the Unity engine: objects, components and scripts, with the messages and
// coroutines that Unity gives them. Only what the game's scripts and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>
        /// Destroys at once, and only a GameObject, since any other object fails the cast; Unity
        /// destroys any object, at the end of the frame.
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            ((GameObject)obj).Destroy();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        /// <summary>
        /// Any string can be set here; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Refresh();
        }

        // Sends OnEnable or OnDisable (and a first Awake) to the scripts here and below.
        internal void Refresh()
        {
            if (PlayerLoop.loading)
                return;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                script.Sync();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!PlayerLoop.loading && component is MonoBehaviour)
                ((MonoBehaviour)component).Sync();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// A message no script receives is dropped silently here; Unity's default for this call
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                script.Send(methodName, value);
        }

        internal void Destroy()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Destroy();
            foreach (Component component in components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).Sync();
            }
            transform.parent = null;
            all.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (!PlayerLoop.loading && this is MonoBehaviour)
                    ((MonoBehaviour)this).Sync();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool awoken;
        internal bool live;
        internal bool started;

        // Brings the script in line with its object: Awake once, then OnEnable or OnDisable.
        internal void Sync()
        {
            bool active = !destroyed && gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (active && enabled && !destroyed && !live)
            {
                live = true;
                Send("OnEnable");
            }
            else if ((!active || !enabled) && live)
            {
                live = false;
                Send("OnDisable");
            }
            if (!active)
                StopAllCoroutines();
        }

        internal void Send(string methodName, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), methodName), out method))
            {
                method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), methodName)] = method;
            }
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Call { script = this, methodName = methodName, due = Time.clock + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in PlayerLoop.coroutines.Where(c => c.routine == routine).ToArray())
                coroutine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in PlayerLoop.coroutines.Where(c => c.owner == this).ToArray())
                coroutine.Stop();
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
        internal bool stopped;

        // Runs the routine up to its next yield; a WaitForSeconds sets when it goes on.
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Stop();
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, such as a nested coroutine, waits no
            // time here; Unity waits for a yielded coroutine to finish.
            due = Time.clock + (wait != null ? wait.seconds : 0);
        }

        internal void Stop()
        {
            stopped = true;
            PlayerLoop.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
