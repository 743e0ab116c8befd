// Stand-in for Unity's UI (uGUI), its EventSystem, UnityEvent and TextMeshPro's text and
// dropdown: the widgets keep their values and raise their events as Unity documents; nothing is
// drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public RenderMode renderMode;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
        internal override UnityEventBase Copy()
        {
            var e = (UnityEvent)MemberwiseClone();
            e.calls = new List<UnityAction>(calls);
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) c(arg); }
        internal override UnityEventBase Copy()
        {
            var e = (UnityEvent<T0>)MemberwiseClone();
            e.calls = new List<UnityAction<T0>>(calls);
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() => current = this;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        /// <summary>
        /// The position starts at the current mouse position, unlike Unity, where a new
        /// PointerEventData starts at zero.
        /// </summary>
        public Vector2 position = Input.mousePosition;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);

        /// <summary>Sends the event to each active handler on the object; a handler's exception is logged.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (var h in handlers) Host.Guard(() => functor(h, eventData));
            return handlers.Count > 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float min, max = 1, current;
        bool whole;

        public float minValue { get => min; set { min = value; Set(current); } }
        public float maxValue { get => max; set { max = value; Set(current); } }
        public bool wholeNumbers { get => whole; set { whole = value; Set(current); } }
        public float value { get => current; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = (float)Math.Round(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>A click opens the list: one copy of the item template per option, named
    /// "Item i: text"; a chosen value closes it.</summary>
    public class TMP_Dropdown : Selectable, UnityEngine.EventSystems.IPointerClickHandler
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        public TMP_Text captionText;
        public Image captionImage;
        public GameObject template;
        GameObject list;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        public int value
        {
            get => current;
            set
            {
                if (value == current || options.Count == 0) return;
                current = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                if (list != null) Destroy(list);
                onValueChanged.Invoke(current);
            }
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The list opens without checking interactable or whether the component is active,
            // unlike TMP_Dropdown.Show, which does nothing for a dropdown that is not interactable
            // or not active.
            if (list != null) { Destroy(list); return; }
            if (template == null) return;
            list = new GameObject("Dropdown List", typeof(RectTransform));
            list.transform.SetParent(transform, false);
            for (int i = 0; i < options.Count; i++)
            {
                var item = Instantiate(template);
                item.name = "Item " + i + ": " + options[i].text;
                item.transform.SetParent(list.transform, false);
                item.SetActive(true);
            }
        }

        public void AddOptions(List<string> names) { options.AddRange(names.Select(n => new OptionData(n))); RefreshShownValue(); }
        public void AddOptions(List<OptionData> data) { options.AddRange(data); RefreshShownValue(); }
        public void ClearOptions()
        {
            options.Clear();
            current = 0;
            RefreshShownValue();
        }

        void RefreshShownValue()
        {
            var data = current < options.Count ? options[current] : null;
            if (captionText != null) captionText.text = data?.text ?? "";
            if (captionImage != null) captionImage.sprite = data?.image;
        }
    }
}
