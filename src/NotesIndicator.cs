using UnityEngine;

/// <summary>
/// The light that shows a page has saved notes. Its behaviour comes with the whiteboard work.
/// </summary>
public class NotesIndicator : MonoBehaviour
{
    public void NotesAvailable() { }
    public void NoNotes() { }
}
