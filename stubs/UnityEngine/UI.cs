// Plain stand-in for the Unity engine (not Unity itself): buttons, images, UnityEvent and the
// event system. No UI is laid out or drawn; the host presses a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => mListeners.Add(call);
        public void RemoveListener(UnityAction call) => mListeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in mListeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Image : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        // No UI is laid out here, so the pointer is never over a UI object.
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
