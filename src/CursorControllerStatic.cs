using UnityEngine;

/// <summary>
/// The static front of the software cursor: the scene's CursorControllerUI registers itself with
/// CreateLink, and every cursor change is made on its images and sprites.
/// </summary>
public static class CursorControllerStatic
{
    private static CursorControllerUI cursorUI;

    /// <summary>True while the paint brush stands in for the cursor.</summary>
    public static bool isCursorBrush;

    public static void CreateLink(CursorControllerUI theCursorUI)
    {
        cursorUI = theCursorUI;
        isCursorBrush = false;
    }

    /// <summary>The pointing arrow, or the brush again while a colour is picked.</summary>
    public static void CursorToDefault()
    {
        if (isCursorBrush)
        {
            ShowBrush(true);
        }
        else
        {
            ShowCursor(cursorUI.selectedCursor);
        }
    }

    /// <summary>The hand over something that can be pressed.</summary>
    public static void CursorToFinger()
    {
        ShowCursor(cursorUI.handCursor);
    }

    public static void SetToMagnifier()
    {
        ShowCursor(cursorUI.magnifier);
    }

    /// <summary>The sprite of a whiteboard tool, numbered as WhiteboardCursors; 0 and 9 are the arrow.</summary>
    public static void SetToWhiteBoardCursor(int toolNumber)
    {
        Sprite[] tools = { cursorUI.selectedCursor, cursorUI.pen, cursorUI.marker, cursorUI.text, cursorUI.eraser,
            cursorUI.magnifier, cursorUI.hide, cursorUI.peek, cursorUI.earth, cursorUI.selectedCursor };
        ShowCursor(tools[toolNumber]);
    }

    /// <summary>Hides the system cursor again and shows the software one after a temporary system cursor.</summary>
    public static void RestoreAwesomeFromTempDisableCursor()
    {
        Cursor.visible = false;
        CursorToDefault();
    }

    public static void CursorToPaintBrush()
    {
        isCursorBrush = true;
        ShowNormalBrush();
        ShowBrush(true);
    }

    public static void PaintBrushToCursor()
    {
        isCursorBrush = false;
        ShowCursor(cursorUI.selectedCursor);
    }

    public static void ChangeBrushTipColor(Color color)
    {
        cursorUI.brushTipImage.color = color;
    }

    /// <summary>The brush pressed down: squished hair and a squeezed face.</summary>
    public static void ShowSquishedBrush()
    {
        cursorUI.hairImage.sprite = cursorUI.squishedBrush;
        cursorUI.faceImage.sprite = cursorUI.brushFaceSqueezed;
    }

    public static void ShowNormalBrush()
    {
        cursorUI.hairImage.sprite = cursorUI.normalBrush;
        cursorUI.faceImage.sprite = cursorUI.brushFaceIdle;
    }

    private static void ShowCursor(Sprite sprite)
    {
        ShowBrush(false);
        cursorUI.cursorImage.sprite = sprite;
    }

    private static void ShowBrush(bool brush)
    {
        cursorUI.brushRect.gameObject.SetActive(brush);
        cursorUI.cursorRect.gameObject.SetActive(!brush);
    }
}
