/*
 * Runs a task made of several TickMultipleSentencesComponent groups: Check, Show All and its
 * release are passed on to every group, and their results are combined into one answer and one
 * sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The task of ticking several true sentences, in groups: Check, Show All and releasing it act on
/// every group.
/// </summary>
public class TickMultipleSentenceLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public GameMaster gameMaster;
    public List<TickMultipleSentencesComponent> groups = new List<TickMultipleSentencesComponent>();
    public AudioClip Correct, Wrong;

    public bool Check(bool isCheckPressed, bool playSound)
    {
        bool allRight = true;
        // The non-short-circuit &= still calls Check on every group after one fails, so each group
        // is marked; with no groups the result is true.
        foreach (TickMultipleSentencesComponent group in groups) { allRight &= group.Check(isCheckPressed); }
        // One sound for the whole task, and only on a real Check press.
        if (isCheckPressed && playSound) { GetComponent<AudioSource>().PlayOneShot(allRight ? Correct : Wrong); }
        return allRight;
    }

    public void ShowAll(bool isShowAllPressed) { groups.ForEach(group => group.ShowAll()); }
    public void ReInstatePlayerSelections() { groups.ForEach(group => group.ReInstatePlayerSelections()); }
    public void PassGameMaster(GameMaster theGameMaster) { gameMaster = theGameMaster; }
    public bool hasShowAll() { return true; }
    /// <summary>
    /// Check is offered again while any button in any group is selected.
    /// </summary>
    public bool ShouldCheckReActivate() { return groups.Exists(group => group.buttons.Exists(button => button.isSelected)); }
    public Modules ReturnModuleType() { return Modules.ShowLogic; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration() { }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action action) { }
}
