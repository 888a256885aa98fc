using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A paint pot of a colouring task: pressing it dips the brush in its colour, and letting go relaxes the brush.
/// </summary>
public class PaintPot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ColorInLogic colorInLogic;

    public void OnPointerDown(PointerEventData eventData)
    {
        colorInLogic.ColorObjectPressed(GetComponent<Image>().color);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        colorInLogic.BrushReleased();
    }
}
