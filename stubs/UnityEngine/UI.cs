// Stand-in for the Unity engine's UI: texts, buttons, sliders and images keep their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";

        public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    /// <summary>One click call: a method of the target component, with an optional int.</summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public MonoBehaviour target;
        public string method;
        public int? argument;

        internal bool Click()
        {
            if (!interactable || !gameObject.activeInHierarchy) return false;
            Engine.Call(target, method, argument);
            return true;
        }
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float sliderValue;
        public float value { get { return sliderValue; } set { sliderValue = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Nothing is drawn, so the pointer is never over a UI object.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake() { current = this; }

        public bool IsPointerOverGameObject() { return false; }
    }
}
