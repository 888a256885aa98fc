using UnityEngine;

/// <summary>
/// The whiteboard's zoom controls. Its behaviour comes with the whiteboard work.
/// </summary>
public class WhiteboardControls : MonoBehaviour
{
    public bool isZoomPanelVisable;
    public GameObject ZoomPanel;
    public void EnableZoomButton(bool enable) { }
}
