/*
 * Press feedback: the object shrinks to 95% while pressed, and a message appears and fades out
 * over 3 s.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class MakeImageSmallerOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
   public TMP_Text messageText;
	void OnEnable()
	{
		// The message starts hidden every time the object is enabled.
		this.messageText.alpha = 0;
	}
	#region IPointerDownHandler implementation
	public void OnPointerDown(PointerEventData eventData)
    {
        this.gameObject.GetComponent<RectTransform>().localScale = Vector3.one * 0.95f;
        messageText.alpha = 1;
        // The zero-time fade to 1 shows the message at once, replacing any fade still running. The
        // 3 s fade to 0 then ignores time scale.
        messageText.CrossFadeAlpha(1,0,true);
        messageText.CrossFadeAlpha(0, 3, true);
	}
	#endregion
	#region IPointerUpHandler implementation
	public void OnPointerUp(PointerEventData eventData)
	{
		this.gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
	}
	#endregion
}
