// Stand-in for Unity: objects, components, their messages and coroutines, as Host runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Only GameObjects are copied; the copy's components keep their fields as they are.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // A field that points at the source or its components still points there in the copy,
            // and children are not copied. Unity points such fields at the copy and copies the
            // children.
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.SetActive(false);
            copy.transform.position = position;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awake = clone.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(true);
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            double due = Time.now + t;
            if (!Host.destroys.TryGetValue(obj, out double earlier) || due < earlier)
            {
                Host.destroys[obj] = due;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        internal virtual void Remove() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf)
            {
                c.Wake();
            }
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                components.ToList().ForEach(c => c.Wake());
                return;
            }
            // No OnDisable is sent here, unlike Unity.
            End();
        }

        // Its coroutines stop and its contacts end.
        void End()
        {
            Coroutine.running.RemoveAll(r => r.owner.gameObject == this);
            Physics2D.Leave(this);
        }

        internal override void Remove()
        {
            if (destroyed)
            {
                return;
            }
            // No OnDisable or OnDestroy is sent, unlike Unity.
            base.Remove();
            all.Remove(this);
            End();
            components.ForEach(c => c.destroyed = true);
            all.Where(g => g.transform.parent == transform).ToList().ForEach(g => g.Remove());
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awake;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal virtual bool On => true;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (On)
            {
                Send("OnEnable");
            }
        }

        // Calls the script's method of that name, private or not; what it throws is logged.
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
            Coroutine.running.RemoveAll(r => r.owner == this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                bool waking = value && !on && gameObject.activeSelf;
                // Disabling sends no OnDisable, unlike Unity.
                on = value;
                if (waking)
                {
                    Send("OnEnable");
                }
            }
        }

        internal override bool On => on;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts even on an inactive object, where Unity refuses with an error.
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Coroutine.running.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() => Coroutine.running.RemoveAll(r => r.owner == this);
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        int frame;
        double wake;

        // Runs up to the next yield: null waits for the next frame, WaitForSeconds for scaled time.
        internal void Step()
        {
            frame = Host.frame;
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
            // Any yielded value other than WaitForSeconds waits one frame, a yielded coroutine or
            // enumerator included, which Unity would wait out.
            wake = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            if (!more)
            {
                running.Remove(this);
            }
        }

        internal static void Resume()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (running.Contains(c) && c.frame < Host.frame && Time.now >= c.wake - 1e-4)
                {
                    c.Step();
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Assigning parent keeps localPosition, so the world position moves; Unity's parent setter
        /// keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}
