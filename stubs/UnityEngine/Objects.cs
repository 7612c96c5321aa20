// Engine stand-in: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; } = "";

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Engine.Clone(go);
            if (original is Component c)
            {
                GameObject clone = Engine.Clone(c.gameObject);
                return clone.components[c.gameObject.components.IndexOf(c)];
            }
            // Any Object that is neither a game object nor a component, such as a
            // ScriptableObject, throws here in this stub, unlike Unity, which copies it.
            throw new ArgumentException("The Object you want to instantiate is null.");
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }

        /// <summary>
        /// Only components are searched in this stub, so asking for GameObject gives an empty
        /// array, unlike Unity, which returns game objects too.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) => Engine.Active()
            .SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.pendingDestroys.Add((obj, Time.time + t));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            Engine.Track(this);
            AddComponent(typeof(Transform));
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => !c.destroyed && c is T) as T;

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive) where T : class
        {
            if (!includeInactive && !activeSelf) return;
            list.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Light light => GetComponent<Light>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Collider collider => GetComponent<Collider>();

        public bool active { get => activeSelf; set => activeSelf = value; }
        public void SetActive(bool value) => activeSelf = value;

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(c, methodName, value);
        }

        /// <summary>
        /// Names are matched whole in this stub, so a path such as parent/child finds nothing,
        /// unlike Unity, which walks the path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Active().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public new string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Renderer renderer => go.renderer;
        public Animation animation => go.animation;
        public AudioSource audio => go.audio;
        public Camera camera => go.camera;
        public Light light => go.light;
        public ParticleEmitter particleEmitter => go.particleEmitter;
        public Collider collider => go.collider;
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
        public override string ToString() => go.name + " (" + GetType().FullName + ")";

        // What the engine itself does when the component wakes (scripts get their Awake message).
        internal virtual void EngineAwake() { }

        // A copy for Instantiate; components that hold lists or tables copy them here.
        internal virtual Component CloneComponent() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public bool useGUILayout = true;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public bool IsInvoking() => Engine.invokes.Any(i => i.target == this);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Method(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.Step(co);
            return co;
        }

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // The new instance is named after its type in this stub, unlike Unity, which leaves
            // its name empty.
            var o = (ScriptableObject)Activator.CreateInstance(type);
            o.name = type.Name;
            return o;
        }
    }

    public class Transform : Component
    {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        Transform par;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => par;
            // Reparenting keeps the world position and rotation but not the world scale in this
            // stub, unlike Unity, which also adjusts the local scale to keep it.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                par?.children.Remove(this);
                par = value;
                par?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => lp = par == null ? value : par.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        /// <summary>
        /// There is no setter for up in this stub, unlike Unity, which lets up be assigned.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position, Vector3.up);
        public void Translate(Vector3 translation) => position += rotation * translation;

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.par)
                if (t == p) return true;
            return false;
        }

        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        internal override Component CloneComponent()
        {
            var t = (Transform)base.CloneComponent();
            t.children = new List<Transform>();
            t.par = null;
            return t;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal int frame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
