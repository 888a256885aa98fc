using UnityEngine;

/// <summary>
/// The light that shows the page has stored notes.
/// </summary>
public class NotesIndicator : MonoBehaviour
{
    public GameObject notesLight;

    public void NotesAvailable()
    {
        notesLight.SetActive(true);
    }

    public void NoNotes()
    {
        notesLight.SetActive(false);
    }
}
