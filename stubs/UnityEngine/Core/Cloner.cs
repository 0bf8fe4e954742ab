// Stand-in for the engine's serializer as Instantiate uses it: a deep copy of a GameObject tree through its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Unity stops serializing nested objects this deep.
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // A new object with its field initializers run, like the engine makes scripts and serialized classes.
        internal static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // The fields Unity serializes: public or [SerializeField], not [NonSerialized], not static/readonly/const,
        // of a type it can serialize; declared on the type and its bases below the engine's own base classes.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    // The engine's own value types (Bounds, Rect, ...) keep their data in private fields.
                    bool engineValue = t.IsValueType && t.Assembly == typeof(Object).Assembly;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null && !engineValue)
                    {
                        continue;
                    }
                    if (!IsSerializableType(field.FieldType))
                    {
                        continue;
                    }
                    list.Add(field);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        // Types a serialized field can have: primitives, strings, enums, engine objects (by reference),
        // structs, [Serializable] classes, and one-dimensional arrays and Lists of those.
        internal static bool IsSerializableType(Type type)
        {
            if (IsListOrArray(type))
            {
                Type element = ElementType(type);
                return !IsListOrArray(element) && IsSerializableType(element);
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type.IsInterface)
            {
                return false;
            }
            if (type.IsValueType)
            {
                return !(type.Namespace != null && type.Namespace.StartsWith("System")) && !type.IsGenericType;
            }
            return IsSerializableClass(type);
        }

        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
                && !(type.Namespace != null && type.Namespace.StartsWith("System"));
        }

        internal static bool IsListOrArray(Type type)
        {
            return (type.IsArray && type.GetArrayRank() == 1) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        internal static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        /// <summary>
        /// Unity can instantiate any engine object, a ScriptableObject too, but this stub copies
        /// only GameObjects and components and returns null, after logging an error, for anything
        /// else.
        /// </summary>
        internal static object Instantiate(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
            {
                throw new ArgumentException("Instantiate needs a live object to copy.");
            }
            GameObject originalObject = original as GameObject;
            if (originalObject == null && original is Component)
            {
                originalObject = ((Component)original).gameObject;
            }
            if (originalObject == null)
            {
                Debug.LogError("The stand-in can only instantiate GameObjects and components: " + original.name);
                return null;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(originalObject, map);
            copy.name = originalObject.name + "(Clone)";

            // Fields are copied once every copy exists, so references inside the tree can point at the copies.
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (KeyValuePair<Object, Object> entry in map)
            {
                if (entry.Key is Component && !(entry.Key is Transform && !(entry.Key is RectTransform)))
                {
                    pairs.Add(new KeyValuePair<Component, Component>((Component)entry.Key, (Component)entry.Value));
                }
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                ISerializationCallbackReceiver receiver = pair.Key as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnBeforeSerialize();
                }
                CopyFields(pair.Key, pair.Value, map, 0);
                if (pair.Key is Behaviour)
                {
                    ((Behaviour)pair.Value).enabledFlag = ((Behaviour)pair.Key).enabledFlag;
                }
                receiver = pair.Value as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnAfterDeserialize();
                }
            }

            Transform copyTransform = copy.transform;
            Transform originalTransform = originalObject.transform;
            if (parent != null)
            {
                copyTransform.parentTransform = parent;
                parent.children.Add(copyTransform);
            }
            else
            {
                copyTransform.localPositionValue = originalTransform.position;
                copyTransform.localRotationValue = originalTransform.rotation;
            }

            // Now into the scene: Awake and OnEnable for the active part of the tree.
            if (parent != null && parent.gameObject.isAsset)
            {
                World.MarkAsAsset(copy);
            }
            copy.activeSelfFlag = originalObject.activeSelfFlag;
            if (copy.activeInHierarchy)
            {
                World.ActiveInHierarchyChanged(copy, true);
            }

            Object result;
            map.TryGetValue(original, out result);
            return result;
        }

        // New objects and components for the whole tree, held inactive so nothing is woken yet.
        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelfFlag = false;
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.hideFlags = original.hideFlags;
            if (original.transform is RectTransform)
            {
                copy.UseRectTransform();
            }
            Transform from = original.transform;
            Transform to = copy.transform;
            to.localPositionValue = from.localPositionValue;
            to.localRotationValue = from.localRotationValue;
            to.localScaleValue = from.localScaleValue;
            map[original] = copy;
            map[from] = to;

            for (int i = 1; i < original.components.Count; i++)
            {
                Component component = original.components[i];
                if (component.destroyed)
                {
                    continue;
                }
                Component componentCopy = (Component)CreateInstance(component.GetType());
                copy.AttachComponent(componentCopy);
                World.ComponentAdded(componentCopy);
                map[component] = componentCopy;
            }

            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.activeSelfFlag = child.gameObject.activeSelfFlag;
                childCopy.transform.parentTransform = to;
                to.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(to.GetType()))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), field.FieldType, map, depth));
            }
        }

        // Engine objects re-pointed into the copy when they are part of the tree; everything else copied by value.
        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object reference = value as Object;
                Object mapped;
                if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped))
                {
                    return mapped;
                }
                return value;
            }
            if (type == typeof(string))
            {
                return value ?? "";
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            // The stub returns a struct as a boxed copy of every field, serialized or not, and
            // engine object references inside it keep pointing at the originals. Unity's
            // serializer copies only the struct's serialized fields and re-points references into
            // the copied tree.
            if (type.IsValueType)
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array source = value as Array;
                Array array = Array.CreateInstance(element, source == null ? 0 : source.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(source.GetValue(i), element, map, depth + 1), i);
                }
                return array;
            }
            if (IsListOrArray(type))
            {
                Type element = ElementType(type);
                IList list = (IList)Activator.CreateInstance(type);
                if (value != null)
                {
                    foreach (object item in (IList)value)
                    {
                        list.Add(CopyValue(item, element, map, depth + 1));
                    }
                }
                return list;
            }
            // A [Serializable] class: a new object of the field's type (Unity keeps no subclass and no null here).
            object copy = CreateInstance(type);
            if (value != null)
            {
                ISerializationCallbackReceiver receiver = value as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnBeforeSerialize();
                }
                CopyFields(value, copy, map, depth + 1);
            }
            ISerializationCallbackReceiver copyReceiver = copy as ISerializationCallbackReceiver;
            if (copyReceiver != null)
            {
                copyReceiver.OnAfterDeserialize();
            }
            return copy;
        }
    }
}
