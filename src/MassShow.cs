/*
 * Toggle that shows or hides all listed ShowAndHideMyFirstChild items at once. Child 0 holds the
 * label and child 1 the eye icon. While everything is shown, the items' raycasts are off so they
 * can't be toggled one by one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class MassShow : MonoBehaviour, IPointerDownHandler
{
    public ShowAndHideMyFirstChild[] allSoloShowButtons;
    bool showAll;
    TMP_Text myText;
    Image myImage;
    public Sprite EyesOpen, EyesClosed;
    public void Awake()
    {
        myText = transform.GetChild(0).GetComponent<TMP_Text>();
        myImage = transform.GetChild(1).GetComponent<Image>();
    }
    public void OnEnable()
    {
        // Every enable resets the toggle to its hidden state with the closed-eye icon.
        showAll = false;
        myImage.sprite = EyesClosed;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        showAll = !showAll;
        if (showAll)
        {
            for (int i = 0; i < allSoloShowButtons.Length; i++)
            {
                // Only items not yet visible are shown, so items already open are left as they
                // are.
                if(!allSoloShowButtons[i].isVisible)
                    allSoloShowButtons[i].Show();
                allSoloShowButtons[i].GetComponent<Image>().raycastTarget = false;
            }
            myImage.sprite = EyesOpen;
            myText.text = "Hide";
        }
        else
        {
            for (int i = 0; i < allSoloShowButtons.Length; i++)
            {
                if (!allSoloShowButtons[i].isVisible)
                    allSoloShowButtons[i].Hide();
                // Raycasts are turned back on so each item can be toggled on its own again.
                allSoloShowButtons[i].GetComponent<Image>().raycastTarget = true;
            }
            myImage.sprite = EyesClosed;
            myText.text = "Show All";
        }
    }
}
