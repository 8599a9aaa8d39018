// Stand-in for the Unity engine's parts: bodies, colliders, renderers, audio, animation, camera and input.
// They hold state only; nothing is simulated, drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Only the x scale is used and the collider has no offset, whereas Unity's circle collider
        /// is scaled by the larger of the x and y scales and honours its offset.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            return Vector3.Distance(point, (Vector2)transform.position) <= radius * Math.Abs(transform.localScale.x);
        }
    }

    public class Collision2D
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        Vector3[] positions = new Vector3[0];

        public int positionCount { get { return positions.Length; } }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float until = float.MinValue;

        public bool isPlaying { get { return Time.time < until; } }

        public void Play()
        {
            if (clip != null) PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            until = Time.time + clip.length;
        }
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name;
    }

    public enum PlayMode
    {
        StopSameLayer,
        StopAll
    }

    // Keeps one playing state, as each Play stops the others; clips never end on their own here.
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();
        string playing;

        /// <summary>
        /// The clip passed in is dropped and only the name is kept, unlike Unity, which stores the
        /// clip under that name.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName });
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (!states.Exists(state => state.name == animation)) return false;
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    // Linear between the keys, held flat past either end.
    public class AnimationCurve
    {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// Unity's curve interpolates with the keys' tangents; here the value goes in straight
        /// lines.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, unlike Unity's, which report the actual display.
        /// </summary>
        public const int width = 720, height = 1280;
    }

    // Orthographic, looking down z, showing orthographicSize units above and below its position.
    public class Camera : Behaviour
    {
        /// <summary>
        /// The size is fixed here, where Unity's camera lets it be read and set.
        /// </summary>
        const float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType(typeof(Camera)))
                    if (camera.gameObject.tag == "MainCamera") return camera;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (position.x * 2 / Screen.width - 1) * halfWidth, c.y + (position.y * 2 / Screen.height - 1) * orthographicSize, c.z + position.z);
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // A mouse-only host: the host sets mousePosition, and there are no touches.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new IndexOutOfRangeException("no touch on this host");
        }
    }
}
