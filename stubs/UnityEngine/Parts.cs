// A stand-in of the Unity engine, not Unity itself: its maths (System.Numerics does the quaternions), the camera,
// a simple physics body, sound, art and UI, with only the members that the game's scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        N.Quaternion q => new N.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Math.Clamp(t, 0, 1));
        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, t));

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            N.Vector3 from = N.Vector3.Normalize(fromDirection), to = N.Vector3.Normalize(toDirection);
            return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(from, to), 1 + N.Vector3.Dot(from, to))));
        }

        // The rotation whose z axis is forward and whose y axis is as near upwards as it can be.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(upwards, z)), y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextSingle stays below 1, so maxInclusive is never returned, though Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + random.NextSingle() * (maxInclusive - minInclusive);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, where Unity reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // A perspective camera with a field of view of 60 degrees.
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = position.z * MathF.Tan(MathF.PI / 6), width = height * Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * width, (position.y / Screen.height * 2 - 1) * height, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    // Mass 1 and no gravity; the engine moves it and reports its collisions each frame.
    public class Rigidbody : Component
    {
        internal Vector3 force, velocity;
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip.name);
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color;
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// A plain field, whereas reading Unity's mesh makes and returns a copy of the shared mesh.
        /// </summary>
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, whereas reading Unity's material makes and returns a copy for this
        /// renderer.
        /// </summary>
        public Material material;
    }

    public class TextMesh : Component
    {
        string _text = "";
        public string text { get => _text; set => Engine.Show(ref _text, value, gameObject.name + ": " + value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string _text = "";
        public string text { get => _text; set => Engine.Show(ref _text, value, gameObject.name + ": " + value); }
    }

    public class Image : Behaviour
    {
        Color _color = new Color(1, 1, 1);
        public Color color { get => _color; set => Engine.Show(ref _color, value, gameObject.name + " colour " + value); }
    }
}
