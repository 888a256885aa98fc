using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This sets the Booknavigation static variable to the wanted value (targetTab).
/// </summary>
public class SetBookNavigationTabIndex : MonoBehaviour, IPointerDownHandler {
    public int targetTab;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The static value persists until another button sets it.
        BookNavigation.lessonIndexOfLastTask = targetTab;
    }
}
