using UnityEngine;

/// <summary>
/// Marks a text panel on a drawing and lets it be dragged. Its behaviour comes with the whiteboard work.
/// </summary>
public class DraggableDrawingText : MonoBehaviour
{

}
