// Stand-in for Unity's objects and scripts (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects live in the host's scene, scripts get their messages from Host's player loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;
        internal float destroy_at = -1f;

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which defers destruction to the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            obj.destroy_at = Time.time + t;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            if (obj is MonoBehaviour m) Host.Call(m, "OnDestroy");
            obj.destroyed = true;

            if (obj is GameObject go)
            {
                Host.objects.Remove(go);
                foreach (Component c in go.components.ToArray()) DestroyImmediate(c);
            }
            if (obj is Component comp)
            {
                comp.gameObject.components.Remove(comp);
            }
        }
    }

    // ___________________________________________________

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);

            if (c is MonoBehaviour m)
            {
                Host.scripts.Add(m);
                Host.Call(m, "Awake");
            }
            return c;
        }
    }

    // ___________________________________________________

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float until;

        /// <summary>
        /// The wait counts from construction here, while Unity counts from when the routine yields
        /// it, so a reused instance waits less.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }
}

// the namespaces that the scripts name
namespace UnityEngine.UI { internal class Namespace { } }
namespace UnityEngine.SocialPlatforms { internal class Namespace { } }
