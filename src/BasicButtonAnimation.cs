/*
 * Makes the object pulse by ping-pong scaling it toward 1.2 over 1.6 s each way, starting in
 * Start. Hovering cancels the pulse and leaves the scale where it stopped. Leaving starts a new
 * pulse from that scale.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;
using TMPro;
public class BasicButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    private IEnumerator Bounce;
    private float bouncetime = 1.6f;
    private LTDescr myTween;
    public void OnPointerEnter(PointerEventData eventData){
        LeanTween.cancel(myTween.id,false);
    }
    public void OnPointerExit(PointerEventData eventData){
        myTween = LeanTween.scale(gameObject,Vector3.one*1.2f,bouncetime).setLoopPingPong();
    }

    public void Start(){
        myTween = LeanTween.scale(gameObject,Vector3.one*1.2f,bouncetime).setLoopPingPong();
    }
    void OnMouseOver(){
    }    
        
}
