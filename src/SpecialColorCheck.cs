using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A colouring check of its own kind: each area is marked on its own, a tick where its colour is the
/// right one and a cross where it is not.
/// </summary>
public class SpecialColorCheck : MonoBehaviour
{
    public List<Image> areas = new List<Image>();
    public List<Color> rightColours = new List<Color>();
    public List<Image> marks = new List<Image>();
    public Sprite tick, cross;
    public AudioClip Correct, Wrong;

    public bool MassCheck(bool isCheckPressed, bool playSound)
    {
        bool allRight = true;
        for (int i = 0; i < areas.Count; i++)
        {
            bool right = areas[i].color == rightColours[i];
            allRight &= right;
            marks[i].sprite = right ? tick : cross;
            marks[i].gameObject.SetActive(true);
        }
        if (playSound) { GetComponent<AudioSource>().PlayOneShot(allRight ? Correct : Wrong); }
        return allRight;
    }

    public void MassCheckUncheck()
    {
        DisableChecks();
    }

    public void ReInstatePlayerSelections()
    {
        DisableChecks();
    }

    public void DisableChecks()
    {
        foreach (Image mark in marks) { mark.gameObject.SetActive(false); }
    }
}
