// Stand-in for the Unity engine's math, physics, input, time, logging and rendering types (not Unity
// itself): only the members that src/, host/ and tests/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Every collider here is a sphere with a radius; in Unity the base Collider has no radius.
        /// </summary>
        public float radius = 0.5f;
        public bool isTrigger;

        internal bool Meets(Vector3 center, float otherRadius) => Vector3.Distance(transform.position, center) < radius + otherRadius;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Meets(position, radius)).ToArray();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>max is exclusive; min when max is not above it.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { Space = 32 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        /// <summary>Read by the host, which stops.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Unlike Unity, nothing stops here: only the flag is set, and the host ends its loop on
        /// it.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The size is dropped; Unity's texture keeps it as width and height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }
}
