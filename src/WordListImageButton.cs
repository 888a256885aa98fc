using UnityEngine;
using UnityEngine.EventSystems; // This is for the mouse event system in Unity.

/// <summary>
/// This is a button used to select the word list.
/// If this is pressed, then WordList that is the parent of this button will be signaled
/// to show the selected picture.
///
/// It uses the IPointerDownHandler Unity event.
/// </summary>
public class WordListImageButton : MonoBehaviour, IPointerDownHandler {
    public void OnPointerDown(PointerEventData eventData)
    {
        // The button must be a direct child of the WordListComponent object; otherwise
        // GetComponent returns null and this call throws.
        transform.parent.GetComponent<WordListComponent>().AskTheModuleToShowPicture();
    }
}
