/*
 * Gives a UI object hover and click feedback with LeanTween: entering scales it to 1.1 over 0.2 s,
 * and leaving scales it back to 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;


public class IndependantButton : MonoBehaviour, IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler {
    [SerializeField]
    private const float animationTime = 0.2f;

    void MouseEnterAnimation(){
        LeanTween.scale(gameObject,Vector3.one*1.1f,animationTime).setEaseInCirc();
    }
    void MouseExitAnimation(){
        LeanTween.scale(gameObject,Vector3.one,animationTime).setEaseInCirc();
    }
    void ButtonClickedAnimation(){
        // The click tween runs for 0.2 / 1.4 ≈ 0.14 s, easing elastically to full size.
        LeanTween.scale(gameObject,Vector3.one,animationTime/1.4f).setEaseInElastic();
    }
    public void OnPointerEnter(PointerEventData eventData){
        MouseEnterAnimation();
        
    }
    public void OnPointerExit(PointerEventData eventData){
        MouseExitAnimation();

    }
    public void OnPointerClick(PointerEventData eventData){
        ButtonClickedAnimation();
    }
}
