// Stand-in for the Unity engine, written for this project: camera, sound, sprites, texts and
// particles. No sound or picture is made; each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic, about its own position, on a fixed screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float screenWidth = 1280f;
        public const float screenHeight = 720f;

        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.2f, 0.3f, 0.5f, 1f);

        // The first active camera of the scene.
        public static Camera main
        {
            get
            {
                // Any enabled camera counts here, unlike Unity, where Camera.main only returns an
                // enabled camera tagged MainCamera.
                foreach (GameObject go in Engine.SceneObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        float unitsPerPixel { get { return 2f * orthographicSize / screenHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - screenWidth / 2f) * unitsPerPixel,
                at.y + (position.y - screenHeight / 2f) * unitsPerPixel, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3((position.x - at.x) / unitsPerPixel + screenWidth / 2f,
                (position.y - at.y) / unitsPerPixel + screenHeight / 2f, position.z - at.z);
        }
    }

    /// <summary>
    /// A blank clip of a length the host gives.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float playedAt = float.NegativeInfinity;
        AudioClip played;

        // Playing for the clip's length after Play.
        public bool isPlaying
        {
            get { return played && Time.realtimeSinceStartup < playedAt + played.length; }
        }

        public void Play()
        {
            played = clip;
            playedAt = Time.realtimeSinceStartup;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startLifetime = 1f;
        public float startSpeed = 1f;
        public float startSize = 1f;
        internal Burst[] bursts = new Burst[0];
        float startedAt;

        public struct Burst
        {
            public short minCount;
            public short maxCount;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public void SetBursts(Burst[] bursts)
            {
                system.bursts = bursts;
            }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        internal override void Woken()
        {
            startedAt = Time.realtimeSinceStartup;
        }

        // Alive until its particles' lifetime has passed since it started.
        public bool IsAlive()
        {
            // This goes by time since waking alone and ignores bursts, whereas Unity's IsAlive
            // reports whether the system is still emitting or has live particles.
            return Time.realtimeSinceStartup < startedAt + startLifetime;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
