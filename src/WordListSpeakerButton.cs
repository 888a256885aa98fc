using UnityEngine;
using UnityEngine.EventSystems; // This is for the mouse event system in Unity.

/// <summary>
/// This is a button used to select the word list.
/// If this is pressed, then WordList that is the parent of this button will be signaled
/// to play the selected audio file.
///
/// It uses the IPointerDownHandler Unity event.
/// </summary>
public class WordListSpeakerButton : MonoBehaviour, IPointerDownHandler {
    public void OnPointerDown(PointerEventData eventData)
    {
        // Like the picture button, this must sit directly under the WordListComponent object.
        transform.parent.GetComponent<WordListComponent>().AskTheModuleToPlaySound();
    }
}
