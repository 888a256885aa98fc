using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This sets the Booknavigation static variable to skip everything and just go straight to tent
/// when a task is clicked (of lesson plan or writing plot).
///
/// It uses the IpointerDownHandler signal.
/// </summary>
public class SetBookNavigationGoStraightToTent : MonoBehaviour, IPointerDownHandler {
    public bool goStraightToTent;
    public void OnPointerDown(PointerEventData eventData)
    {
        // The value is static, so it stays set for whatever reads it later, across scenes.
        BookNavigation.goStraightToTent = goStraightToTent;
    }
}
