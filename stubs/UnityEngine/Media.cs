/*
 * Stand-in for the Unity engine's sound, meshes, animation and physics parts. An AudioSource
 * prints what it plays; a pushed Rigidbody strikes the scene at the next physics step (Engine).
 */
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private float mStartTime = -1f;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying => mStartTime >= 0f && (loop || clip == null || Time.time < mStartTime + clip.length);

        public void Play()
        {
            mStartTime = Time.time;
            Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
        }

        public void Stop()
        {
            mStartTime = -1f;
        }
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Animator : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public void AddForce(Vector3 force)
        {
            if (gameObject.activeInHierarchy)
                Engine.pushed.Add(this);
        }
    }
}
