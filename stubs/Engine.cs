// Stand-in for the Unity engine: physics queries, audio, UI text and the engine's services. There
// is no renderer, sound device or physics simulation here: the host hands in contacts itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            bool inside = true;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] c = { transform.position.x, transform.position.y, transform.position.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                float min = c[i] - h[i] - o[i], max = c[i] + h[i] - o[i];
                inside &= min < 0 && max > 0;
                if (d[i] == 0)
                {
                    if (min > 0 || max < 0)
                    {
                        return float.MaxValue;
                    }
                    continue;
                }
                float t1 = Math.Min(min / d[i], max / d[i]), t2 = Math.Max(min / d[i], max / d[i]);
                near = Math.Max(near, t1);
                far = Math.Min(far, t2);
            }
            return inside || near > far ? float.MaxValue : near;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            Vector3 unit = direction.normalized;
            // This stub tests only enabled BoxColliders on active objects, as axis-aligned boxes
            // that ignore rotation and scale, and fills in only the collider; Unity tests every
            // collider type with its full transform and also reports point and distance.
            BoxCollider nearest = Host.scene.Where(g => g.activeInHierarchy)
                .Select(g => g.GetComponent<BoxCollider>())
                .Where(box => box != null && box.enabled)
                .Select(box => (box, distance: box.Enter(origin, unit)))
                .Where(entry => entry.distance <= maxDistance)
                .OrderBy(entry => entry.distance)
                .FirstOrDefault().box;
            hit = new RaycastHit { collider = nearest };
            return nearest != null;
        }
    }

    public class Collision
    {
        public Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            isPlaying = true;
        }
    }

    public enum AudioReverbPreset
    {
        Off, Generic, PaddedCell, Room, Bathroom, Hallway, Arena, Underwater
    }

    public class AudioReverbFilter : Behaviour
    {
        public AudioReverbPreset reverbPreset;
    }

    public class AudioChorusFilter : Behaviour
    {
    }

    public class AudioEchoFilter : Behaviour
    {
    }

    public class AudioDistortionFilter : Behaviour
    {
        public float distortionLevel = 0.5f;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Host.Clear wipes them, unlike Unity, which keeps them
        /// between sessions.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            // Writes an empty file at once, unlike Unity, which saves a PNG of the rendered frame.
            File.WriteAllBytes(filename, new byte[0]);
        }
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

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }
}
