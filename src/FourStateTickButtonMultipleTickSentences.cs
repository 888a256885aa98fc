using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Tick button for the multiple-sentence task. It toggles itself and reports its ID to the
/// component, with no check-button guard.
/// </summary>
public class FourStateTickButtonMultipleTickSentences : MonoBehaviour {

        public int ID; // ID - uniqueNess for callback
        public Sprite defaultIcon; // normal image
        public Sprite selected; // a selected state if available
        public Sprite correct; // a correct state if available
        public Sprite wrong; // a wrong state if available
        public bool isSelected; // optional to button for toggle function, in this example is used for the state of the image
        public CanvasRenderer myRenderer;
       public TickMultipleSentenceLogic ModuleLogic;
       public TickMultipleSentencesComponent tickMultipleSentencesComponent;
       public GameObject ShowButton;
        
        public void ButtonClicked(){
            ChangeButtonState();
            tickMultipleSentencesComponent.ButtonPressed(ID);
        }

        public void ChangeButtonState(){
            // Toggles on every click, so isSelected follows an odd or even number of clicks.
            isSelected = !isSelected;
            if (isSelected){
                myRenderer.GetComponent<Image>().sprite = selected;
            }
            else{
                myRenderer.GetComponent<Image>().sprite = defaultIcon;
            }
        }

        /// <summary>
        /// isPressed chooses between the result sprite and the selected sprite. An unpressed button
        /// therefore shows the selected state, not the default.
        /// </summary>
        public void SetToCorrect(bool isPressed){
            if (isPressed){
                myRenderer.GetComponent<Image>().sprite = correct;
            }
            else{
                myRenderer.GetComponent<Image>().sprite = selected;
            }
        }

        public void SetToWrong(bool isPressed){
            if (isPressed){
                myRenderer.GetComponent<Image>().sprite = wrong;
            }
            else{
                myRenderer.GetComponent<Image>().sprite = selected;
            }
        }

        public void SetToDefault(bool isPressed){
            if (isPressed){
                myRenderer.GetComponent<Image>().sprite = defaultIcon;
            }
            else{
                myRenderer.GetComponent<Image>().sprite = selected;
            }
        }

}
