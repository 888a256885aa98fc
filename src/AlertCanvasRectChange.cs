/*
 * Whenever this object's RectTransform changes size, it asks the caption and video managers to lay
 * out again, each one only while its canvas is enabled.
 */
using UnityEngine;

public class AlertCanvasRectChange : MonoBehaviour
{

    public CaptionsManager captionsManager;
    public Canvas CaptionCanvas;
    public Canvas VideoCanvas;
    public ShowVideoManager showVideoManager;

    protected void OnRectTransformDimensionsChange()
    {

        UpdateCanvasDimentions();

    }

    public void UpdateCanvasDimentions()
    {
        if (CaptionCanvas.enabled)
        {
            captionsManager.ResizeScrollArea();
        }

        if (VideoCanvas.enabled)
        {
            showVideoManager.ResizeVideoScreen();
        }


    }
}
