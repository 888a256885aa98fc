using UnityEngine;
using UnityEngine.UI; // That's for if we want to interact with images.
using TMPro;
using UnityEngine.EventSystems; // That's for interacting with mouse.

// This script is for a single word list.

public class WordListComponent : MonoBehaviour {
    /// <summary>
    /// This is a reference to the manager script.
    /// </summary>
    public WordListManager wordListManager;
    /// <summary>
    /// This is a reference to the English translation.
    /// </summary>
    public TMP_Text EnglishText;
    /// <summary>
    /// This is a reference to the Greek text.
    /// </summary>
    public TMP_Text GreekText;
    /// <summary>
    /// This is a reference to the picture button.
    /// </summary>
    public GameObject pictureButton;
    /// <summary>
    /// Is English text visible?
    /// </summary>
    public bool isEnglishVisible = true;
    /// <summary>
    /// Is Greek text visible?
    /// </summary>
    public bool isGreekVisible;
    /// <summary>
    /// The id that is used to check and communicate with the manager.
    /// There is no id = 0.
    /// </summary> 
    public int id; // 0 is no id. It starts from 1.
    
    /// <summary>
    /// This is a reference to the Image component image from the picture button that shows the glow.
    /// </summary> 
    public Image PictureGlow;
    
    /// <summary>
    /// This is called by the button component on the button.
    /// WordList button determines if it is Greek or English and then turns on/off the text.
    /// If someone clicks on this, then the picture that belongs to another list (or no list) must be
    /// hidden.
    /// </summary>
    /// <param name="isEnglish"></param>
    public void ButtonClick(bool isEnglish)
    {
        // Check for hiding picture. If this list that is clicked doesn't own the picture that is shown currently, then hide it.
        if (id != wordListManager.lastPhotoUsed && wordListManager.lastPhotoUsed != -1)
        {
            // A value of -1 means no picture is shown, so there is nothing to hide in that case.
            wordListManager.HideImage();
        }
        
        // Check for sound. If this list that is clicked doesn't own the sound that is played currently, then stop it.
        if (id != wordListManager.LastPlayedSound)
        {
            // The sound is stopped only when another list owns it, so clicking the list that is
            // playing leaves its sound running.
            wordListManager.audioSource.Stop();
        }
        
        // Then do the operations for turning on/off the visibility of the text.
        if (isEnglish)
        {
            // The flag is toggled before it is read, so the branch below shows the text when the
            // click turns it visible and hides it otherwise.
            isEnglishVisible = !isEnglishVisible;
            if (isEnglishVisible)
            {
                ShowEnglishText();
            }
            else
            {
                HideEnglishText();
            }
        }
        else
        {
            isGreekVisible = !isGreekVisible;
            if (isGreekVisible)
            {
                ShowGreekText();
            }
            else
            {
                HideGreekText();
            }
        }
    }

    /// <summary>
    /// Hides Greek text.
    /// </summary>
    public void HideGreekText()
    {
        // Greek is hidden by replacing the whole color, so ShowGreekText must set black again
        // rather than restore alpha alone.
        GreekText.color = Color.clear;
    }

    /// <summary>
    /// Hides English text. Sets the alpha of the text color to 0.
    /// </summary>
    public void HideEnglishText()
    {
        // Only the alpha is changed here, so the English text keeps whatever color it had when
        // shown again.
        EnglishText.alpha = 0;
    }

    /// <summary>
    /// Shows Greek text.
    /// </summary>
    public void ShowGreekText()
    {
        GreekText.color = Color.black;
    }
    
    /// <summary>
    /// Shows English text. Sets the alpha of the text color to 1.
    /// </summary>
    public void ShowEnglishText()
    {
        EnglishText.alpha = 1;
    }

    /// <summary>
    /// This is called by the speaker button.
    /// </summary>
    public void AskTheModuleToPlaySound()
    {
        // The id is passed so the manager can record which list owns the sound that ButtonClick
        // later compares against.
        wordListManager.PlaySound(id);
    }

    /// <summary>
    /// This is called by the picture button.
    /// </summary>
    public void AskTheModuleToShowPicture()
    {
        // The button's transform is passed, which gives the manager the picture button's position.
        wordListManager.ShowPicture(id, pictureButton.transform);
    }

}
