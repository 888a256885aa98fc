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
        ColorInLogic logic = FindObjectOfType<ColorInLogic>();
        // Only a checked task keeps each area's colour by its ID; free colouring just takes the colour.
        GetComponent<Image>().color = logic.CheckColor || logic.specialColorCheck ? logic.RequestingSelectedColor(id) : logic.RequestingSelectedColor();
    }
}
