// Stand-in for the Unity engine's UI: UnityEvent, CanvasGroup, GUI labels and buttons, the UI widgets (Text, Image, Button, Slider, Dropdown, ScrollRect) and EventSystem selection and pointer events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
        public abstract int ListenerCount { get; }
        // A listener whose target object is destroyed is skipped, as the engine does.
        protected static bool AllowInvoke(Delegate call) => !(call.Target is UnityEngine.Object o) || o;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public override int ListenerCount => m_Calls.Count;
        public void Invoke() { foreach (var c in m_Calls.ToList()) if (AllowInvoke(c)) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public override int ListenerCount => m_Calls.Count;
        public void Invoke(T0 arg) { foreach (var c in m_Calls.ToList()) if (AllowInvoke(c)) c(arg); }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable = true;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Labels drawn in the last OnGUI pass are kept for the host to show; buttons report no click.
    public static class GUI
    {
        public static int depth;
        static readonly List<string> s_Labels = new List<string>();
        public static IReadOnlyList<string> Labels => s_Labels;
        internal static void BeginFrame() => s_Labels.Clear();
        public static void Label(Rect position, string text) => s_Labels.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => s_Labels.Add(text);
        public static bool Button(Rect position, Texture image, GUIStyle style) => false;
        public static bool Button(Rect position, string text) => false;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current => s_Current ? s_Current : null;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { if (!s_Current) s_Current = this; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == currentSelectedGameObject) return;
            var old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (old) foreach (var h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(pointer);
            if (selected) foreach (var h in selected.GetComponents<ISelectHandler>()) h.OnSelect(pointer);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float m_Fill = 1f;
        public Sprite sprite;
        public Type type;
        public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// Unity's Button implements IPointerClickHandler and raises onClick from pointer clicks and
    /// submits. This stub implements no handler interface and has no press logic, so nothing here
    /// raises onClick except a direct Invoke.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        float m_Value;
        /// <summary>
        /// In Unity, setting minValue or maxValue clamps the current value again and can fire
        /// onValueChanged. Here these are plain fields, so value keeps whatever it held until it is
        /// next set.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = (float)Math.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : Events.UnityEvent<int> { }
        int m_Value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value
        {
            get => m_Value;
            set
            {
                int v = options.Count == 0 ? value : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData(t)));
    }

    // The pointer drags the scroll rect it last went down on: while mouse button 0 is held, the content
    // follows the pointer's motion (the Mouse X and Mouse Y axes, in pixels a frame).
    public class ScrollRect : MonoBehaviour, IPointerDownHandler, IFrameUpdate
    {
        static ScrollRect s_Pointed;
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;

        public void OnPointerDown(PointerEventData eventData) => s_Pointed = this;

        void IFrameUpdate.FrameUpdate()
        {
            if (s_Pointed != this || content == null || !Input.GetMouseButton(0)) return;
            content.anchoredPosition += new Vector2(horizontal ? Input.GetAxis("Mouse X") : 0f, vertical ? Input.GetAxis("Mouse Y") : 0f);
        }
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio = 1f;
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel { public bool enabled; }
    public class AmbientOcclusionModel : PostProcessingModel { }
    public class DepthOfFieldModel : PostProcessingModel { }
    public class MotionBlurModel : PostProcessingModel { }

    public class PostProcessingProfile : ScriptableObject
    {
        public AmbientOcclusionModel ambientOcclusion = new AmbientOcclusionModel();
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public MotionBlurModel motionBlur = new MotionBlurModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
