/*
 * Sends mouse-wheel scroll events, and direct ScrollZoom calls, on to the WhiteboardInteraction
 * that Awake finds in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AddZoomScrollTrigger : MonoBehaviour, IScrollHandler
{
    private WhiteboardInteraction whiteboardInteraction;

    public void Awake()
    {
        whiteboardInteraction = FindObjectOfType<WhiteboardInteraction>();
    }

    public void OnScroll(PointerEventData eventData)
    {
        whiteboardInteraction.ScrollZoom();
    }

    public void ScrollZoom()
    {
        whiteboardInteraction.ScrollZoom();
    }
}
