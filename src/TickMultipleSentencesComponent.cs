using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of sentences of which several are true: each tick is the child's own. While Check or
/// Show All is on a tick is refused and undone.
/// </summary>
public class TickMultipleSentencesComponent : MonoBehaviour
{
    public TickMultipleSentenceLogic ModuleLogic;
    public List<FourStateTickButtonMultipleTickSentences> buttons = new List<FourStateTickButtonMultipleTickSentences>();
    public List<int> trueSentenceIDs = new List<int>();

    public void ButtonPressed(int ID)
    {
        GameMaster gameMaster = ModuleLogic.gameMaster;
        foreach (GameObject guard in new[] { gameMaster.checkButton, gameMaster.showAllButton })
        {
            if (guard.GetComponent<IInteractiveButton>().isToggleOn())
            {
                buttons.Find(button => button.ID == ID).ChangeButtonState();
                guard.GetComponent<IInteractiveButton>().Complain();
                return;
            }
        }
        gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
    }

    /// <summary>Marks the ticked sentences right or wrong (or back to ticked); true when the ticks are exactly the true ones.</summary>
    public bool Check(bool isCheckPressed)
    {
        bool allRight = true;
        foreach (FourStateTickButtonMultipleTickSentences button in buttons)
        {
            bool isTrue = trueSentenceIDs.Contains(button.ID);
            allRight &= button.isSelected == isTrue;
            if (!button.isSelected) { continue; }
            if (!isCheckPressed) { button.SetToCorrect(false); }
            else if (isTrue) { button.SetToCorrect(true); }
            else { button.SetToWrong(true); }
        }
        return allRight;
    }

    public void ShowAll()
    {
        foreach (FourStateTickButtonMultipleTickSentences button in buttons)
        {
            if (trueSentenceIDs.Contains(button.ID)) { button.SetToCorrect(true); } else { button.SetToDefault(true); }
        }
    }

    public void ReInstatePlayerSelections()
    {
        foreach (FourStateTickButtonMultipleTickSentences button in buttons) { button.SetToDefault(!button.isSelected); }
    }
}
