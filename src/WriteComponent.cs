using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is the class that controls the writing polt. It doesn't need a manager as it works as a single instance.
/// The only thing that it has is an inner second instance, that it activates and deactivates itself.
///
/// It uses the ButtonPressed() method together with the Write_task2 modules Unity events.
/// It also uses the Show() method through a UnityEvent on the grader gameobject (Which is a grader that checks answers).
/// </summary>
public class WriteComponent : MonoBehaviour {
    /// <summary>
    /// Shows the answer 1 paper.
    /// </summary>
    public GameObject answer1;

    /// <summary>
    /// Shows the word sentence paper.
    /// </summary>
    public GameObject answer2; // Word sentence paper

    /// <summary>
    /// This handles the Unity event of the word and sentence buttons.
    /// Selects the teacher and student paper.
    /// </summary>
    /// <param name="ID">Denotes which button was pressed. 1 toggles answer1, any other value toggles answer2.</param>
    public void ButtonPressed(int ID)
    {
        // Any ID other than 1, including 0 or negatives, toggles answer2.
        if (ID == 1)
        {
            // activeInHierarchy is false when a parent is inactive, so the toggle then activates
            // the paper even if it was already active itself.
            answer1.SetActive(!answer1.activeInHierarchy);
        }
        else
        {
            answer2.SetActive(!answer2.activeInHierarchy);
        }
    }

    /// <summary>
    /// This is to be called to show the buttons and papers.
    /// It sets objects active, picks the right color for buttons,
    /// tells the show and hide components to open the hidden answer papers.
    /// </summary>
    public void Show()
    {
        // answer1 is required here; only answer2 is checked for null below.
        answer1.SetActive(true); // Activates answer1 paper.
        GameObject wordButton = MyGameUtilities.ReturnDecendantOfParent(gameObject, "Write_button1"); // Reference as a variable, makes it cleaner to use.
        wordButton.GetComponent<WriteButton>().SetButtonColorToOrange(); // Sets the color of the button.
        // Disabling raycast on the button image blocks clicks until HideIfWasNotSelected turns it
        // back on.
        wordButton.GetComponent<Image>().raycastTarget = false; // Sets it so that it can't be clicked.
        
        // If it has a show and hide component, then shows the word papers.
        if (wordButton.GetComponent<ShowAndHide>())
        {
            wordButton.GetComponent<ShowAndHide>().Show();
        }

        // A task with only the word paper leaves answer2 unset, and Write_button2 is then never
        // looked up.
        if (answer2 != null) // If answer2 is not null, then do similar things to answer2.
        {
            answer2.SetActive(true);
            GameObject sentenceButton = MyGameUtilities.ReturnDecendantOfParent(gameObject, "Write_button2");
            sentenceButton.GetComponent<WriteButton>().SetButtonColorToOrange();
            sentenceButton.GetComponent<Image>().raycastTarget = false;
            if (sentenceButton.GetComponent<ShowAndHide>())
            {
                sentenceButton.GetComponent<ShowAndHide>().Show();
            }
        }
        
    }

    /// <summary>
    /// This method is to be called at the end of the Tent Scene after what is needed to be seen is seen.
    /// This hides the answer papers, sets the right colors to the buttons, tells the show and hide components
    /// to hide the answer papers, sets the buttons to be able to be clicked again.
    /// </summary>
    public void HideIfWasNotSelected()
    {
        GameObject wordButton = MyGameUtilities.ReturnDecendantOfParent(gameObject, "Write_button1"); // Reference as a variable, makes it cleaner to use.
        // Papers the user had selected stay open and keep their color; only unselected ones are
        // closed.
        if (!wordButton.GetComponent<WriteButton>().isSelected) // If not selected, rewrite everything that needs to be hidden.
        {
            wordButton.GetComponent<WriteButton>().SetButtonColorToBlue(); // Sets the color of the button.
            answer1.SetActive(false); // Pull the answer down.
            if (wordButton.GetComponent<ShowAndHide>())
            {
                wordButton.GetComponent<ShowAndHide>().Hide();
            }
        }
        
        // Regardless, let the user press this button again to open the paper.
        wordButton.GetComponent<Image>().raycastTarget = true;

        if (answer2 != null) // If answer2 is not null, then do similar things to answer2.
        {
            GameObject sentenceButton = MyGameUtilities.ReturnDecendantOfParent(gameObject, "Write_button2");
            if (!sentenceButton.GetComponent<WriteButton>().isSelected)
            {
                sentenceButton.GetComponent<WriteButton>().SetButtonColorToBlue();
                answer2.SetActive(false);
                if (sentenceButton.GetComponent<ShowAndHide>())
                {
                    sentenceButton.GetComponent<ShowAndHide>().Hide();
                }
            }

            // Clicking is restored whether or not the paper was hidden, matching the word button
            // above.
            sentenceButton.GetComponent<Image>().raycastTarget = true;
        }
    }
}
