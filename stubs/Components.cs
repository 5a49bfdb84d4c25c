// A plain stand-in of the game engine, not the engine: the built-in components that the scripts use.
// Bodies move by their velocity and have no gravity; colliders are trigger boxes only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        // The Camera on the active object tagged MainCamera.
        public static Camera main =>
            Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody2D : Component
    {
        public float linearVelocityX, linearVelocityY;
        Vector2? target;

        public void MovePosition(Vector2 position) => target = position;

        internal void Step()
        {
            Vector3 p = transform.position;
            Vector2 to = target ?? new Vector2(p.x + linearVelocityX * Time.deltaTime, p.y + linearVelocityY * Time.deltaTime);
            transform.position = new Vector3(to.x, to.y, p.z);
            target = null;
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // Each box is size * |localScale| about the position.
        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 p = transform.position, q = o.transform.position, s = transform.localScale, t = o.transform.localScale;
            return Math.Abs(p.x - q.x) * 2 < size.x * Math.Abs(s.x) + o.size.x * Math.Abs(t.x)
                && Math.Abs(p.y - q.y) * 2 < size.y * Math.Abs(s.y) + o.size.y * Math.Abs(t.y);
        }
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public int sortingOrder;
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object
    {
    }

    public class Animator : Component
    {
        // Host side, the controller: its default state, clip lengths by state, and trigger to state.
        public string defaultState;
        public readonly Dictionary<string, float> clips = new Dictionary<string, float>();
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
        string current;
        float stateTime;

        public string state => current ?? defaultState;

        public void Play(string stateName)
        {
            current = stateName;
            stateTime = 0;
        }

        public void SetTrigger(string name)
        {
            if (triggers.TryGetValue(name, out string to))
            {
                Play(to);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(state, clips.TryGetValue(state, out float length) ? length : 0);

        // A state with a clip goes back to the default state when the clip ends.
        internal void Step()
        {
            stateTime += Time.deltaTime;
            if (clips.TryGetValue(state, out float length) && stateTime >= length)
            {
                Play(defaultState);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public readonly float length;

        internal AnimatorStateInfo(string state, float length)
        {
            this.state = state;
            this.length = length;
        }

        public bool IsName(string name) => state == name;
    }

    public class AudioSource : Component
    {
        float level = 1;
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
