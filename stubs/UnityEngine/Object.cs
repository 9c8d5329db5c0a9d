// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. The scene is a plain list of GameObjects kept in memory; nothing
// is rendered. Destruction is immediate (Unity defers it to the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Root of every engine object. A destroyed object compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        private string _name = "";
        internal bool destroyed;
        internal bool dontDestroyOnLoad;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value ?? ""; }

        internal static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            return other is null ? destroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// GameObject: removes it, its children and their components from the scene (OnDestroy runs
        /// on components that had woken). Component: removes that component. Null does nothing.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyHierarchy();
            }
            else if (obj is Component c)
            {
                c.DestroyComponent();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// Copies a GameObject (or the GameObject of a Component, returning the copied component):
        /// the copy is named original.name + "(Clone)", is in the scene, active if the original
        /// was, and Awake runs on its components. Other objects are copied field by field.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return GameObject.CloneHierarchy(go, out _);
            }
            if (original is Component c)
            {
                GameObject.CloneHierarchy(c.gameObject, out Dictionary<Object, Object> map);
                return map[c];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Only marks the object: no scene is ever unloaded here.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (!(target is null))
            {
                target.dontDestroyOnLoad = true;
            }
        }

        /// <summary>The live components (or GameObjects) of type T on active objects in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T g)
                {
                    found.Add(g);
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    /// <summary>Compares engine objects by reference (ignoring the destroyed-equals-null rule).</summary>
    internal sealed class ReferenceComparer : IEqualityComparer<Object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();
        public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
        public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }

    public class GameObject : Object
    {
        /// <summary>Every live GameObject in the scene (roots and children), in creation order.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        private bool _activeSelf = true;

        public Transform transform { get; }

        /// <summary>Creates an active GameObject, with its Transform, in the scene.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene)
            {
                this.inScene = true;
                scene.Add(this);
            }
        }

        /// <summary>
        /// Stand-in only (not Unity API): creates a template GameObject outside the scene, as a
        /// prefab asset is. Find, FindObjectsOfType and the player loop skip it, Awake does not run
        /// on its components; Instantiate makes live copies of it. Children parented to it become
        /// part of the template.
        /// </summary>
        public static GameObject CreateTemplate(string name)
        {
            return new GameObject(name, false);
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>Active itself, all its parents active, in the scene and not destroyed.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !inScene || !_activeSelf)
                {
                    return false;
                }
                Transform p = transform.parentTransform;
                return p is null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            AwakeSubtree();
        }

        /// <summary>The first active GameObject in the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component type of that name (searched in every loaded assembly).</summary>
        public Component AddComponent(string className)
        {
            Type type = FindComponentType(className);
            if (type == null)
            {
                Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
                return null;
            }
            return AddComponent(type);
        }

        private static Type FindComponentType(string className)
        {
            Type byFullName = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                    {
                        continue;
                    }
                    if (t.Name == className)
                    {
                        return t;
                    }
                    if (byFullName == null && t.FullName == className)
                    {
                        byFullName = t;
                    }
                }
            }
            return byFullName;
        }

        private Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                component.awoken = true;
                Lifecycle.Call(component, "Awake");
            }
            return component;
        }

        /// <summary>The first component that is a T (class or interface), or null.</summary>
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

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the method of that name on every component of this object, whatever its access
        /// modifier. Exceptions it throws are logged; no receiver at all logs a warning.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && Lifecycle.SendTo(c, methodName, value))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- stand-in internals ----

        /// <summary>This object and all its descendants, parents before children.</summary>
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject>();
            CollectSubtree(list);
            return list;
        }

        private void CollectSubtree(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectSubtree(list);
            }
        }

        /// <summary>Runs Awake on components not yet woken, on every active object of the subtree.</summary>
        internal void AwakeSubtree()
        {
            foreach (GameObject go in Subtree())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.awoken && !c.destroyed && !go.destroyed && go.activeInHierarchy)
                    {
                        c.awoken = true;
                        Lifecycle.Call(c, "Awake");
                    }
                }
            }
        }

        internal void SetInScene(bool value)
        {
            foreach (GameObject go in Subtree())
            {
                if (go.inScene == value)
                {
                    continue;
                }
                go.inScene = value;
                if (value)
                {
                    scene.Add(go);
                }
                else
                {
                    scene.Remove(go);
                }
            }
        }

        internal void DestroyHierarchy()
        {
            List<GameObject> subtree = Subtree();
            Transform parent = transform.parentTransform;
            if (!(parent is null))
            {
                parent.children.Remove(transform);
                transform.parentTransform = null;
            }
            foreach (GameObject go in subtree)
            {
                scene.Remove(go);
            }
            foreach (GameObject go in subtree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awoken && !c.destroyed)
                    {
                        Lifecycle.Call(c, "OnDestroy");
                    }
                }
            }
            foreach (GameObject go in subtree)
            {
                go.inScene = false;
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
        }

        /// <summary>Destroys everything in the scene without calling any game method.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                go.inScene = false;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            scene.Clear();
        }

        /// <summary>The Instantiate copy: see Object.Instantiate. map holds original → copy.</summary>
        internal static GameObject CloneHierarchy(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            var copies = new List<GameObject>();
            GameObject root = CloneTree(original, null, map, copies);
            root.name = original.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    RepointFields(c, map);
                }
            }
            foreach (GameObject go in copies)
            {
                go.inScene = true;
                scene.Add(go);
            }
            root.AwakeSubtree();
            return root;
        }

        private static GameObject CloneTree(GameObject source, Transform parentCopy, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var go = new GameObject(source.name, false);
            go._activeSelf = source._activeSelf;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            if (!(parentCopy is null))
            {
                go.transform.parentTransform = parentCopy;
                parentCopy.children.Add(go.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = c.CloneComponent();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            copies.Add(go);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map, copies);
            }
            return go;
        }

        /// <summary>
        /// Fields of game (non-engine) types that point at an object of the original hierarchy are
        /// re-pointed at its copy; arrays and lists of engine objects are copied the same way.
        /// </summary>
        private static void RepointFields(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(copy, mapped);
                        }
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var newArray = (Array)array.Clone();
                        for (int i = 0; i < newArray.Length; i++)
                        {
                            if (newArray.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            {
                                newArray.SetValue(m, i);
                            }
                        }
                        f.SetValue(copy, newArray);
                    }
                    else if (value is IList list && value.GetType().IsGenericType
                             && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
                             && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        var newList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            newList.Add(item is Object e && map.TryGetValue(e, out Object m) ? m : item);
                        }
                        f.SetValue(copy, newList);
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject is null ? null : gameObject.transform; }
        }

        internal override string GetName()
        {
            return gameObject is null ? base.GetName() : gameObject.name;
        }

        internal override void SetName(string value)
        {
            if (gameObject is null)
            {
                base.SetName(value);
            }
            else
            {
                gameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject is null ? default(T) : gameObject.GetComponent<T>();
        }

        /// <summary>Calls the method on every component of this component's GameObject.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!(gameObject is null))
            {
                gameObject.SendMessage(methodName, value);
            }
        }

        /// <summary>The Instantiate copy of this component: every instance field copied shallowly.</summary>
        internal virtual Component CloneComponent()
        {
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            copy.dontDestroyOnLoad = false;
            copy.awoken = false;
            return copy;
        }

        internal void DestroyComponent()
        {
            if (this is Transform)
            {
                return; // a GameObject always keeps its Transform
            }
            if (!(gameObject is null))
            {
                gameObject.components.Remove(this);
            }
            if (awoken)
            {
                Lifecycle.Call(this, "OnDestroy");
            }
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool started;

        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled
        {
            get { return !destroyed && enabled && !(gameObject is null) && gameObject.activeInHierarchy; }
        }

        internal override Component CloneComponent()
        {
            var copy = (Behaviour)base.CloneComponent();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Parent/children and position. No rotation: position = parent's position + localPosition.
    /// Enumerating a Transform gives its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 p = parentTransform.position;
                    localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
                }
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Moves this object under p (null: to the root), keeping its world position. The object
        /// joins the scene or the template its new parent is in.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            Vector3 world = position;
            if (!(parentTransform is null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (!(p is null))
            {
                p.children.Add(this);
                gameObject.SetInScene(p.gameObject.inScene);
            }
            position = world;
            gameObject.AwakeSubtree();
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The child of that name; "a/b" looks b up under child a. Null when missing.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next is null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
