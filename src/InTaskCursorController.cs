using UnityEngine;

/// <summary>
/// The cursor buttons inside a colouring task. Its behaviour comes with the interactive tasks work.
/// </summary>
public class InTaskCursorController : MonoBehaviour
{
    public void SetButtonsToShowBrushSelected() { }
}
