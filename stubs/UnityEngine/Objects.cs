// A stand-in for the Unity engine, no part of the game: the objects, components and scripts that the
// game's scripts use, with just the members that they call.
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

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // A deep copy of the original, its children and its components with their fields, put in the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            original.transform.children.ForEach(child => Copy(child.gameObject, copy.transform));
            return copy;
        }

        /// <summary>
        /// Destroy acts at once here, leaving the scene within the call, unlike Unity, which
        /// destroys after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.Scene.Remove(gameObject);
                gameObject.transform.children.ForEach(child => Destroy(child.gameObject));
            }
        }

        internal object Clone() => MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// An undefined tag gives null here, where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene.FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(o => o.tag == tag).ToArray();

        // Calls the method of that name on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A name no script has is skipped silently; Unity's SendMessage logs an error by
            // default when nothing receives it.
            components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field: moving a transform leaves its children where they were,
        /// unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        // The scripts only move in world space.
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Routine { owner = this, steps = routine });

        internal void Call(string method, object value = null)
        {
            if (!gameObject.destroyed)
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Light : Behaviour
    {
        public float intensity;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed 800 by 600 screen, where Unity reports the real pixel size.
        /// </summary>
        public float pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
