using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pointer and brush buttons inside a colouring task: they show which of the two is in the hand.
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
}
