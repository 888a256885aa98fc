/*
 * Pen button tied by ID to one item of a ShowLogic: each press flips isSelected, asks ShowLogic to
 * show or hide that item, and swaps the sprite to OrangePen or BluePen.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowItButton : MonoBehaviour, IPointerDownHandler
{
    public ShowLogic showLogic;

    public bool isSelected;

    public Sprite BluePen;
    public Sprite OrangePen;

    private Image myImage;
    public int ID = -1;

    public void Awake()
    {
        myImage = GetComponent<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;

        showLogic.SoloShow(ID, isSelected);

        if (isSelected)
            ChangeToOrange();
        else
            ChangeToBlue();
    }

    public void ChangeToOrange()
    {
        myImage.sprite = OrangePen;
    }

    public void ChangeToBlue()
    {
        myImage.sprite = BluePen;
        // Also clears isSelected, so ShowLogic can reset the button from outside.
        isSelected = false;
    }
}
