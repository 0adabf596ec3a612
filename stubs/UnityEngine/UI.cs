// Stand-in for the game engine's UI, events, navigation, audio mixer and scene loading (the engine
// can't be had here). A click is button.onClick.Invoke(); pointer handlers are called directly.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>
    /// The value stays between 0 and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            set { current = value < 0f ? 0f : value > maxValue ? maxValue : value; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Keeps the destination it is sent to; a disabled agent ignores it.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            if (enabled)
            {
                destination = target;
            }
            return enabled;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Records the scene index it is asked to load.
    /// </summary>
    public static class SceneManager
    {
        public static int loadedIndex = -1;

        public static void LoadScene(int sceneBuildIndex) { loadedIndex = sceneBuildIndex; }
    }
}
