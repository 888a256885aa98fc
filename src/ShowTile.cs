using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tile of a show-in-order task: pressed, it tells the task its step; child 1 is the tile's face.
/// </summary>
public class ShowTile : MonoBehaviour, IPointerDownHandler
{
    public ShowLogic showLogic;
    public int stepIndex;

    public void OnPointerDown(PointerEventData eventData)
    {
        showLogic.TilePlessed(stepIndex, transform);
    }
}
