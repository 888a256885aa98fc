/*
 * Asks the scene's GameMaster to load linkedScenePath when the object is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class BasicButtonScr : MonoBehaviour, IPointerDownHandler {
    
    [SerializeField]
    public string linkedScenePath;

    private bool clickedBefore;
    

    public void Goto() {
        if (!clickedBefore)
        {
            GameObject.FindObjectOfType<GameMaster>().LoadSceneByPath(linkedScenePath);
            // This is set after the first request, so any later press does nothing.
            clickedBefore = true;
        }
        
    }

    public void OnPointerDown(PointerEventData eventData){
        Goto();
    }
}
