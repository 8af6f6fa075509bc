// A plain stand-in for the Unity engine, not Unity itself: objects, components, behaviours and transforms.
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

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, unlike Unity, whose ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here and in the overload below: a component throws
            // InvalidCastException in this stub. Unity instead clones the component's whole
            // GameObject and returns the copied component.
            Transform t = ((GameObject)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>
        /// Copies a GameObject with its children and components; references inside the copied
        /// hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy((GameObject)(Object)original, map);
            copy.name += "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is Object[] array)
                        {
                            array = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array[i] is object item && map.TryGetValue(item, out object copied))
                                    array[i] = (Object)copied;
                            field.SetValue(c, array);
                        }
                        else if (value is Object o && map.TryGetValue(o, out object mapped))
                            field.SetValue(c, mapped);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(GameObject.Tree(copy), false);
            return copy as T;
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the step; a GameObject goes with its children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.doomed.Add(obj);
        }

        /// <summary>
        /// A component throws InvalidCastException here, unlike Unity, which keeps a component's
        /// GameObject when given the component.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Sends OnEnable (Awake first, the first time) or OnDisable to the behaviours below.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value)
                Engine.Awaken(Tree(this), true);
            else
                foreach (MonoBehaviour b in Tree(this).Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                    Engine.Call(b, "OnDisable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Neither Awake nor OnEnable runs here, unlike Unity, which calls them at once when
            // the GameObject is active.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.ToArray().SelectMany(t => Tree(t.gameObject)));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.Schedule(new Engine.Timer(this, time, 0, methodName)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(new Engine.Timer(this, time, repeatRate, methodName)); }

        /// <summary>
        /// Runs the routine up to its first yield; it goes on after each WaitForSeconds, or next step.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Schedule(new Engine.Timer(this, routine)); }
    }

    /// <summary>
    /// Keeps world values: moving or turning a parent does not move its children.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// A parent that would make a loop is refused.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                for (Transform t = value; t != null; t = t.parent)
                    if (t == this)
                        return;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Scales by this transform's own localScale only, while Unity also applies the scale
            // of every parent.
            return position + rotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { rotation *= Quaternion.Euler(xAngle, yAngle, zAngle); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get { return Engine.steps * Engine.StepTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>
        /// The prefab that the host registered under path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored, unlike Unity, which returns only an asset of that type
            // and null otherwise.
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }
}
