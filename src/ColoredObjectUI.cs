using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An area of a colouring task: pressed while the brush is held, it takes the selected colour.
/// </summary>
public class ColoredObjectUI : MonoBehaviour, IPointerDownHandler
{
    private int id;

    public void SetID(int id)
    {
        this.id = id;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!CursorControllerStatic.isCursorBrush) { return; }
        GetComponent<Image>().color = FindObjectOfType<ColorInLogic>().RequestingSelectedColor(id);
    }
}
