using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FreeDraw
{
    /// <summary>
    /// A drawing area: a press on it goes to its Drawable2, which draws or places the selected item
    /// there, and the pointer's moves while pressed continue the stroke until it is released.
    /// </summary>
    public class DrawSurface2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Drawable2 drawable2;
        private bool isPressed;

        public void OnPointerDown(PointerEventData eventData)
        {
            isPressed = true;
            drawable2.PointerPressed(GetComponent<RawImage>(), Input.mousePosition);
        }

        private void Update()
        {
            if (isPressed) { drawable2.PointerDragged(Input.mousePosition); }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPressed = false;
            drawable2.PointerReleased();
        }
    }
}
