// A stand-in for the Unity engine: the base of every engine object, with Instantiate, Destroy and
// FindObjectsOfType as Unity's behave.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of game objects, components and materials.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Clones the whole hierarchy under parent, keeping the original's local position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unlike Unity, whose clone receives only serialized fields (public or marked
            // SerializeField, of serializable types) and leaves the rest at their defaults, this
            // stub copies every instance field from the component's own type up to Component.
            // Private and unserializable fields are copied too, and so are dictionaries, which
            // Unity does not serialize.
            Dictionary<object, object> clones = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Shell(original, clones);

            foreach (KeyValuePair<object, object> pair in clones)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, clones);
                }
            }

            clone.transform.parentTransform = null;
            clone.transform.Attach(parent);

            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = Instantiate(original, parent);

            clone.transform.position = position;
            clone.transform.rotation = rotation;

            return clone;
        }

        /// <summary>
        /// Removes the object and its children at the end of the frame that is t seconds away.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Engine.clock + t));
        }

        /// <summary>
        /// Every component of type T on an active object.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.Active<T>().ToArray();
        }

        static GameObject Shell(GameObject original, Dictionary<object, object> clones)
        {
            GameObject clone = new GameObject(original.name);

            clone.tag = original.tag;
            clone.active = original.active;
            clones[original] = clone;
            clones[original.transform] = clone.transform;

            for (int i = 1; i < original.components.Count; i++)
            {
                Component component = (Component)Activator.CreateInstance(original.components[i].GetType());

                component.gameObject = clone;
                clone.components.Add(component);
                clones[original.components[i]] = component;
            }

            foreach (Transform child in original.transform.children)
            {
                Shell(child.gameObject, clones);
            }

            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> clones)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(target, Map(field.GetValue(source), clones));
                }
            }
        }

        /// <summary>
        /// Points references inside the original at the clone's objects and copies collections.
        /// </summary>
        static object Map(object value, Dictionary<object, object> clones)
        {
            if (value == null)
            {
                return null;
            }

            if (clones.TryGetValue(value, out object clone))
            {
                return clone;
            }

            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);

                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), clones), i);
                }

                return copy;
            }

            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());

                foreach (object item in list)
                {
                    copy.Add(Map(item, clones));
                }

                return copy;
            }

            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());

                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = Map(entry.Value, clones);
                }

                return copy;
            }

            return value;
        }
    }
}
