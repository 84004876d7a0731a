// A plain stand-in for Unity's objects and values, not Unity: only what src/ and its host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Unity calls Awake on an added script at once; here a script's first call is Start, in
        /// the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Makes no OnEnable or OnDisable calls, and the children of an inactive object still run,
        /// unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        readonly List<Transform> children = new();
        Quaternion rotation = Quaternion.Identity;

        // Children move with their parent.
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                foreach (var child in children) child.position += value - worldPosition;
                worldPosition = value;
            }
        }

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

        public int childCount => children.Count;
        public Vector3 forward => Direction(new Vector3(0, 0, 1));
        public Vector3 up => Direction(new Vector3(0, 1, 0));

        // In the object's own space, as Unity's default Space.Self.
        public void Translate(Vector3 translation) => position += Direction(translation);

        // Turns about z, then x, then y, as Unity's Euler angles.
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            rotation *= Quaternion.CreateFromYawPitchRoll(yAngle * MathF.PI / 180, xAngle * MathF.PI / 180, zAngle * MathF.PI / 180);

        Vector3 Direction(Vector3 local) => Vector3.From(System.Numerics.Vector3.Transform(local.Numerics, rotation));
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);
    }

    // An axis-aligned box around the transform's position.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new(1, 1, 1);
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name);
    }

    public class Material : Object { }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        internal System.Numerics.Vector3 Numerics => new(x, y, z);

        internal static Vector3 From(System.Numerics.Vector3 v) => new(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public static Color green;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
