using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The magnifier's hold on the page: dragging a zoomed page pans it; dragging on the unzoomed page
/// marks an area, which is zoomed into on release.
/// </summary>
public class DraggableZoom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public RectTransform contentContainerRect;
    private WhiteboardInteraction whiteboardInteraction;
    private bool isPressed;
    private RectTransform area;
    private Vector2 areaStart;

    public void OnPointerDown(PointerEventData eventData)
    {
        whiteboardInteraction = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<WhiteboardInteraction>();
        isPressed = true;
        whiteboardInteraction.oldInput = Input.mousePosition;
        if (whiteboardInteraction.zoomStepCounter == 0)
        {
            area = whiteboardInteraction.CreateZoomBoxArea();
            areaStart = Input.mousePosition;
            area.sizeDelta = Vector2.zero;
        }
    }

    private void Update()
    {
        if (!isPressed) { return; }
        if (area)
        {
            Vector2 corner = Input.mousePosition;
            area.sizeDelta = new Vector2(Mathf.Abs(corner.x - areaStart.x), Mathf.Abs(corner.y - areaStart.y)) / transform.lossyScale.x;
            area.position = (Vector3)((areaStart + corner) / 2);
        }
        else
        {
            whiteboardInteraction.ImageDragsCanvas();
        }
    }

    /// <summary>The marked area fills the view: the page scales by the view's size over the area's, with the area's centre in the middle.</summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
        if (!area) { return; }
        Rect view = ((RectTransform)transform).rect;
        Vector2 size = area.sizeDelta;
        Vector2 centre = transform.InverseTransformPoint(area.position);
        Destroy(area.gameObject);
        area = null;
        if (size.x < 1 || size.y < 1) { return; }
        float scale = Mathf.Min(view.width / size.x, view.height / size.y);
        whiteboardInteraction.ZoonInFromArea(scale, Vector2.zero);
        transform.localPosition = -centre * scale;
    }
}
