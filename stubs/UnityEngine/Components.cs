// A plain stand-in for the Unity engine, not Unity itself: 2D bodies and joints without simulation,
// sprites, lines and sound. Audio prints the clip that it plays.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float mass = 1;
        public float gravityScale = 1;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;

        public override string ToString() { return point.ToString(); }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            // A contacts array shorter than one throws here, unlike Unity, which fills what fits
            // and returns that count.
            this.contacts.CopyTo(contacts, 0);
            return this.contacts.Length;
        }
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class FixedJoint2D : Behaviour
    {
    }

    public class HingeJoint2D : Behaviour
    {
        public JointAngleLimits2D limits;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object
    {
        public void SetTextureScale(string name, Vector2 scale)
        {
        }
    }

    public class LineRenderer : Behaviour
    {
        public Material material = new Material();

        public void SetPosition(int index, Vector3 position)
        {
        }

        public void SetVertexCount(int count)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Debug.Log("[music] " + clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("[sound] " + clip); }

        /// <summary>
        /// Stop, Pause and UnPause do nothing in this stub, unlike Unity, where they halt, pause
        /// and resume playback.
        /// </summary>
        public void Stop()
        {
        }

        public void Pause()
        {
        }

        public void UnPause()
        {
        }
    }
}
