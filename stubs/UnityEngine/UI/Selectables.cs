// Stand-in for UnityEngine.UI controls: Selectable, Button, Slider, Scrollbar, ScrollRect, InputField (state kept, events raised; no input is read).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>Unset, it is the Graphic on the same object (Unity fills it in on Awake).</summary>
        public Graphic targetGraphic
        {
            get { if (m_TargetGraphic == null && gameObject != null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
            set => m_TargetGraphic = value;
        }

        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }

        /// <summary>
        /// Only the interactable flag counts here, while Unity also returns false when a parent
        /// CanvasGroup blocks interaction.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>A click: raises onClick when the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked, unlike Unity, which ignores every button but the
            // left.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }
        /// <summary>Clamped to minValue..maxValue (rounded with wholeNumbers); a change raises onValueChanged.</summary>
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value); }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

        /// <summary>Kept within 0..1; a change raises onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
        public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        /// <summary>
        /// Internal here, while Unity's SetValueWithoutNotify is public; like Unity's, it raises no
        /// event.
        /// </summary>
        internal void SetValueWithoutNotify(float v) => m_Value = Mathf.Clamp01(v);
    }

    /// <summary>Keeps the scroll position (0..1 on each axis; vertical 1 = top) instead of moving content:
    /// setting it raises onValueChanged and moves the vertical scrollbar; while the scroll rect is enabled,
    /// moving that scrollbar sets the position.</summary>
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] Scrollbar m_VerticalScrollbar;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Position = new Vector2(0f, 1f);

        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set
            {
                Unlink();
                m_VerticalScrollbar = value;
                if (isActiveAndEnabled) Link();
            }
        }

        protected internal override void OnComponentEnabled() => Link();
        protected internal override void OnComponentDisabled() => Unlink();

        void Link()
        {
            if (m_VerticalScrollbar == null) return;
            m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalFromScrollbar);
            m_VerticalScrollbar.SetValueWithoutNotify(m_Position.y);
            m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalFromScrollbar);
        }

        void Unlink()
        {
            if ((object)m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalFromScrollbar);
        }

        public Vector2 normalizedPosition
        {
            get => m_Position;
            set { SetAxis(value.x, 0); SetAxis(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => m_Position.x; set => SetAxis(value, 0); }
        public float verticalNormalizedPosition { get => m_Position.y; set => SetAxis(value, 1); }

        void SetVerticalFromScrollbar(float v) => SetAxis(v, 1);

        void SetAxis(float v, int axis)
        {
            v = Mathf.Clamp01(v);
            if ((axis == 0 ? m_Position.x : m_Position.y) == v) return;
            if (axis == 0) m_Position.x = v; else m_Position.y = v;
            if (axis == 1 && m_VerticalScrollbar != null) m_VerticalScrollbar.SetValueWithoutNotify(v);
            // Raised at once on every change, while Unity raises onValueChanged from LateUpdate,
            // once the content has moved.
            m_OnValueChanged.Invoke(m_Position);
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = string.Empty;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        /// <summary>Null is kept as the empty string; a change raises onValueChanged.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                // Only null is replaced here, while Unity also strips null characters, applies the
                // line type and character validation, and cuts the text to characterLimit.
                string v = value ?? string.Empty;
                if (m_Text == v) return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    }
}
