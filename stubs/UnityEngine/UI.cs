// A stand-in for the Unity engine: the UI components that the game reads and writes. Nothing is
// drawn; Button.Click is stand-in only, where Unity would take a pointer.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Stand-in only: a click, which reaches the listeners only while the button is active and
        /// interactable.
        /// </summary>
        public void Click()
        {
            if (gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            internal void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        public float value;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Outline : Behaviour
    {
    }
}
