using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// This is for the text object that is put into the Word Search Panel gameobject.
/// It has an IPointerDownHandler that notifies it that it was clicked,
/// and an IPointerEnterHandler that notifies it that it is being hovered (the cursor has entered the objects space).
/// It also has an IPointerExitHandler that notifies it that the cursor has left the object's space.
///
/// It uses the WordSearchManager as the manager.
/// </summary>
public class WordSearchComponent : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {
    // The manager referenced.
    public WordSearchManager manager;

    // This is for the text listed under Word Search Panel to show which text it shows.
    public TMP_Text myTextBlock;

    /// <summary>
    /// Each handler passes its own text block, so the manager can tell which word raised the event.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        manager.WordClicked(myTextBlock);
    }

    /// <summary>
    /// Enter and exit come in pairs for the same block, which lets the manager undo any hover
    /// effect it set on enter.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        manager.CursorEnteredWordList(myTextBlock);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        manager.CursorExitedWordList(myTextBlock);
    }
}
