using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A web link placed on a drawing. Pressing it selects it and opens the address panel with its
/// address, where the address is set or opened.
/// </summary>
public class WWWDrawButton : MonoBehaviour, IPointerDownHandler
{
    public string WebAddress;
    public Sprite normal;
    public Sprite selected;

    public void OnPointerDown(PointerEventData eventData)
    {
        Select();
    }

    public void Select()
    {
        WhiteboardInteraction whiteboard = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<WhiteboardInteraction>();
        whiteboard.NewSelectedWebButton(this);
        GetComponent<Image>().sprite = selected;
        whiteboard.UpdateTheWebAddressInWindow(WebAddress);
        whiteboard.OpenPanel(6, true);
    }

    public void DeActivate()
    {
        GetComponent<Image>().sprite = normal;
    }
}
