using UnityEngine;

/// <summary>
/// Drags the zoomed page content. Its behaviour comes with the whiteboard work.
/// </summary>
public class DraggableZoom : MonoBehaviour
{
    public RectTransform contentContainerRect;
}
