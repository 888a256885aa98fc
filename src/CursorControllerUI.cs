/*
 * Draws a custom UI cursor in place of the hidden system cursor and registers itself with
 * CursorControllerStatic. Each frame it moves the target rect to the mouse, converted into canvas
 * units.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorControllerUI : MonoBehaviour
{
    public Sprite handCursor;
    public Sprite handDragCursor;
    public Sprite selectedCursor;
    public Sprite pen;
    public Sprite marker;
    public Sprite text;
    public Sprite eraser;
    public Sprite magnifier;
    public Sprite peek;
    public Sprite hide;
    public Sprite earth;
    public RectTransform cursorRect;
    public RectTransform brushRect;
    public Image cursorImage;
    private RectTransform CanvasRect;
    public RectTransform targetRect;
    public BlobSpawnerUI blobSpawner;

    public Image brushTipImage;
    public Image hairImage;
    public Image faceImage;
    public Sprite normalBrush;
    public Sprite squishedBrush;

    public Sprite brushFaceIdle;
    public Sprite brushFaceSqueezed;

    private void Awake()
    {
        CanvasRect = transform as RectTransform;
        Cursor.visible = false;
        CursorControllerStatic.CreateLink(this);
    }

    void Update()
    {
        // Divides screen pixels by the canvas scale. For example, a mouse at (400, 300) on a
        // canvas scaled by 2 gives (200, 150).
        targetRect.anchoredPosition = Input.mousePosition * 1/ CanvasRect.localScale.x;
    }

    public void ResizeCursor(int cursorSize)
    {
        cursorRect.sizeDelta = Vector2.one * cursorSize ;
    }

    public void RequestingColorInLogic(ColorInLogic colorInLogic)
    {
        // The spawner needs the logic reference before SetStartingColor runs.
        blobSpawner.colorInLogic = colorInLogic;
        blobSpawner.SetStartingColor();
    }
}
