// Stand-in for the Unity engine (UnityEngine): colliders, renderers, particles, animation and sound.
// Not Unity's code. Colliders are boxes without rotation; the sound device prints each sound it plays.
using System;

namespace UnityEngine
{
    public class Renderer : Behaviour { }

    public class Collider : Behaviour
    {
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider b)) return false;
            Vector3 d = (transform.position + center) - (b.transform.position + b.center);
            return Math.Abs(d.x) < (size.x + b.size.x) / 2 && Math.Abs(d.y) < (size.y + b.size.y) / 2
                && Math.Abs(d.z) < (size.z + b.size.z) / 2;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) { return playing == name; }
    }

    /// <summary>A silent clip: only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name + (pitch == 1 ? "" : " pitch " + pitch.ToString("0.0")));
        }
    }
}
