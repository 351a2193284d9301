// A plain stand-in for the Unity engine's UI, event and pointer types (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): only the members the game's scripts call, plus persistent listeners for a
// scene builder to wire. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Persistent calls name a method on a target object, as a scene's inspector wiring does.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        internal UnityEventBase CloneRemapped(Func<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (KeyValuePair<Object, string> call in persistentCalls)
            {
                copy.persistentCalls.Add(new KeyValuePair<Object, string>(map(call.Key), call.Value));
            }
            return copy;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (KeyValuePair<Object, string> call in persistentCalls.ToArray())
            {
                if (call.Key) Engine.CallMethod(call.Key, call.Value, args);
            }
        }

        protected static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            // Each runtime listener runs under Guard, so one that throws is logged and the later
            // ones still run; in Unity the exception leaves Invoke and the listeners after it are
            // skipped.
            foreach (UnityAction call in calls.ToArray()) Guard(() => call());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in calls.ToArray()) Guard(() => call(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public GameObject pointerDrag;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : Behaviour
    {
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>Handles its own click when enabled and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button also ignores clicks that are not from the left mouse button; this
            // stub's event data carries no button, so any click counts.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
    }

    /// <summary>Flips on click; in a group one stays on, and turning one on turns the others off.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool isOnValue;

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                if (group)
                {
                    List<Toggle> others = new List<Toggle>();
                    foreach (GameObject go in Engine.ActiveObjects())
                    {
                        Toggle other = go.GetComponent<Toggle>();
                        if (other != null && other != this && other.group == group) others.Add(other);
                    }
                    if (isOnValue || (!group.allowSwitchOff && !others.Exists(t => t.isOnValue)))
                    {
                        isOnValue = true;
                        foreach (Toggle other in others) other.isOn = false;
                    }
                }
                onValueChanged.Invoke(isOnValue);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }
}
