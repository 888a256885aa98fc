using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// True/false answer button. Its sprites show default, selected, correct and wrong, and it reports
/// itself to the component on pointer down.
/// </summary>
public class FourStateTrueOrFalseButton : MonoBehaviour, IPointerDownHandler {

    public int ID; // ID - uniqueNess for callback
    public Sprite defaultIcon; // normal image
    public Sprite selected; // a selected state if available
    public Sprite correct; // a correct state if available
    public Sprite wrong;// a wrong state if available
    public bool isSelected; // optional to button for toggle function, in this example is used for the state of the image
    public TrueOrFalseComponent trueOrFalseComponent;

    
     public void ButtonClicked(){
            ChangeButtonState();
            // Passes its GameObject rather than its ID, so the component tells the buttons apart
            // by reference.
            trueOrFalseComponent.ButtonPressed(gameObject);
        }

        public void ChangeButtonState(){
             isSelected = !isSelected;
            if (isSelected){
                GetComponent<Image>().sprite = selected;
            }
            else{
                GetComponent<Image>().sprite = defaultIcon;
            }
        }

        /// <summary>
        /// Changes only the sprite and leaves isSelected as it was, so a later click toggles from
        /// the earlier selection.
        /// </summary>
        public void SetToCorrect(){
           GetComponent<Image>().sprite = correct;
        }

        public void SetToWrong(){
           GetComponent<Image>().sprite = wrong;
        }

        public void SetToSelected(){
            isSelected=true;
           GetComponent<Image>().sprite = selected;
        }

        public void SetToDefault(){
            isSelected=false;
           GetComponent<Image>().sprite = defaultIcon;
        }

    public void EnableButton(){
        GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// Turning off raycastTarget blocks pointer events; the sprite stays unchanged.
    /// </summary>
    public void DissableButton(){
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnPointerDown(PointerEventData eventData){
            ButtonClicked();
        }


}
