// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems), its
// SceneManager and the Polyglot localisation plug-in's LocalizedText: only the members that the game's
// scripts call. A host delivers clicks and typing by invoking these events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>A copy with its own listener list, for Instantiate.</summary>
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = new List<UnityAction<T0>>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string currentText = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>Setting a different text fires onValueChanged.</summary>
        public string text
        {
            get => currentText;
            set
            {
                if (currentText == value)
                {
                    return;
                }
                currentText = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerClick
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends the loaded scene and builds the named one; asked during a frame, at its end.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace Polyglot
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>There is no string table here: the key itself is shown in the object's Text.</summary>
    public class LocalizedText : MonoBehaviour
    {
        string key;

        public string Key
        {
            get => key;
            set
            {
                key = value;
                GetComponent<Text>().text = value;
            }
        }
    }
}
