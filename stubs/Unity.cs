// Stand-in for the Unity engine, URP's Light2D and TextMeshPro, which cannot be had here:
// only the members that the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { }

    public class ScriptableObject : Object { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component { }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Unity types this velocity as Vector2.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider2D : Component
    {
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        /// <summary>
        /// Unity has no such list; its hierarchy goes through Transform.
        /// </summary>
        public readonly List<GameObject> children = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// A name that no component defines is skipped silently here, whereas Unity by default logs
        /// an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        public Color Evaluate(float time)
        {
            for (int i = 0; i < colorKeys.Length; i++)
            {
                if (time <= colorKeys[i].time)
                {
                    if (i == 0) return colorKeys[0].color;
                    GradientColorKey from = colorKeys[i - 1], to = colorKeys[i];
                    float t = (time - from.time) / (to.time - from.time);
                    return new Color(Mathf.Lerp(from.color.r, to.color.r, t), Mathf.Lerp(from.color.g, to.color.g, t),
                        Mathf.Lerp(from.color.b, to.color.b, t), Mathf.Lerp(from.color.a, to.color.a, t));
                }
            }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        /// <summary>
        /// A settable field here; in Unity it is a read-only property that the engine sets each
        /// frame.
        /// </summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error rather than to Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : MonoBehaviour
    {
        public Color color;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI { }
}
