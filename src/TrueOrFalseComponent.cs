/*
 * Each sentence owns the True and False buttons at the same index of the two lists. Answers walks
 * those buttons in pairs, each with whether selecting it is right, so Check, ShowAll and
 * ReInstatePlayerSelections all share one order. ShowAll saves the selections into childsChoices,
 * and ReInstatePlayerSelections reads them back in that order, so it needs a ShowAll before it.
 * PassGameMaster has to run before any button press, since ButtonPressed uses gameMaster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A true-or-false task: each sentence has a True and a False button, and choosing one takes the
/// other back. Check marks the chosen answers right or wrong and holds the buttons; Show All shows
/// the right answers; releasing them brings back the child's choices.
/// </summary>
public class TrueOrFalseComponent : MonoBehaviour, IInteractiveModuleLogic
{
    public List<FourStateTrueOrFalseButton> trueButtons = new List<FourStateTrueOrFalseButton>();
    public List<FourStateTrueOrFalseButton> falseButtons = new List<FourStateTrueOrFalseButton>();
    public List<bool> sentenceIsTrue = new List<bool>();
    public AudioClip Correct, Wrong;
    private GameMaster gameMaster;

    public void ButtonPressed(GameObject button)
    {
        FourStateTrueOrFalseButton pressed = button.GetComponent<FourStateTrueOrFalseButton>();
        // The button sits in only one of the lists, so the other IndexOf gives -1 and Max keeps
        // the real index: falseButtons[2] gives max(-1, 2) = 2.
        int sentence = Math.Max(trueButtons.IndexOf(pressed), falseButtons.IndexOf(pressed));
        FourStateTrueOrFalseButton other = trueButtons[sentence] == pressed ? falseButtons[sentence] : trueButtons[sentence];
        // The partner is cleared only when the press leaves both buttons of the sentence selected;
        // a press that unselects a button changes nothing else.
        if (pressed.isSelected && other.isSelected) { other.SetToDefault(); }
        gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
    }

    private IEnumerable<(FourStateTrueOrFalseButton button, bool isRight)> Answers()
    {
        for (int i = 0; i < sentenceIsTrue.Count; i++)
        {
            // The True button comes first, then the False one, so sentence i holds places 2i and
            // 2i+1. The count comes from sentenceIsTrue, so each button list needs at least that
            // many entries.
            yield return (trueButtons[i], sentenceIsTrue[i]);
            yield return (falseButtons[i], !sentenceIsTrue[i]);
        }
    }

    public bool Check(bool isCheckPressed, bool playSound)
    {
        bool allRight = true;
        foreach (var (button, isRight) in Answers())
        {
            // Every button must match, unselected ones too: if a true sentence is left unanswered,
            // its True button is unselected against isRight true, so the whole result is false.
            allRight &= button.isSelected == isRight;
            // The buttons stay disabled while Check is held, and are enabled again when it is
            // released.
            if (isCheckPressed) { button.DissableButton(); } else { button.EnableButton(); }
            if (!button.isSelected) { continue; }
            if (!isCheckPressed) { button.SetToSelected(); }
            else if (isRight) { button.SetToCorrect(); }
            else { button.SetToWrong(); }
        }
        // One clip plays for the whole set, and only when Check is pressed.
        if (isCheckPressed && playSound) { GetComponent<AudioSource>().PlayOneShot(allRight ? Correct : Wrong); }
        return allRight;
    }

    private bool[] childsChoices;

    public void ShowAll(bool isShowAllPressed)
    {
        // The selections are saved before the loop resets the buttons, in the same order that
        // ReInstatePlayerSelections reads them.
        childsChoices = Answers().Select(a => a.button.isSelected).ToArray();
        foreach (var (button, isRight) in Answers())
        {
            button.DissableButton();
            if (isRight) { button.SetToCorrect(); } else { button.SetToDefault(); }
        }
    }

    public void ReInstatePlayerSelections()
    {
        int i = 0;
        foreach (var (button, isRight) in Answers())
        {
            button.EnableButton();
            if (childsChoices[i++]) { button.SetToSelected(); } else { button.SetToDefault(); }
        }
    }

    public void PassGameMaster(GameMaster theGameMaster) { gameMaster = theGameMaster; }
    public bool hasShowAll() { return true; }
    /// <summary>
    /// Check can turn on again as soon as any one button of any sentence is selected.
    /// </summary>
    public bool ShouldCheckReActivate() { return trueButtons.Exists(b => b.isSelected) || falseButtons.Exists(b => b.isSelected); }
    public Modules ReturnModuleType() { return Modules.ShowLogic; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration() { }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action action) { }
}
