// Stand-in for the Unity engine (the engine itself is not rebuilt): objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the whole hierarchy of original, active, at the given place and turn; the copy's
        /// fields that point into the original hierarchy point at the copy's own objects.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var root = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(root, null, map);
            copy.name = root.name + "(Clone)";
            // Unity's copy keeps the original's active state; this stub always activates the root
            // of the copy, which is how the inactive prefabs come to life.
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<MonoBehaviour>())
                foreach (var field in component.GetType().GetFields(Engine.members))
                    if (field.GetValue(component) is Object target && map.TryGetValue(target, out var own))
                        field.SetValue(component, own);
            return (T)map[original];
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = copy;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components)
            {
                var own = component.Copy();
                own.gameObject = copy;
                copy.components.Add(own);
                map[component] = own;
            }
            foreach (var child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Takes effect at once and sends no OnDisable or OnDestroy; Unity destroys at the end of
        /// the frame and sends both.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            foreach (var o in obj.Hierarchy().ToList())
            {
                o.destroyed = true;
                o.StopRoutines();
                Engine.objects.Remove(o);
            }
            obj.transform.parent = null;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Components<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, visible;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Also searches inactive objects, unlike Unity's default, which returns only components on
        /// active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Hierarchy().SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
        public static GameObject Find(string name) => Engine.Active().Find(o => o.name == name);

        /// <summary>Deactivating stops the hierarchy's routines and hides it; activating calls OnEnable.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            foreach (var o in Hierarchy().ToList())
                if (!value)
                {
                    o.visible = false;
                    o.StopRoutines();
                }
                else if (o.activeInHierarchy)
                    foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => s.awake).ToList())
                        Engine.Call(script, "OnEnable");
        }

        /// <summary>This object and all below it, depth first.</summary>
        internal IEnumerable<GameObject> Hierarchy() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));

        internal void StopRoutines()
        {
            foreach (var script in components.OfType<MonoBehaviour>()) script.routines.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this here calls neither OnEnable nor OnDisable, which Unity does when a
        /// behaviour is toggled.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>Position and turn, kept relative to the parent.</summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get;
            set
            {
                field?.children.Remove(this);
                field = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public IEnumerator body;
            public string name;
            public double resumeAt;
            public int frame;
        }

        internal List<Routine> routines = new List<Routine>();
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Run(routine, null);
        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public void StartCoroutine(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, Engine.members);
            Run((IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);
        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.body == routine);

        void Run(IEnumerator body, string name)
        {
            var routine = new Routine { body = body, name = name };
            routines.Add(routine);
            Resume(routine);
        }

        /// <summary>Runs the routine up to its next yield: WaitForSeconds waits that long, anything else a frame.</summary>
        internal void Resume(Routine routine)
        {
            bool more = false;
            try { more = routine.body.MoveNext(); }
            catch (Exception e) { Engine.Report(this, e); }
            if (!more) { routines.Remove(routine); return; }
            routine.frame = Engine.frameCount;
            routine.resumeAt = Engine.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.routines = new List<Routine>();
            return copy;
        }
    }
}
