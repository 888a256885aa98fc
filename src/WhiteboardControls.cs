using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The whiteboard's zoom controls: the zoom panel and the button that opens it.
/// </summary>
public class WhiteboardControls : MonoBehaviour
{
    public bool isZoomPanelVisable;
    public GameObject ZoomPanel;
    public Image zoomButton;

    public void EnableZoomButton(bool enable)
    {
        zoomButton.raycastTarget = enable;
        zoomButton.color = enable ? Color.white : new Color(1f, 1f, 1f, 0.5f);
    }
}
