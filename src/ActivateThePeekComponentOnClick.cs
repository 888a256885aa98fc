using UnityEngine;
using UnityEngine.EventSystems;

public class ActivateThePeekComponentOnClick: MonoBehaviour,IPointerDownHandler
{
   
   /// <summary>
   /// DeactivatePeekANDHidePanels must sit on the grandparent, and an object tagged GameMaster must
   /// exist, or these calls throw.
   /// </summary>
   public void OnPointerDown(PointerEventData eventData)
    {
        transform.parent.parent.GetComponent<DeactivatePeekANDHidePanels>().Activate();
        transform.parent.parent.GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();

        GameMaster thisgm = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        WhiteboardInteraction thiswi = thisgm.GetComponent<WhiteboardInteraction>();

        // Painting only starts when no other window is open. A second press while a window is open
        // does nothing beyond the selection above.
        if (thisgm.VisibleWindow == VisibleWindows.None)
        {
            thisgm.VisibleWindow = VisibleWindows.Painting;
            thisgm.ChangeToGrabbed();
            // This looks for DeactivatePeekANDHidePanels on this object itself, not on the
            // grandparent.
            GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();
            thiswi.ActivateTheDrawingAreas();
        }

    }
}
