// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems): texts, buttons with their click
// events, fill images, bars and sliders, pointer-down handlers. Nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        // A listener that throws is reported like Unity's console; the others still run.
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                try { call(); } catch (Exception e) { Loop.Report(e); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        // Clamped to 0..1 like Unity; NaN counts as 0.
        public float fillAmount { get => fill; set => fill = float.IsNaN(value) ? 0 : Mathf.Clamp01(value); }
    }

    public class Scrollbar : Selectable
    {
        float v;
        public float value { get => v; set => v = float.IsNaN(value) ? 0 : Mathf.Clamp01(value); }
    }

    public class Slider : Selectable
    {
        float v;
        public float value { get => v; set => v = float.IsNaN(value) ? 0 : Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.UIElements
{
    // Only makes the namespace exist; it must not declare Text, Transform or other names the scripts use.
    internal class Placeholder { }
}

namespace UnityEngine.SceneManagement
{
    internal class Placeholder { }
}

namespace UnityEngine.Networking
{
    internal class Placeholder { }
}
