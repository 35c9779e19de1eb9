/*
 * Stand-in for Unity's UI (no Unity here): events and their listeners, rect transforms, pointer
 * events and the event trigger, and the Text, Button, Image and Slider components as plain values.
 * Nothing is drawn; the host clicks a button by invoking its onClick and presses an object by
 * calling its pointer handlers.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// UI objects sit on a screen-space canvas, where world and screen positions are the same.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return worldPoint;
        }
    }

    namespace Events
    {
        public delegate void UnityAction();
        public delegate void UnityAction<T0>(T0 arg0);

        public class UnityEvent
        {
            readonly List<UnityAction> calls = new List<UnityAction>();

            public void AddListener(UnityAction call) { calls.Add(call); }

            public void Invoke()
            {
                foreach (UnityAction call in calls.ToArray())
                    call();
            }
        }

        public class UnityEvent<T0>
        {
            readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

            public void AddListener(UnityAction<T0> call) { calls.Add(call); }

            public void Invoke(T0 arg0)
            {
                foreach (UnityAction<T0> call in calls.ToArray())
                    call(arg0);
            }
        }
    }

    namespace EventSystems
    {
        public class PointerEventData
        {
            public Vector2 position;
        }

        public interface IDragHandler
        {
            void OnDrag(PointerEventData eventData);
        }

        public interface IPointerDownHandler
        {
            void OnPointerDown(PointerEventData eventData);
        }

        public interface IPointerUpHandler
        {
            void OnPointerUp(PointerEventData eventData);
        }

        public enum EventTriggerType
        {
            PointerDown,
            PointerUp
        }

        /// <summary>
        /// Calls the entries of a pointer event's kind when the pointer goes down or up on its object.
        /// </summary>
        public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
        {
            public class Entry
            {
                public EventTriggerType eventID;
                public Events.UnityEvent<PointerEventData> callback = new Events.UnityEvent<PointerEventData>();
            }

            public List<Entry> triggers = new List<Entry>();

            public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

            public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

            void Execute(EventTriggerType kind, PointerEventData eventData)
            {
                foreach (Entry entry in triggers.FindAll(e => e.eventID == kind))
                    entry.callback.Invoke(eventData);
            }
        }
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
        }

        public class Image : Behaviour
        {
            public Sprite sprite;
            public Color color = Color.white;
            public float fillAmount = 1;
        }

        public class Button : Behaviour
        {
            public bool interactable = true;
            public Events.UnityEvent onClick = new Events.UnityEvent();
        }

        public class Slider : Behaviour
        {
            float current;
            public float minValue;
            public float maxValue = 1;
            public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

            /// <summary>
            /// Kept between minValue and maxValue; a change calls onValueChanged.
            /// </summary>
            public float value
            {
                get { return current; }
                set
                {
                    float v = System.Math.Clamp(value, minValue, maxValue);
                    if (v == current)
                        return;
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }
}
