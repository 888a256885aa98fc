using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The notepad button of the whiteboard: a press switches it between selected and not, and its
/// image shows which.
/// </summary>
public class ButtonSelected : MonoBehaviour, IPointerDownHandler
{
    public bool isSelected;
    public Sprite selectedSprite;
    public Sprite normalSprite;

    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;
        SwitchImage();
    }

    public void SwitchImage()
    {
        GetComponent<Image>().sprite = isSelected ? selectedSprite : normalSprite;
    }
}
