/*
 * Drives one tickable sentence button. A click toggles it between the default and selected sprites
 * and reports its ID to TickTheTrueSentenceLogic. The SetTo methods show the checked result.
 * Clicks are refused while the GameMaster's check or show-all button reports it is toggled on;
 * that button plays its Complain feedback instead.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FourStateTickButtonScr : MonoBehaviour {

        public int ID; // ID - uniqueNess for callback
        public Sprite defaultIcon; // normal image
        public Sprite selected; // a selected state if available
        public Sprite correct; // a correct state if available
        public Sprite wrong; // a wrong state if available
        public bool isSelected; // optional to button for toggle function, in this example is used for the state of the image
        public CanvasRenderer myRenderer;
       public TickTheTrueSentenceLogic ModuleLogic;
       public GameObject ShowButton;
        
        public void ButtonClicked(){
            // Both guards return before ChangeButtonState, so a refused click changes neither the
            // sprite nor isSelected.
            if (ModuleLogic.gameMaster.checkButton.GetComponent<IInteractiveButton>().isToggleOn()){
                    ModuleLogic.gameMaster.checkButton.GetComponent<IInteractiveButton>().Complain();
                    return;
                }
            if (ModuleLogic.gameMaster.showAllButton.GetComponent<IInteractiveButton>().isToggleOn()){
                    ModuleLogic.gameMaster.showAllButton.GetComponent<IInteractiveButton>().Complain();
                    return;

                }
            ChangeButtonState();
            ModuleLogic.ButtonPressed(ID);
        }

        public void ChangeButtonState(){
            isSelected = !isSelected;
            if (isSelected){
                myRenderer.GetComponent<Image>().sprite = selected;
            }
            else{
                myRenderer.GetComponent<Image>().sprite = defaultIcon;
            }
        }

        /// <summary>
        /// The SetTo methods change only the sprite, never isSelected. Each shows its own sprite
        /// when isPressed is true and falls back to the selected sprite when it is false.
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
