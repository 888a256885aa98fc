using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pointer and brush buttons inside a colouring task: pressed, they put the pointer or the brush
/// in the hand, and show which of the two is there.
/// </summary>
public class InTaskCursorController : MonoBehaviour
{
    public Image pointerButton;
    public Image brushButton;
    public Sprite selectedSprite;
    public Sprite normalSprite;

    public void SetButtonsToShowBrushSelected()
    {
        brushButton.sprite = selectedSprite;
        pointerButton.sprite = normalSprite;
    }

    /// <summary>The pointer goes back in the hand and the task's pictures take clicks again.</summary>
    public void PointerButtonPressed()
    {
        CursorControllerStatic.PaintBrushToCursor();
        FindObjectOfType<ColorInLogic>().EnableTaskImages();
        pointerButton.sprite = selectedSprite;
        brushButton.sprite = normalSprite;
    }

    /// <summary>The brush comes back, with the colour last picked.</summary>
    public void BrushButtonPressed()
    {
        CursorControllerStatic.CursorToPaintBrush();
        FindObjectOfType<ColorInLogic>().DisableTaskImages();
        SetButtonsToShowBrushSelected();
    }
}
