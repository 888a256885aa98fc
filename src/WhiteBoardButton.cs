using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A whiteboard tool button: pressed, it shows as selected and the button of the previous tool as
/// not.
/// </summary>
public class WhiteBoardButton : MonoBehaviour, IPointerDownHandler
{
    public WhiteboardInteraction whiteboardInteraction;
    public Sprite selectedSprite;
    public Sprite normalSprite;

    public void OnPointerDown(PointerEventData eventData)
    {
        whiteboardInteraction.DeselectTheLastButtonSelection();
        GetComponent<Image>().sprite = selectedSprite;
    }

    public void ButtonDeselected()
    {
        GetComponent<Image>().sprite = normalSprite;
    }
}
