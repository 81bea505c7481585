// Stand-in for the Unity engine's components and assets (not the engine): only the members that
// the scripts and host/ call. An audio source prints what it plays; nothing renders.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 1;

        // An orthographic camera looking along z: 0 to 1 across its view.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class Collider : Component
    {
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1, volume = 1;

        public void Play()
        {
            Debug.Log("[" + gameObject.name + " plays " + clip.name + (loop ? ", looped" : "") + (mute ? ", muted" : "") + "]");
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object
    {
    }

    public struct Particle
    {
        public Vector3 position;
        public float energy;
    }

    public class ParticleEmitter : Component
    {
        public float maxEnergy;
        Particle[] live = new Particle[0];

        // A copy; assigning it back applies the changes, and a particle at zero energy ends.
        public Particle[] particles
        {
            get { return (Particle[])live.Clone(); }
            set { live = System.Array.FindAll(value, p => p.energy > 0); }
        }

        public int particleCount
        {
            get { return live.Length; }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;

        public void SetNativeSize()
        {
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        // What the scene wires to the click.
        public System.Action onClick;
    }
}
