/*
 * Runs an ordered reveal task: tiles must be pressed in sequence, and each correct press shows the
 * next item in ItemsToShow, plays Correct and flashes the tile green, while a wrong press plays
 * Wrong and flashes red. stepMade is the shared progress count; when it reaches the number of
 * items, the module celebrates once and stops pointer input on the listed images. ShowItButtons
 * show or hide single items by ID, ShowAll reveals everything, and ReInstatePlayerSelections hides
 * items past the progress and every button's item.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShowLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public List<GameObject> ItemsToShow = new List<GameObject>();
    public List<ShowItButton> showButtons = new List<ShowItButton>();

    /// <summary>
    /// Number of correct presses so far, which is also the index of the next item to reveal.
    /// </summary>
    public int stepMade;

    AudioSource audioSource;
    public AudioClip Correct;
    public AudioClip Wrong;

    GameMaster gameMaster;
    /// <summary>
    /// Every tile press writes this and SetColorCallback reads it, so a new press moves any flash
    /// still running onto the new tile.
    /// </summary>
    Image lastClickedTile;

    public void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    public void Start()
    {
        BookNavigation.goStraightToTent = true;
    }

    public bool Check(bool isCheckPressed, bool playSound)
    {
        return false;
    }

    public bool hasShowAll()
    {
        return true; 
    }

    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
    }

    /// <summary>
    /// Hides items from stepMade on, then the item of every button, found by the button's ID,
    /// which must be an index of ItemsToShow.
    /// </summary>
    public void ReInstatePlayerSelections()
    {
        for (int i = stepMade; i < ItemsToShow.Count; i++)
        {
            ItemsToShow[i].SetActive(false);
        }

        for (int i = 0; i < showButtons.Count; i++)
        {
            // ChangeToBlue also clears the button's isSelected, so its next press shows the item
            // again.
            showButtons[i].ChangeToBlue();
            ItemsToShow[showButtons[i].ID].SetActive(false);

        }
    }

    public Modules ReturnModuleType()
    {
        return Modules.ShowLogic;
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    /// <summary>
    /// Does not advance stepMade, so tile order still applies afterward; isShowAllPressed is not
    /// read.
    /// </summary>
    public void ShowAll(bool isShowAllPressed)
    {
        for (int i = 0; i < ItemsToShow.Count; i++)
        {
            ItemsToShow[i].SetActive(true);
        }
        for (int i = 0; i < showButtons.Count; i++)
        {
            showButtons[i].ChangeToOrange();
        }
    }

    public void SoloShow(int ID, bool shouldShow)
    {
        if (shouldShow)
        {
            ItemsToShow[ID].SetActive(true);
        }
        else
        {
            ItemsToShow[ID].SetActive(false);
        }
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }

    /// <summary>
    /// stepIndex is 1-based: with stepMade at 2, only stepIndex 3 is correct, which reveals
    /// ItemsToShow[2] and raises stepMade to 3.
    /// </summary>
    public void TilePlessed(int stepIndex, Transform tileParent)
    {
        lastClickedTile = tileParent.GetChild(1).GetComponent<Image>();

        if (stepMade == stepIndex - 1)
        {
            audioSource.clip = Correct;
            ItemsToShow[stepMade].SetActive(true);
            LeanTween.value(tileParent.GetChild(1).gameObject, SetColorCallback, Color.green, Color.white, 0.55f); ;
            stepMade++;
            if (stepMade == ItemsToShow.Count)
            {
                Celebrate();
            }
        }
        else
        {
            audioSource.clip = Wrong;
            LeanTween.value(tileParent.transform.GetChild(1).gameObject, SetColorCallback, Color.red, Color.white, 0.55f); ;
        }

        audioSource.Play();
    }

    void SetColorCallback(Color c)
    {
        c.a = 1;
        lastClickedTile.color = c;
    }

    #region Celebration
    bool haveWeCelebrated;
    public Image[] ImagesToDisableWithCelebration;

    public void Celebrate()
    {
        // Only the first call celebrates; later calls return at once.
        if (haveWeCelebrated)
        { return; }
        else
        { haveWeCelebrated = true; }

        StartCelebration();
        LockAllButtons();
    }

    private void LockAllButtons()
    {
        // With raycastTarget off, these images no longer catch pointer presses.
        for (int i = 0; i < ImagesToDisableWithCelebration.Length; i++)
        {
            ImagesToDisableWithCelebration[i].raycastTarget = false;
        }
    }

    public void StartCelebration()
    {
        TaskCelebrationManager taskCelebrationManager = GetComponent<TaskCelebrationManager>();

        // The celebration manager is optional; without one, only the lock happens.
        if (taskCelebrationManager != null)
        {
            taskCelebrationManager.StartCelebration();
        }
    }
    #endregion

    public void SecondarySoundWantsMainTrackToPause()
    {
    }

    #region ActionIconManager

    public void RegisterAnAction(int index, Action action)
    {
    }

    #endregion
}
