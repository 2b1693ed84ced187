// A plain stand-in for the Unity engine, which can't run here: objects, components, the scene and
// its frame, with only the members that the game's scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, only a GameObject is removed, and its children stay in the scene.
    /// </summary>
    public class Object
    {
        public string name;

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                Engine.Scene.Remove(go);
            }
        }

        // Calls a method by name, private or public, as Unity's messages do; nothing when there is none.
        internal static void Call(object target, string method, object arg)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        /// <summary>
        /// Unlike Unity's Find, which skips inactive objects, this also finds inactive ones.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour)
            {
                // Awake runs here even on an inactive object, which Unity defers until activation;
                // Start is never called.
                Call(c, "Awake", null);
                if (activeSelf) Call(c, "OnEnable", null);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Unlike Unity, children are left untouched, and disabled scripts get OnEnable and
            // OnDisable too.
            if (value == activeSelf) return;
            activeSelf = value;
            SendMessage(value ? "OnEnable" : "OnDisable");
        }

        public void SendMessage(string method, object value = null)
        {
            // No error is logged when nothing receives the message, unlike Unity's default.
            foreach (MonoBehaviour b in Behaviours) Call(b, method, value);
        }

        internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>().ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        N.Quaternion localRotation = N.Quaternion.Identity;

        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            Vector3 world = position;
            N.Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
            localRotation = N.Quaternion.Inverse(ParentRotation) * worldRotation;
        }

        N.Quaternion ParentRotation => parentTransform?.rotation ?? N.Quaternion.Identity;
        N.Quaternion rotation => ParentRotation * localRotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + (Vector3)N.Vector3.Transform(N.Vector3.Multiply(point, localScale), localRotation);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            return N.Vector3.Transform(local - localPosition, N.Quaternion.Inverse(localRotation)) / (N.Vector3)localScale;
        }

        public void Translate(Vector3 translation) => position += (Vector3)N.Vector3.Transform(translation, rotation);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            N.Quaternion look = N.Quaternion.CreateFromYawPitchRoll(
                System.MathF.Atan2(d.x, d.z), System.MathF.Atan2(-d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)), 0f);
            localRotation = N.Quaternion.Inverse(ParentRotation) * look;
        }
    }

    public static class Time
    {
        internal static int frames;
        public static float time => frames * deltaTime;
        /// <summary>
        /// Fixed here, where Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// A seed gives System.Random's numbers, not the sequence Unity would give.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public class SerializeField : System.Attribute { }

    /// <summary>The engine's own part: the scene, its frame and the pending Invokes.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> Invokes = new List<(float, MonoBehaviour, string)>();

        /// <summary>One 0.02 s step: FixedUpdate, Update and LateUpdate on each enabled script of each active object, then the Invokes due.</summary>
        public static void Frame()
        {
            Time.frames++;
            // FixedUpdate runs exactly once a frame, where Unity may run it zero or several times.
            foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (GameObject go in Scene.ToList())
                    if (go.activeSelf)
                        foreach (MonoBehaviour b in go.Behaviours.Where(b => b.enabled)) Object.Call(b, step, null);
            var due = Invokes.Where(i => i.due <= Time.time + 0.001f).OrderBy(i => i.due).ToList();
            foreach (var i in due)
            {
                Invokes.Remove(i);
                Object.Call(i.target, i.method, null);
            }
        }

        /// <summary>Empties the scene and sets game time back to 0.</summary>
        public static void Clear()
        {
            Scene.Clear();
            Invokes.Clear();
            Time.frames = 0;
        }
    }
}
