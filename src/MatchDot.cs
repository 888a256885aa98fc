/*
 * A dot in a matching exercise. Clicks go to MatchLogic after a 0.31 s debounce, and hovering
 * shows a finger cursor. A solo check colours the dot's line green when linkedID equals ID and red
 * otherwise, and blocks raycasts on the dot and its linked receiver. Unchecking makes the line
 * black and restores those raycasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchDot : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public MatchLogic matchLogic;
    public Color ValrirexGreen = new Color(0, 0.8f, 0);
    public bool isReceiver;
    /// <summary>
    /// linkedID of -1 means not linked. A solo check compares it with ID.
    /// </summary>
    public int ID, linkedID=-1;
    public GameObject lineConnected;
    public bool buttonLocked;
    public SoloCheckButton soloCheckButton;
    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!buttonLocked)
        {
            // The lock is set before the unlock coroutine starts, so further presses within 0.31 s
            // are ignored.
            buttonLocked = true;
            StartCoroutine(UnlockButton());
            matchLogic.DotClicked(this);
        }
    }
    System.Collections.IEnumerator UnlockButton()
    {
        yield return new WaitForSeconds(0.31f);
        buttonLocked = false;
    }
	#endregion
	#region Solo check
	/// <summary>
	/// Flips the solo-check button's selection and then checks or unchecks to match.
	/// </summary>
	public void SoloCheckPressed1(bool playSound)
    {
        soloCheckButton.isSelected = !soloCheckButton.isSelected;
        if (soloCheckButton.isSelected)
        {
            SoloCheck(playSound);
        }
        else
        {
            SoloUncheck();
        }
    }
    public void SoloUncheck()
    {
        matchLogic.SoloCheckIsSelected(false);
        GetComponent<Image>().raycastTarget = true;
        if (linkedID != -1)
        {
            // In one-to-one mode the receiver index is linkedID. Otherwise the receiver sharing
            // this dot's line is searched for, falling back to index 0 if none matches.
            if (matchLogic.oneToOne)
            {
                matchLogic.Receivers[linkedID].GetComponent<Image>().raycastTarget = true;
            }
            else
            {
                int linkedReceiver = 0;
                for (int i = 0; i < matchLogic.Receivers.Count; i++)
                {
                    if (matchLogic.Receivers[i].lineConnected == this.lineConnected) { linkedReceiver = i; break; }
                }
                matchLogic.Receivers[linkedReceiver].GetComponent<Image>().raycastTarget = true;
            }
        }

        soloCheckButton.ChangeToCheckBlue();
        Color newColor = Color.black;
        // Black is the unchecked line colour.
        lineConnected.GetComponent<Image>().color = newColor;
        // A line with exactly one child gets the same colour on that child.
        if (lineConnected.transform.childCount == 1) { lineConnected.transform.GetChild(0).GetComponent<Image>().color = newColor; }

    }
    /// <summary>
    /// Returns true for a correct match and false otherwise.
    /// </summary>
    public bool SoloCheck(bool playSound)
    {
        matchLogic.SoloCheckIsSelected(true);
        GetComponent<Image>().raycastTarget = false;
        if (linkedID != -1)
        {
            if (matchLogic.oneToOne)
            {
                matchLogic.Receivers[linkedID].GetComponent<Image>().raycastTarget = false;
            }
            else
            {
                int linkedReceiver = 0;
                for (int i = 0; i < matchLogic.Receivers.Count; i++)
                {
                    if (matchLogic.Receivers[i].lineConnected == this.lineConnected) { linkedReceiver = i; break; }
                }
                matchLogic.Receivers[linkedReceiver].GetComponent<Image>().raycastTarget = false;
            }
        }
        // An unlinked dot (-1) counts as wrong unless its ID is also -1.
        if (linkedID == ID)
        {
            soloCheckButton.ChangeToCorrect();
            lineConnected.GetComponent<Image>().color = ValrirexGreen;
            if (lineConnected.transform.childCount == 1) { lineConnected.transform.GetChild(0).GetComponent<Image>().color = ValrirexGreen; }
            if (playSound) matchLogic.PlayCorrect();
            // MatchLogic is asked whether all solo checks are green only after a correct one.
            matchLogic.AreAllTheSoloChecksGreen();
            return true;
        }
        else
        {
            soloCheckButton.ChangeToWrong();
            lineConnected.GetComponent<Image>().color = Color.red;
            if (lineConnected.transform.childCount == 1) { lineConnected.transform.GetChild(0).GetComponent<Image>().color = Color.red; }
            if (playSound) matchLogic.PlayWrong();
            return false;
        }
    }


    #endregion
    #region IPointerEnterHandler
    /// <summary>
    /// Hovering over any dot shows the finger cursor; leaving it restores the default.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }
    #endregion
    #region IPointerExitHandler
    public void OnPointerExit(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();
    }
    #endregion
}
