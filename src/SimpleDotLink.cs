/*
 * Forwards a pointer press on this dot to master.PointClicked, passing the dot's own GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SimpleDotLink : MonoBehaviour,IPointerDownHandler
{
    public SimpleLineJoiner master;
    public bool isGroupA = true;

    public GameObject lineConnected;

    public void OnPointerDown(PointerEventData eventData)
    {
        master.PointClicked(this.gameObject);
    }
}
