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

        // Painting only starts when no other window is open, only the page (Module). A press while
        // another window is open does nothing beyond the selection above.
        if (thisgm.VisibleWindow == VisibleWindows.Module)
        {
            thisgm.VisibleWindow = VisibleWindows.Painting;
            thisgm.ChangeToGrabbed();
            transform.parent.parent.GetComponent<DeactivatePeekANDHidePanels>().SelectedItem();
            thiswi.ActivateTheDrawingAreas();
        }

    }
}
