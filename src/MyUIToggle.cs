/*
 * A toggle button that flips its state on pointer down and then animates. The animation is either
 * a flip around Y with a sprite swap, or a short blink through the middle sprite. Interaction
 * stays off from the click until that animation ends, so a second click cannot land mid-animation.
 * Hovering scales the button up, sweeps a shine effect and shows an info bubble after a delay.
 * TurnOffButton and TurnOnButton grey the button out or restore it to the sprite matching
 * isToggled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class MyUIToggle : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public Image buttonImage;

    [SerializeField]
    public Sprite upSprite;
    [SerializeField]
    public Sprite downSprite;
    [SerializeField]
    public Sprite middleSprite;
    [SerializeField]
    public Sprite disabledGreySprite;

    public GameObject myButton;

    [SerializeField] private RectTransform shadowRect;
    public float shineStartPosition;
    public float shineEndPosition;

    public Vector2 shadowStartPosition;
    public Vector2 shadowEndPosition;
    public bool makeButtonSound = true;
    public bool isActive = true;

    public bool EnableInteractionAfterClick = false;

    public Coffee.UIEffects.UIShiny uiShiny;

    public GameObject myButtonImageHolder;

    const float animationTime = 0.2f;
    [SerializeField]
    public bool isToggled = false;

    [SerializeField]
    private bool isComplaining = false;

    public bool rotateAnimation = true;

    public GameObject InfoBubble;
    IEnumerator InfoCoroutine;
    private float timecounter;

    public LeanTweenType easeType;

    public void Awake()
    {
        // Pixels of the button image with alpha below 0.2 are ignored by pointer hits; the
        // animation-time constant is reused as that value.
        buttonImage.alphaHitTestMinimumThreshold = animationTime;
    }

    IEnumerator ShowInfo_coroutine()
    {
        timecounter = Time.time;
        // The bubble appears only after the pointer has stayed on the button for 0.6 seconds;
        // OnPointerExit stops this wait.
        while (Time.time < timecounter + 0.6f)
        {
            yield return null;
        }
        InfoBubble.SetActive(true);
        // Scales the bubble open over 0.16 s, holds it for 3 s, then scales it back to zero while
        // it stays active.
        LTSeq s = LeanTween.sequence(true);

        s.append(LeanTween.scaleX(InfoBubble, 1f,0.16f));
        s.append(3f);
        s.append(LeanTween.scaleX(InfoBubble, 0f, 0.16f));

        yield return null;
    }

    public bool isToggleOn()
    {
        return isToggled;
    }

    private void SwitchButton()
    {
        myButtonImageHolder.transform.Rotate(new Vector3(0, -180, 0));
        // The 180-degree turn is applied instantly, then tweened back to 0 over 0.4 s, re-enabling
        // interaction at the end.
        LeanTween.rotateY(myButtonImageHolder, 0, 0.4f).setEase(easeType).setOnComplete(EnableInteraction);
    }

    public void TurnOffButton()
    {
        DisableInteraction();
        SetButtonToGray();
    }

    public void TurnOnButton()
    {
        EnableInteraction();
        if (isToggled)
        {
            SetButtonToToggledState();
        }
        else
        {
            SetButtonToNormalState();
        }
    }

    private void DisableInteraction()
    {
        isActive = false;

        Debug.Log(gameObject.name);
        Debug.Log(buttonImage.name);
        // Without raycast hits the image no longer receives pointer events until EnableInteraction
        // runs.
        buttonImage.raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
    }

    public void Complain()
    {
        // The flag stops a second shake from starting while one is running; ComplainingComplete
        // clears it.
        if (!isComplaining)
        {
            isComplaining = true;
            // Shakes 10 units to the right and back in ping-pong loops.
            LeanTween.moveLocal(myButtonImageHolder, Vector3.right * 10, 0.1f).setLoopPingPong(3).setOnComplete(ComplainingComplete);
        }
    }

    private void ComplainingComplete()
    {
        isComplaining = false;
    }

    private void SetButtonToGray()
    {
        buttonImage.sprite = disabledGreySprite;
    }

    public void SetBackToBlue()
    {
        buttonImage.sprite = upSprite;
    }

    public void SetButtonToNormalState()
    {
        buttonImage.sprite = upSprite;
    }

    public void SetButtonToToggledState()
    {
        buttonImage.sprite = downSprite;
    }

    public void ActivateOrDeactivateButton()
    {
        // TurnOnButton and TurnOffButton set isActive again, so the flag ends up matching the
        // branch taken.
        isActive = !isActive;
        if(isActive)
        {
            TurnOnButton();
        }
        else
        {
            TurnOffButton();
        }
    }

    private void MouseEnterAnimation()
    {
        LeanTween.scale(gameObject, (Vector3.one * 1.1f), animationTime).setEaseInCirc();
    }

    private void MouseExitAnimation()
    {
        LeanTween.scale(gameObject,  Vector3.one , animationTime).setEaseInCirc();
    }

    private void ButtonClickedAnimation()
    {
        if (rotateAnimation)
        {
            // The sprite for the new state is set before the first half-turn.
            if (isToggled)
            {
                buttonImage.sprite = downSprite;
            }
            else
            {
                buttonImage.sprite = upSprite;
            }

            // Turns to 90 degrees, where the image is edge-on, then TheOtherHalf finishes the
            // flip.
            LeanTween.rotateY(myButtonImageHolder, 90, animationTime).setOnComplete(TheOtherHalf);
        }
        else
        {
            StartCoroutine(EyeBlink_coroutine());
        }
    }

    /// <summary>
    /// Shows the middle sprite for 0.1 s before the final sprite for the new state, then re-enables
    /// interaction.
    /// </summary>
    IEnumerator EyeBlink_coroutine()
    {
        if(isToggled)
        {
            buttonImage.sprite = middleSprite;
            yield return new WaitForSeconds(0.1f);
            buttonImage.sprite = downSprite;
        }
        else
        {
            buttonImage.sprite = middleSprite;
            yield return new WaitForSeconds(0.1f);
            buttonImage.sprite = upSprite;
        }
        EnableInteraction();
    }

    public void TheOtherHalf()
    {
        // Jumps from 90 to -90 degrees, so the tween back to 0 keeps turning in the same direction
        // as the first half.
        myButtonImageHolder.transform.Rotate(new Vector3(0, -180, 0));
        LeanTween.rotateY(myButtonImageHolder, 0, animationTime).setEase(easeType).setOnComplete(EnableInteraction);
    }

    bool IInteractiveButton.isActive()
    {
        return isActive;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The coroutine is kept so OnPointerExit can stop the pending bubble.
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);
        MouseEnterAnimation();

        // Sweeps the shine from start to end over 1 s.
        LeanTween.value(myButton, shineStartPosition, shineEndPosition, 1f).setOnUpdate(
        (float val) => {
            uiShiny.effectFactor = val;
        }).setEaseInOutSine();

        // After a 1 s delay, when the sweep has finished, eases the shine from just past the start
        // back to the start over 0.2 s.
        LeanTween.value(myButton, shineStartPosition + 0.1f, shineStartPosition, animationTime).setOnUpdate(
        (float val) => {
            uiShiny.effectFactor = val;
        }).setEaseOutSine().setDelay(1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopCoroutine(InfoCoroutine);
        MouseExitAnimation();
        InfoBubble.SetActive(false);
        // Resets the bubble's width to zero so the next show scales up from nothing.
        LeanTween.scaleX(InfoBubble, 0f, 0.01f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Toggles first so the click animation shows the new state.
        isToggled = !isToggled;
        DisableInteraction();
        ButtonClickedAnimation();
    }

    /// <summary>
    /// Changes state and sprite with no animation and no change to interaction; it uses the Image
    /// on myButton, not buttonImage.
    /// </summary>
    public void SillentyUntoggle()
    {
        isToggled = false;
        myButton.GetComponent<Image>().sprite = upSprite;
    }

    public void SillentyToggle()
    {
        isToggled = true;
        myButton.GetComponent<Image>().sprite = downSprite;
    }

}
