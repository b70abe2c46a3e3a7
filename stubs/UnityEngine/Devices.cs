// Plain stand-in for the Unity engine (not Unity itself): meshes, materials, lights, particles,
// physics bodies, input, sound, file loading, the application's folders and the log. Nothing is
// drawn, simulated or heard; the host reads the state these objects keep.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Wave;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Vector2[] uvArray = new Vector2[0];
        int[] triangleArray = new int[0];

        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])value.Clone(); }

        public Vector2[] uv { get => (Vector2[])uvArray.Clone(); set => uvArray = (Vector2[])value.Clone(); }

        public int[] triangles { get => (int[])triangleArray.Clone(); set => triangleArray = (int[])value.Clone(); }

        internal Mesh Copy() => new Mesh { name = name, vertices = vertexArray, uv = uvArray, triangles = triangleArray };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }

        internal override void OnCloned() => sharedMesh = sharedMesh?.Copy();
    }

    public class MeshRenderer : Component
    {
        Material[] materialArray = new Material[0];

        public Material[] materials { get => (Material[])materialArray.Clone(); set => materialArray = (Material[])value.Clone(); }

        internal override void OnCloned() => materialArray = materialArray.Select(m => new Material(m)).ToArray();
    }

    public class Material : Object
    {
        public Color color { get; set; }

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool loop { get; set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public bool freezeRotation { get; set; }

        /// <summary>A force acts for one physics step of 0.02 s on a mass of 1.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>Host side: what the device reports for an axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public class AudioClip : Object
    {
        readonly float[] data;

        public AudioClip(string name, float[] data, int channels, int frequency)
        {
            this.name = name;
            this.data = data;
            this.channels = channels;
            this.frequency = frequency;
        }

        public int channels { get; }

        public int frequency { get; }

        public int samples => data.Length / channels;
    }

    /// <summary>Keeps the play state only; a disabled source plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = enabled && clip != null;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (enabled && oneShot != null) isPlaying = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Loads a local file ("File://" + path) at once; a coroutine yielding it resumes next frame.</summary>
    public class WWW
    {
        readonly string path;

        public WWW(string url)
        {
            const string scheme = "file://";
            path = url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase) ? url.Substring(scheme.Length) : url;
        }

        /// <summary>Reads a WAV file through NAudio into a clip named after the file.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            using (var reader = new WaveFileReader(path))
            {
                ISampleProvider provider = reader.ToSampleProvider();
                var data = new List<float>();
                var buffer = new float[4096];
                int read;
                while ((read = provider.Read(buffer.AsSpan())) > 0) data.AddRange(buffer.Take(read));
                return new AudioClip(Path.GetFileNameWithoutExtension(path), data.ToArray(),
                    reader.WaveFormat.Channels, reader.WaveFormat.SampleRate);
            }
        }
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static string dataPath { get; set; }

        /// <summary>Set by the host.</summary>
        public static string persistentDataPath { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
