// Stand-in for the Unity engine's UI and events: UnityEngine.UI (Text, Image, RawImage, Button, Slider,
// VerticalLayoutGroup), UnityEngine.Events (UnityAction, UnityEvent), UnityEngine.EventSystems (pointer
// handlers, EventSystem) and UnityEngine.SceneManagement (SceneManager.LoadSceneAsync, done by Engine on the next frame).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        /// <summary>The copy Instantiate gives a clone: its own event holding the same listeners.</summary>
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal override UnityEventBase Copy()
        {
            var e = (UnityEvent)MemberwiseClone();
            e.listeners = new List<UnityAction>(listeners);
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem _current;
        public static EventSystem current { get => _current ??= new EventSystem(); set => _current = value; }
        /// <summary>True during the frame after an Engine.Tap (the pointer is over the tapped UI).</summary>
        public bool IsPointerOverGameObject() => Input.Pressed;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded on the next Engine.Frame; progress reads 0.9 as Unity reports meanwhile.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (Engine.RequestLoad(sceneName)) return new AsyncOperation { progress = 0.9f };
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Material m_Material;
        /// <summary>Each graphic without an assigned material gets its own on first use.</summary>
        public Material material { get => m_Material ??= new Material(); set => m_Material = value; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public void SetNativeSize() { if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public void SetNativeSize() { if (m_Texture != null) rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height); }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        [SerializeField] bool m_Interactable = true;
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Image image => GetComponent<Image>();

        /// <summary>onClick fires only while the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && m_Interactable) m_OnClick.Invoke();
        }
    }

    /// <summary>
    /// Places the active children one under another from the top, centred, spacing apart: when
    /// enabled, and after each frame's Destroys (Unity rebuilds layouts before it draws).
    /// </summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing;

        void OnEnable() => SetLayoutVertical();

        public void SetLayoutVertical()
        {
            float top = ((RectTransform)transform).sizeDelta.y / 2;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = (RectTransform)transform.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                float h = child.sizeDelta.y * child.localScale.y;
                child.localPosition = new Vector3(0, top - h / 2, child.localPosition.z);
                top -= h + spacing;
            }
        }
    }

    /// <summary>value is kept within minValue..maxValue (default 0..1).</summary>
    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1;
        [SerializeField] float m_Value;
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }
}
