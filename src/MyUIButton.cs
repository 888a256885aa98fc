/*
 * Implements IInteractiveButton for a sprite button with a hover grow, a moving shadow, a UIShiny
 * shine sweep, a delayed info bubble and a shake used to refuse input. Pressing shows the selected
 * sprite, turns off raycasts and plays a bounce. If EnableInteractionAfterClick is set, the
 * bounce's end calls EnableInteraction; otherwise the button stays off until TurnOnButton. Awake
 * must run first, because the other members use the Image and UIShiny it caches.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Coffee.UIEffects;
using System.Collections;
public class MyUIButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler {

    public int ID;

    public Sprite normalSprite;
    public Sprite selectedSprite;
    public Sprite disabledGreySprite;
    [HideInInspector]
    public Image buttonImage;

    private UIShiny uiShiny;
    
    public float shineStartPosition;
    public float shineEndPosition;
    public Vector2 shadowStartPosition;
    public Vector2 shadowEndPosition;
    public GameObject myButton;
    [SerializeField]
    private RectTransform shadowRect;
    [SerializeField]
    private LeanTweenType easeType;
    private const float transformTime = 0.25f;
    [SerializeField]
    private bool isActive = true;
    public bool EnableInteractionAfterClick;
    
    public GameObject InfoBubble;
    private IEnumerator InfoCoroutine;
    float timecounter;
    private bool isComplaining;
    private int growTweenId;

    IEnumerator ShowInfo_coroutine(){
            timecounter = Time.time;
                // Waits 0.7 s frame by frame, then runs a 0.16 s grow, a 3 s hold and a 0.16 s
                // shrink. Stopping the coroutine during the wait keeps the bubble hidden.
                while (Time.time < timecounter + 0.7f) {
                    yield return null;
                }
            InfoBubble.SetActive(true);
            LTSeq sequence = LeanTween.sequence();
            sequence.append(LeanTween.scaleX(InfoBubble,1,0.16f));
            
    
            sequence.append(3);
            sequence.append(LeanTween.scaleX(InfoBubble,0,0.16f));
            yield return null;
        }
    public void Awake() {
            
            buttonImage = myButton.GetComponent<Image>();
            // Pixels with alpha below 0.2 ignore pointer events, so clicks on transparent areas
            // pass through.
            buttonImage.alphaHitTestMinimumThreshold = 0.2f;
            
            uiShiny = myButton.GetComponent<UIShiny>();
        }

    public bool isToggleOn() {
			return false;
		}
    

    public void TurnOffButton() {
            DisableInteraction();
            SetButtonToGray();
        }
    public void TurnOnButton() {
            EnableInteraction();
            SetButtonToNormal();
        }
    void DisableInteraction(){
            isActive=false;
            
            buttonImage.raycastTarget=false;
        }
    void EnableInteraction(){
       isActive=true;
            
            buttonImage.raycastTarget=true;
            // Every re-enable also swaps the selected sprite back to the normal one.
            buttonImage.sprite = normalSprite;

        }
    /// <summary>
    /// Shakes the button 10 units right and back for three 0.125 s ping-pong loops. isComplaining
    /// blocks another shake until ComplainingComplete runs, so only one shake plays at a time.
    /// </summary>
    public void Complain() {
       
            if (!isComplaining)
            {
                isComplaining = true;
                LeanTween.moveLocal(myButton, Vector3.right * 10, 0.125f).setLoopPingPong(3).setOnComplete(ComplainingComplete);
            }
        }
    private void ComplainingComplete()
    {
        isComplaining = false;
    }

    void SetButtonToGray() {
            buttonImage.sprite = disabledGreySprite;
        }
    void SetButtonToNormal() {
            buttonImage.color=Color.white;
            buttonImage.sprite =  normalSprite;
            shadowRect.anchoredPosition = shadowStartPosition;
        }
    void MouseEnterAnimation(){
            // The grow tween's id is kept so MouseExitAnimation can cancel just that tween.
            growTweenId = LeanTween.scale(myButton,Vector3.one*1.2f,transformTime).setEaseInCirc().id;
            LeanTween.move(shadowRect, shadowEndPosition, transformTime).setEaseInCirc();
            // The shine sweeps from shineStartPosition to shineEndPosition over 1 s. At the 1 s
            // mark, a second tween jumps to start + 0.1 and eases back to start over 0.2 s.
            LeanTween.value(myButton,shineStartPosition,shineEndPosition,1).setOnUpdate((float val) =>{
                uiShiny.effectFactor = val;
            }).setEaseInOutSine();
            LeanTween.value(myButton,shineStartPosition+0.1f,shineStartPosition,0.2f).setOnUpdate((float val)=>{
                uiShiny.effectFactor = val;
             }).setEaseOutSine().setDelay(1);
        }
    void MouseExitAnimation(){
             // Cancels the hover grow so the shrink back does not fight it while it is still in
             // progress. The shine and a shake run on to their end.
             LeanTween.cancel(growTweenId);
            // Cancelling every tween on shadowRect stops the hover shadow move before it is sent
            // back.
            LeanTween.cancel(shadowRect);
            LeanTween.scale(myButton,Vector3.one,transformTime).setEaseInCirc();
            LeanTween.move(shadowRect, shadowStartPosition, 0.2f);
        }
    void ButtonDissabled(){
        LeanTween.scale(myButton,Vector3.one,transformTime).setEaseInCirc();
    }
    void ButtonClickedAnimation(){
        if(EnableInteractionAfterClick){
            // The bounce lasts 0.25 × 2.4 = 0.6 s, while the shadow returns in 0.25 / 1.4 ≈ 0.18
            // s.
            LeanTween.scale(myButton,Vector3.one,transformTime*2.4f).setEaseOutBounce().setOnComplete(EnableInteraction);
          
        }
        else{
            LeanTween.scale(myButton,Vector3.one,transformTime*2.4f).setEaseOutBounce();
        }
         LeanTween.move(shadowRect, shadowStartPosition, transformTime/1.4f).setEaseOutBounce();
    }

    bool IInteractiveButton.isActive()
		{
			return isActive;
		}
    public void OnPointerEnter(PointerEventData eventData){
            InfoCoroutine = ShowInfo_coroutine();
            StartCoroutine(InfoCoroutine);
            CursorControllerStatic.CursorToFinger();
            MouseEnterAnimation();
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            
            // The shrink back is skipped while inactive, so it does not cut the click bounce
            // short. The cursor and the bubble are reset either way.
            CursorControllerStatic.CursorToDefault();
            if (isActive)
            {
                MouseExitAnimation();
            }
            // InfoCoroutine is set only on enter, so this relies on a prior enter.
            StopCoroutine(InfoCoroutine);
            InfoBubble.SetActive(false);
            LeanTween.scaleX(InfoBubble, 0, 0.01f);
        }
    public void OnPointerDown(PointerEventData eventData){
        // The selected sprite stays until EnableInteraction restores the normal one.
        buttonImage.sprite = selectedSprite;
            
            DisableInteraction();
            ButtonClickedAnimation();
        }

    public void ActivateOrDeactivateButton(){
    }
}
