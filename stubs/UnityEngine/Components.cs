// Stand-in for the Unity engine: camera, renderers, colliders, audio and assets. Nothing is drawn or
// played; art and sound are blank placeholders.
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along +z at a screen of Screen.width by Screen.height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Engine.cameras.FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera" && Engine.Live(c)); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x * 2 - 1) * halfWidth, centre.y + (position.y * 2 - 1) * orthographicSize, centre.z + position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Bounds bounds;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        internal Material Copy() { return (Material)MemberwiseClone(); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box of the given size around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    /// <summary>Stands in for the first-person controller that moves the drone: its velocity follows the movement keys.</summary>
    public class CharacterController : Component
    {
        public Vector3 velocity { get { return new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")); } }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour { }
    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }
}
