using UnityEngine;

/// <summary>
/// A whiteboard tool button. Its behaviour comes with the whiteboard work.
/// </summary>
public class WhiteBoardButton : MonoBehaviour
{
    public void ButtonDeselected() { }
}
