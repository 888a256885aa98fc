/*
 * A two-state flip button that switches between a coursebook sprite and a workbook sprite. A click
 * flips isToggled, turns off input, and rotates the button and its shadow to 90 degrees on y.
 * TheOtherHalf then sets the sprite, jumps the button to -90 and tweens it back to 0, so the new
 * face appears to turn in. Hovering enlarges the button, sweeps a shine effect, and after 0.6
 * seconds pops up an info bubble whose label names the current state. TurnOffButton hides the
 * whole object, and TurnOnButton shows it again and restores input after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyUIBookTypeButton : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{       
    public bool makeButtonSound = true;
    [SerializeField]
    public Sprite courseBook;
    [SerializeField]
    public Sprite workBook;
    public float shineStartPosition;
    public float shineEndPosition;
    public UnityEngine.Vector2 shadowStartPosition;
    public UnityEngine.Vector2 shadowEndPosition;
    public Coffee.UIEffects.UIShiny uiShiny;
    public Image buttonImage;
    public GameObject myButton;

    [SerializeField] private RectTransform shadowRect;
    public LeanTweenType easeType;
    private const float animationTime = 0.2f;
    public bool isActive = true;
    [SerializeField] public bool isToggled = false;
    [SerializeField] private string infoForSecond;
    public GameObject InfoBubble;
    IEnumerator InfoCoroutine;
    float timecounter;

    IEnumerator ShowInfo_coroutine()
    {
        // The loop polls each frame until 0.6 seconds of game time have passed. If OnPointerExit
        // stops the coroutine before then, the bubble never appears.
        timecounter = Time.time;

        while (Time.time < timecounter + 0.6f)
        {
            yield return null;
        }

        InfoBubble.SetActive(true);

        // The sequence grows the bubble's width to 1 over 0.16 seconds, holds for 3 seconds, then
        // shrinks it to 0. LeanTween runs it apart from the coroutine.
        LTSeq s = LeanTween.sequence(true);
        s.append(LeanTween.scaleX(InfoBubble, 1f, 0.16f));
        s.append(3f);
        s.append(LeanTween.scaleX(InfoBubble, 0f, 0.16f));

        yield return null;
    }

    public bool isToggleOn()
    {
        return isToggled;
    }

    public void HardSetToWordsAndGrammar()
    {
        // This forces the coursebook state and label without animation. Unlike SillentyToggle, it
        // also updates the bubble text, and it does nothing when the button is already toggled.
        if(isToggled == false)
        {
            isToggled = true;
            buttonImage.sprite = courseBook;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Coursebook";
        }
    }

    void SwitchButton()
    {
        if (isToggled == true)
        {
            buttonImage.sprite = courseBook;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Coursebook";
        }
        else
        {
            buttonImage.sprite = workBook;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = infoForSecond;
        }
        // SetBackToBlue runs when this rotation finishes, and it sets the workbook sprite and a
        // white colour in either state.
        LeanTween.rotateY(myButton, 0, 0.4f).setEase(easeType).setOnComplete(SetBackToBlue);

        LeanTween.delayedCall(3.2f, EnableInteraction); //after the click animation

    }

    public void TurnOffButton()
    {
        DisableInteraction();
        SetButtonToGray();
    }

    public void TurnOnButton()
    {
        // Interaction comes back 2.4 seconds later, while the button shows and its sprite updates
        // right away.
        gameObject.SetActive(true);
        LeanTween.delayedCall(2.4f, EnableInteraction);

        if(isToggled == true)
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
        // With raycastTarget off, this image no longer catches pointer raycasts.
        buttonImage.raycastTarget = false;
    }

    public void EnableInteraction()
    {
        isActive = true;
        buttonImage.raycastTarget = true;
    }

    void SetButtonToGray()
    {
        // The gray state is shown by deactivating the whole object.
        gameObject.SetActive(false);
    }

    public void SetBackToBlue()
    {
        buttonImage.sprite = workBook;
        buttonImage.color = Color.white;
    }

    public void SetButtonToNormalState()
    {
        buttonImage.sprite = workBook;
        buttonImage.color = Color.white;
    }

    public void SetButtonToToggledState()
    {
        buttonImage.sprite = courseBook;
    }

    public void ActivateOrDeactivateButton()
    {
        // The flag is flipped before the call, so an active button is turned off and an inactive
        // one is turned on.
        isActive = !isActive;

        if (isActive)
        {
            TurnOnButton();
        }
        else
        {
            TurnOffButton();
        }
    }

    void MouseEnterAnimation()
    {
        LeanTween.scale(myButton, Vector3.one * 1.1f, animationTime).setEaseInCirc();

        // The first tween sweeps the shine from start to end over 1 second. The second waits 1
        // second, then eases from start + 0.1 back to start over 0.2 seconds. Example: with start
        // 0 and end 1, the shine runs 0 to 1, then 0.1 to 0.
        LeanTween.value(myButton, shineStartPosition, shineEndPosition, 1).setOnUpdate((float val) =>
        {
            uiShiny.effectFactor = val;
        }).setEaseInOutSine();

        LeanTween.value(myButton, shineStartPosition+0.1f, shineStartPosition, animationTime).setOnUpdate((float val) =>
        {
            uiShiny.effectFactor = val;
        }).setEaseOutSine().setDelay(1f);
    }

    void MouseExitAnimation()
    {
        LeanTween.scale(myButton, Vector3.one, animationTime).setEaseInCirc();
    }

    void ButtonClickedAnimation()
    {
        // The sprite and label already reflect the new isToggled, because OnPointerClick flips it
        // before calling this.
        if (isToggled == true)
        {
            buttonImage.sprite = courseBook;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Coursebook";
        }
        else
        {
            buttonImage.sprite = workBook;
            InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = infoForSecond;
        }

        // In the first half, the button and its shadow turn edge-on at 90 degrees, and
        // TheOtherHalf runs when the button's tween completes.
        LeanTween.rotateY(myButton, 90, animationTime).setOnComplete(TheOtherHalf);

        LeanTween.rotateY(shadowRect.gameObject, 90, animationTime);
    
    }

    public void TheOtherHalf()
    {
        if (isToggled == true)
        {
            buttonImage.sprite = courseBook;
        }
        else
        {
            buttonImage.sprite = workBook;
        }
        // Rotating by -180 from 90 leaves the button at -90, so the tween back to 0 shows the new
        // face turning in. The shadow turns back from 90 with it.
        myButton.transform.Rotate(new Vector3(0, -180, 0));
        LeanTween.rotateY(myButton, 0, animationTime).setEase(easeType);
        LeanTween.rotateY(shadowRect.gameObject, 0, animationTime).setEase(easeType);
    }


    bool IInteractiveButton.isActive()
    {
        return isActive;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        InfoCoroutine = ShowInfo_coroutine();
        StartCoroutine(InfoCoroutine);

        CursorControllerStatic.CursorToFinger();
        MouseEnterAnimation();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopCoroutine(InfoCoroutine);

        CursorControllerStatic.CursorToDefault();
        MouseExitAnimation();

        // The bubble is hidden at once and its width is set to 0, so the next show grows from
        // zero.
        InfoBubble.SetActive(false);
        LeanTween.scaleX(InfoBubble, 0, 0.01f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Interaction is turned off here, and the shown click path never calls EnableInteraction
        // again.
        isToggled = !isToggled;
        DisableInteraction();
        ButtonClickedAnimation();
    }

    public void SillentyUntoggle()
    {
        // The silent setters change only the state and sprite, leaving the bubble label and
        // rotation as they are.
        isToggled = false;
        buttonImage.sprite = workBook;
    }

    public void SillentyToggle()
    {
        isToggled = true;
        buttonImage.sprite = courseBook;
    }

    public void Complain()
    {
    }
}
