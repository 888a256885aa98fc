/*
 * A button that asks GameMaster to show or hide the whiteboard panel and turns itself to match. It
 * has hover scaling, a shine sweep and a delayed info bubble. On pointer down it calls
 * ToggleWhiteboardPanel, then reads isWhiteboardPanelSelectedToBeVisible. It rotates the button
 * and shadow to 0 degrees on z when the panel is visible and to 180 when it isn't, then bounces
 * the button back to normal scale. isToggleOn returns false in every case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyUIToggleWhiteBoardButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public int ID;
    [HideInInspector]
    public Image buttonImage;
    public GameMaster master;

    [SerializeField] private bool isActive = true;
    public float shineStartPosition;
    public float shineEndPosition;
    public bool EnableInteractionAfterClick = false;
    public Coffee.UIEffects.UIShiny uiShiny;

    public GameObject myButton;
    [SerializeField] private RectTransform shadowRect;
    [SerializeField] private LeanTweenType easeType;
    private const float transformTime = 0.25f;

    public GameObject InfoBubble;
    IEnumerator InfoCoroutine;
    float timecounter;

    IEnumerator ShowInfo_coroutine()
    {
        timecounter = Time.time;

        // The bubble waits 0.7 seconds here, against 0.6 on the book button.
        while (Time.time < timecounter + 0.7f)
        {
            yield return null;
        }

        InfoBubble.SetActive(true);

        LTSeq s = LeanTween.sequence(true);
        s.append(LeanTween.scaleX(InfoBubble, 1f, 0.16f));
        s.append(3f);
        s.append(LeanTween.scaleX(InfoBubble, 0f, 0.16f));

        yield return null;
    }

    public void Awake()
    {
        // buttonImage is hidden in the inspector and taken from myButton here, so it is only set
        // after Awake.
        buttonImage = myButton.GetComponent<Image>();
    }

    public bool isToggleOn()
    {
        return false;
    }

    public void TurnOffButton()
    {
        DisableInteraction();
        SetButtonToGray();
    }

    public void TurnOnButton()
    {
        EnableInteraction();
        SetButtonToNormal();
    }

    private void DisableInteraction()
    {
        isActive = false;
        buttonImage.raycastTarget = false;
    }

    private void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
    }

    void SetButtonToGray()
    {
    }

    void SetButtonToNormal()
    {
        buttonImage.color = Color.white;
    }

    void MouseEnterAnimation()
    {
        LeanTween.scale(myButton, Vector3.one * 1.1f, transformTime).setEaseInCirc();
        // The shadow is scaled with the button, so the two stay the same size.
        LeanTween.scale(shadowRect, Vector3.one * 1.1f, transformTime).setEaseInCirc();

        LeanTween.value(myButton, shineStartPosition, shineEndPosition, 1).setOnUpdate((float val) =>
        {
            uiShiny.effectFactor = val;
        }).setEaseInOutSine();

        LeanTween.value(myButton, shineStartPosition+0.1f, shineStartPosition, 0.2f).setOnUpdate((float val) =>
        {
            uiShiny.effectFactor = val;
        }).setEaseOutSine().setDelay(1f);
    }

    void MouseExitAnimation()
    {
        LeanTween.scale(myButton, Vector3.one, transformTime).setEaseInCirc();
        LeanTween.scale(shadowRect, Vector3.one, transformTime).setEaseInCirc();
    }

    void ButtonDissabled()
    {
        LeanTween.scale(myButton, Vector3.one, transformTime).setEaseInCirc();
    }

    void ButtonClickedAnimation()
    {
        // The bounce returns the button from the hover scale of 1.1 to 1 over 0.6 seconds.
        LeanTween.scale(myButton, Vector3.one, 0.6f).setEaseOutBounce();
    }

    bool IInteractiveButton.isActive()
    {
        return isActive;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);

        MouseEnterAnimation();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // While the button is inactive, exiting leaves the hover scale and any bubble as they are.
        if (isActive == true)
        {
            MouseExitAnimation();

            StopCoroutine(InfoCoroutine);

            InfoBubble.SetActive(false);
            LeanTween.scaleX(InfoBubble, 0, 0.01f);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The toggle runs first, so the flag read next already holds the new visibility.
        master.ToggleWhiteboardPanel();

        if (master.isWhiteboardPanelSelectedToBeVisible)
        {
            LeanTween.rotateZ(myButton, 0, 0.5f);
            LeanTween.rotateZ(shadowRect.gameObject, 0, 0.5f);
        }
        else
        {
            LeanTween.rotateZ(myButton, 180, 0.5f);
            LeanTween.rotateZ(shadowRect.gameObject, 180, 0.5f);
        }

        ButtonClickedAnimation();
    }

    public void SetButtonToOn()
    {
        // Unlike the 0.5-second tweens in OnPointerDown, this sets both rotations to zero at once.
        myButton.transform.GetComponent<RectTransform>().eulerAngles = Vector3.zero;
        shadowRect.eulerAngles = Vector3.zero;
    }

    public void ActivateOrDeactivateButton()
    {
    }

    public void Complain()
    {
    }
}
