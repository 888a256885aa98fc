using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The controls of a hide panel (a cover over part of the page) or a peek panel (a window with the
/// rest of the page covered). Child 3 is the corner handle, shown while the panel is selected.
/// </summary>
public class DeactivatePeekANDHidePanels : MonoBehaviour, IPointerDownHandler
{
    public bool isHideComponent;

    public void OnPointerDown(PointerEventData eventData)
    {
        SelectedItem();
    }

    public void SelectedItem()
    {
        WhiteboardInteraction whiteboard = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<WhiteboardInteraction>();
        if (isHideComponent)
        {
            whiteboard.SelectedHidePanel = gameObject;
        }
        else
        {
            whiteboard.SelectedPeekPanel = gameObject;
        }
        transform.GetChild(3).gameObject.SetActive(true);
    }

    public void DeSelect()
    {
        transform.GetChild(3).gameObject.SetActive(false);
    }

    public void Deactivate()
    {
        DeSelect();
        GetComponent<Image>().raycastTarget = false;
    }

    public void Activate()
    {
        GetComponent<Image>().raycastTarget = true;
    }
}
