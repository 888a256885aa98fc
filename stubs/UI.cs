// Stand-in for the Unity UI package (UnityEngine.UI: Graphic, MaskableGraphic, Image, RawImage, Button, Slider, Scrollbar, ScrollRect, VertexHelper).
// Nothing is drawn; the components hold what the scripts set and read.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
        /// <summary>Fades the rendered alpha (not the colour) to the given value over the duration.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var renderer = canvasRenderer;
            if (duration <= 0) { renderer.SetAlpha(alpha); return; }
            LeanTween.value(gameObject, renderer.SetAlpha, renderer.GetAlpha(), alpha, duration);
        }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class VertexHelper
    {
        /// <summary>Nothing is drawn, so there are no vertices to clear.</summary>
        public void Clear() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>A click runs what the scene wired to onClick.</summary>
    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
        public float size = 0.2f;
    }

    public class ScrollRect : UIBehaviour
    {
        public float scrollSensitivity = 1;
    }
}
