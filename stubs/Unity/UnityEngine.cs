// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the scripts,
// example/ and tests/ call, doing what the engine does for them, with no scene, renderer or frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes the object out of the scene: off its parent
        public static void Destroy(GameObject obj)
        {
            obj.transform.SetParent(null);
        }

        // Copies the object with its children and components under parent; references inside the copy point at the copies
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object value_copy))
                        {
                            field.SetValue(component, value_copy);
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Where(component => component != original.transform))
            {
                Component component_copy = (Component)component.MemberwiseClone();
                copy.components.Add(component_copy);
                copies[component] = component_copy;
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, of any access, on each component that has one
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList())
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        private Transform parent;
        private List<Transform> children = new List<Transform>();

        public Transform Find(string child_name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == child_name);
        }

        public void SetParent(Transform new_parent)
        {
            parent?.children.Remove(this);
            parent = new_parent;
            new_parent?.children.Add(this);
        }

        // The children as they stand now, so that a loop may destroy them
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end; what it waits for is done when it is yielded
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color red => new Color { r = 1f, a = 1f };
        public static Color green => new Color { g = 1f, a = 1f };
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Floor(float f)
        {
            return MathF.Floor(f);
        }

        public static float Sqrt(float f)
        {
            return MathF.Sqrt(f);
        }
    }

    // Keeps its keys between launches, in a plain file in the user's config folder, as Unity does on Linux
    public static class PlayerPrefs
    {
        private static string path => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Cascadia_Empowered_Calc", "prefs");

        private static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadLines(path).ToDictionary(line => line.Substring(0, line.LastIndexOf('=')), line => line.Substring(line.LastIndexOf('=') + 1)) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }

        public static void DeleteAll()
        {
            File.Delete(path);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Reads Assets/Resources/<path>.csv, .txt or .json under the working folder, the Unity project folder, as in the editor
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = new[] { ".csv", ".txt", ".json" }.Select(extension => Path.Combine("Assets", "Resources", path + extension)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }
}
