using UnityEngine;

/// <summary>
/// Gives back the tool cursor when the pointer leaves the whiteboard panel. Its behaviour comes with the whiteboard work.
/// </summary>
public class ChangeTheCursorWhenExitingTheWhiteboardPanel : MonoBehaviour
{

}
