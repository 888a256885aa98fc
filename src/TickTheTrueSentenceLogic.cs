using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tick the true sentence: one sentence of the group is ticked at a time. Check marks the ticked
/// one right or wrong; Show All ticks the true one; releasing it brings back the child's tick.
/// </summary>
public class TickTheTrueSentenceLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public GameMaster gameMaster;
    public List<FourStateTickButtonScr> buttons = new List<FourStateTickButtonScr>();
    public int trueSentenceID;
    public AudioClip Correct, Wrong;

    /// <summary>A tick on one sentence takes it off the one ticked before.</summary>
    public void ButtonPressed(int ID)
    {
        foreach (FourStateTickButtonScr button in buttons)
        {
            if (button.ID != ID && button.isSelected) { button.ChangeButtonState(); }
        }
        gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
    }

    public bool Check(bool isCheckPressed, bool playSound)
    {
        bool right = false;
        foreach (FourStateTickButtonScr button in buttons)
        {
            if (!button.isSelected) { continue; }
            right = button.ID == trueSentenceID;
            if (!isCheckPressed) { button.SetToCorrect(false); }
            else if (right) { button.SetToCorrect(true); }
            else { button.SetToWrong(true); }
        }
        if (isCheckPressed && playSound) { GetComponent<AudioSource>().PlayOneShot(right ? Correct : Wrong); }
        return right;
    }

    public void ShowAll(bool isShowAllPressed)
    {
        foreach (FourStateTickButtonScr button in buttons) { button.SetToDefault(true); }
        buttons.Find(button => button.ID == trueSentenceID).SetToCorrect(true);
    }

    public void ReInstatePlayerSelections()
    {
        foreach (FourStateTickButtonScr button in buttons) { button.SetToDefault(!button.isSelected); }
    }

    public void PassGameMaster(GameMaster theGameMaster) { gameMaster = theGameMaster; }
    public bool hasShowAll() { return true; }
    public bool ShouldCheckReActivate() { return buttons.Exists(button => button.isSelected); }
    public Modules ReturnModuleType() { return Modules.ShowLogic; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration() { }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action action) { }
}
