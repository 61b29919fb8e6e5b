// A stand-in for the Unity engine, not the engine: objects, components, behaviours and transforms,
// with the messages, activation rules, copying and destroying that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object counts as null, as in Unity.</summary>
        public static implicit operator bool(Object value) => !ReferenceEquals(value, null) && !value.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in parentheses after the name.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original is GameObject gameObject)
                return Cloner.Clone(gameObject);
            // Returns the copy's first component of that type, so with several components of one
            // type this need not be the copy of the one passed in, as Unity's result would be.
            if (original is Component component)
                return Cloner.Clone(component.gameObject).GetComponent(component.GetType());
            // Any other kind of Object, such as a ScriptableObject, throws here, though Unity can
            // instantiate it.
            throw new NotSupportedException("Instantiate of " + original?.GetType().Name);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.destroyQueue.Add(obj);
        }

        /// <summary>Takes effect at the end of the frame in which that much game time has passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj)
                Engine.timedDestroys.Add((obj, Engine.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject)
                gameObject.transform.root.gameObject.scene = Engine.KeptScene;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            scene = Engine.activeScene;
            Engine.objects.Add(this);
            // Every game object here gets a RectTransform as its transform, whereas a new
            // GameObject in Unity gets a plain Transform.
            AddComponent(typeof(RectTransform));
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component))
                    return component;
            return null;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Cloner.Create(type);
            Cloner.FillEmpty(component, 0);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour)
                Engine.Refresh(this, false);
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        // Stored negated so that a component made without its constructor starts enabled.
        internal bool disabled;

        public bool enabled
        {
            get => !disabled;
            set
            {
                if (disabled != value)
                    return;
                disabled = !value;
                if (this is MonoBehaviour && owner != null)
                    Engine.Refresh(owner, false);
            }
        }

        public bool isActiveAndEnabled => enabled && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
                coroutine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == (object)this && coroutine.routine == routine)
                    coroutine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == (object)this)
                    coroutine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, frame = Engine.NextFrame });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double wakeAt;
        internal int wakeFrame;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private List<Transform> children;
        private Vector3 local;
        private Vector3 scale;
        private bool scaleSet;
        private Quaternion rotationValue;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scaleSet ? scale : Vector3.one; set { scale = value; scaleSet = true; } }
        /// <summary>
        /// Kept exactly as set and not combined with the parents' rotations, whereas Unity's
        /// rotation is the world rotation.
        /// </summary>
        public Quaternion rotation { get => rotationValue; set => rotationValue = value; }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>World position through the parents' positions and scales; rotation is not applied.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local);
            set => local = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale);
        }

        /// <summary>Keeps the world position and scale, as Unity's default does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                (newParent.children ??= new List<Transform>()).Add(this);
            position = worldPosition;
            localScale = newParent == null ? worldScale : Vector3.Unscale(worldScale, newParent.lossyScale);
            Engine.Refresh(gameObject);
        }

        /// <summary>
        /// Matches only a direct child's exact name; Unity's Find also takes a path through
        /// descendants separated by '/'.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in this)
                if (child.name == n)
                    return child;
            return null;
        }

        public IEnumerator GetEnumerator() => (children == null ? new List<Transform>() : new List<Transform>(children)).GetEnumerator();

        internal void CopyFrom(Transform other)
        {
            local = other.local;
            scale = other.scale;
            scaleSet = other.scaleSet;
            rotationValue = other.rotationValue;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// Makes components as Unity does (with the parameterless constructor where there is one) and
    /// copies hierarchies with their serialized fields for Instantiate.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static object Create(Type type)
        {
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(Fields))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsNotSerialized)
                        yield return field;
        }

        static bool IsSerializableClass(Type type) =>
            type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>Gives null serialized lists, arrays, strings and serializable classes empty values.</summary>
        internal static void FillEmpty(object target, int depth)
        {
            if (depth > 7)
                return;
            foreach (FieldInfo field in Serialized(target.GetType()))
            {
                if (field.GetValue(target) != null)
                    continue;
                Type type = field.FieldType;
                object value = null;
                if (type == typeof(string))
                    value = string.Empty;
                else if (type.IsArray)
                    value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    value = Activator.CreateInstance(type);
                else if (IsSerializableClass(type) && !type.IsAbstract)
                {
                    value = Create(type);
                    FillEmpty(value, depth + 1);
                }
                if (value != null)
                    field.SetValue(target, value);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.Hold();
            try
            {
                GameObject copy = CopyTree(original, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        foreach (FieldInfo field in Serialized(from.GetType()))
                            field.SetValue(pair.Value, Copy(field.GetValue(from), map));
                return copy;
            }
            finally
            {
                Engine.Release();
            }
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.CopyFrom(original.transform);
            if (original.transform is RectTransform from && copy.transform is RectTransform to)
            {
                to.sizeDelta = from.sizeDelta;
                to.anchoredPosition = from.anchoredPosition;
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component made = (Component)Create(component.GetType());
                made.owner = copy;
                if (made is Behaviour behaviour)
                    behaviour.disabled = ((Behaviour)component).disabled;
                copy.components.Add(made);
                map[component] = made;
            }
            Engine.Refresh(copy, false);
            foreach (Transform child in original.transform)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                Vector3 childLocal = childCopy.localPosition, childScale = childCopy.localScale;
                childCopy.SetParent(copy.transform);
                childCopy.localPosition = childLocal;
                childCopy.localScale = childScale;
            }
            return copy;
        }

        /// <summary>Lists, arrays and serializable values are copied deeply; references into the copied hierarchy point at the copies.</summary>
        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                case string _:
                    return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(Copy(item, map));
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
                return value;
            // A field holding an instance of a class without [Serializable] keeps the very same
            // object in the copy, whereas Unity does not serialize such a field, so its clone
            // keeps what its own construction gives.
            if (!type.IsValueType && !IsSerializableClass(type))
                return value;
            object result = type.IsValueType ? value : Create(type);
            foreach (FieldInfo field in Serialized(type))
                field.SetValue(result, Copy(field.GetValue(value), map));
            return result;
        }
    }
}
