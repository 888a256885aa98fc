using UnityEngine;

/// <summary>
/// A whiteboard option panel that opens and closes. Its behaviour comes with the whiteboard work.
/// </summary>
public class TogglePanel : MonoBehaviour
{
    public void OpenMyPanel() { }
    public void CloseMyPanel(bool instantly = false) { }
}
