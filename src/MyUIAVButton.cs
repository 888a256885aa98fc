/*
 * Implements IInteractiveButton for a button with hover scaling and a delayed info bubble.
 * Entering starts the bubble coroutine and scales the button up. A click turns interaction off and
 * plays a bounce. The button then stays unclickable until EnableInteraction runs again through
 * TurnOnButton, SillentyUntoggle or the end of SwitchButton's flip.
 */
using UnityEngine;
    using System.Collections;
    using UnityEngine.UI; 
    using TMPro;
    using UnityEngine.EventSystems;

    public class MyUIAVButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler,IPointerExitHandler, IPointerClickHandler {
        public Sprite icon1;
        public Sprite frontButton;
        [HideInInspector]
        public Image iconRenderer;
        [HideInInspector]
        public Image buttonRenderer;
        public CanvasRenderer glowRenderer;
        public GameObject myButtonImageHolder;
        [SerializeField]
        private GameObject buttonGlow;
        public bool isActive=true;
        public LeanTweenType easeType;
        public bool isStopButton;
        private const float animationTime = 0.2f;
        public bool isToggled;
        public GameObject InfoBubble;
        private IEnumerator InfoCoroutine;
        float timecounter;
         public void Awake() {
            }
        IEnumerator ShowInfo_coroutine(){
            timecounter = Time.time;
                // Waits 0.6 s frame by frame; stopping the coroutine in this window keeps the
                // bubble hidden.
                while (Time.time < timecounter + 0.6f) {
                    yield return null;
                }
            InfoBubble.SetActive(true);
            // The bubble grows on X over 0.16 s, holds for 3 s, then shrinks back to 0.
            LTSeq sequence = LeanTween.sequence();
            sequence.append(LeanTween.scaleX(InfoBubble,1,0.16f));
            
    
            sequence.append(3);
            sequence.append(LeanTween.scaleX(InfoBubble,0,0.16f));
            yield return null;
        }

     
        public bool isToggleOn() {
                // Always false, so this button never reports being toggled on.
                return false;
        }

       
        private void SwitchButton(){
         
            // Flips the image holder half a turn instantly, then tweens its Y rotation to 0 over
            // 0.4 s and re-enables interaction when done.
            myButtonImageHolder.transform.Rotate(new Vector3(0,-180,0));
            LeanTween.rotateY(myButtonImageHolder, 0f, 0.4f).setEase(easeType)
            .setOnComplete(EnableInteraction);
        }

        

        public void TurnOffButton() {
            DisableInteraction();
            SetButtonToGray();
        }

        public void TurnOnButton() {
            EnableInteraction();
            SetButtonToNormalState();
        }

        public void DisableInteraction(){
            isActive=false;
            GetComponent<Image>().raycastTarget=false;
        }
        public void EnableInteraction(){
            isActive=true;
            GetComponent<Image>().raycastTarget=true;
        }
        public void Complain() {

        }

        public void SetButtonToGray() {
        }

        private void SetButtonToNormalState(){
        }
        
        public void SetButtonToToggledState(){
            
            
                
        }

        public void ActivateOrDeactivateButton(){
            // The flip only picks the branch; TurnOnButton and TurnOffButton then set isActive to
            // the same value again.
            isActive = !isActive;
            if(isActive){
                TurnOnButton();
            }
            else{
                TurnOffButton();
            }
        }

        void MouseEnterAnimation(){
             LeanTween.scale(gameObject,Vector3.one*1.1f,animationTime).setEaseInCirc();
        }
        void MouseExitAnimation(){
            LeanTween.scale(gameObject,Vector3.one,animationTime).setEaseInCirc();
        }
        void ButtonClickedAnimation(){
            // Two elastic tweens to scale 1, each 0.2 / 1.4 ≈ 0.14 s, with the second delayed by
            // the first's length, so the bounce spans about 0.29 s.
            LeanTween.scale(gameObject,Vector3.one,animationTime/1.4f).setEaseInElastic();
             LeanTween.scale(gameObject,Vector3.one,animationTime/1.4f).setEaseInElastic().setDelay(animationTime/1.4f);
        }

        /// <summary>
        /// Explicit interface member that exposes the public isActive field.
        /// </summary>
        bool IInteractiveButton.isActive()
		{
			return isActive;
		}
        public void OnPointerEnter(PointerEventData eventData){
            InfoCoroutine = ShowInfo_coroutine();
            StartCoroutine(InfoCoroutine);
            MouseEnterAnimation();
        }
        public void OnPointerExit(PointerEventData eventData){
            // InfoCoroutine is assigned only in OnPointerEnter, so an exit must follow an enter.
            // The shrink is skipped while inactive, as after a click, leaving the size to the
            // click tween. The bubble's X scale is reset to 0 so the next show grows from nothing.
            StopCoroutine(InfoCoroutine);
            if (isActive){
                MouseExitAnimation();
            }
            InfoBubble.SetActive(false);
            LeanTween.scaleX(InfoBubble,0,0.01f);

        }
        public void OnPointerClick(PointerEventData eventData){
            DisableInteraction();
            
            ButtonClickedAnimation();

        }

        public void Setup(){
           // The descendant named ButtonGlow must exist, since its CanvasRenderer is fetched
           // without a check.
           glowRenderer = MyGameUtilities.ReturnDecendantOfParent(gameObject,("ButtonGlow")).GetComponent<CanvasRenderer>();
        }

        public void SillentyUntoggle(){
            EnableInteraction();
        }

        public void SillentyToggle(){
            iconRenderer.color = Color.yellow;
        }

        public void HighlightButton(){
            SillentyToggle();
            iconRenderer.color = Color.yellow;
        }
    }
