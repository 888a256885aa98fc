/*
 * Toggles between a blue and an orange sprite on pointer down and reports its ID to an optional
 * WriteComponent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WriteButton : MonoBehaviour, IPointerDownHandler
{
    public bool isBlue = true;
    public int ID;
    public bool isSelected;
    public Sprite Blue;
    public Sprite Orange;
    public WriteComponent writeComponent;
    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;

        if(writeComponent != null)
        {
            // Notified before the colour changes.
            writeComponent.ButtonPressed(ID);
        }

        isBlue = !isBlue;

        if (isBlue)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = Blue;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = Orange;
        }
    }

    /// <summary>
    /// These setters change only the colour; isSelected keeps its value, so the two flags can drift
    /// apart.
    /// </summary>
    public void SetButtonColorToBlue()
    {
        isBlue = true;
        GetComponent<UnityEngine.UI.Image>().sprite = Blue;
    }

    public void SetButtonColorToOrange()
    {
        isBlue = false;
        GetComponent<UnityEngine.UI.Image>().sprite = Orange;
    }

}
