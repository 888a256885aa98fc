using UnityEngine;

/// <summary>
/// The save and load dialogs of the whiteboard drawings. Its behaviour comes with the whiteboard work.
/// </summary>
public class SaveLoadDrawingManager : MonoBehaviour
{
    public void SaveRequest() { }
    public void LoadRequest() { }
}
