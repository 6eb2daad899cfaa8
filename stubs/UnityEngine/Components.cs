// Stand-in for the Unity engine's built-in components and services that the game's scripts call:
// Camera, Animator, LineRenderer, 2D colliders, audio, Resources, Debug, Time and Screen. There is
// no renderer: audio prints a line for each sound that starts, and art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>Seconds since the program started, at the beginning of this frame.</summary>
        public static float time => Engine.frameCount * Engine.FrameTime;
        /// <summary>Every frame takes the same fixed step.</summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>An orthographic camera of size 5: the screen shows 5 world units above and below it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (screen.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                eye.y + (screen.y / Screen.height * 2 - 1) * orthographicSize, eye.z + screen.z);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>There is no art here: every load gives a blank placeholder sprite.</summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            systemTypeInstance == typeof(Sprite) ? new Sprite { name = path } : null;
    }

    public class Animator : Behaviour
    {
        [NonSerialized]
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class LineRenderer : Behaviour
    {
    }

    /// <summary>A box around the object's world position; triggers report non-trigger colliders
    /// that start to overlap them.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => Vector2.one;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    /// <summary>Taken as a one-unit box.</summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip by printing one line naming it; it counts as playing for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = float.NegativeInfinity;

        public bool isPlaying => Time.time < startedAt + clip.length;

        public void Play()
        {
            startedAt = Time.time;
            Console.WriteLine("[audio] " + clip.name);
        }
    }
}
