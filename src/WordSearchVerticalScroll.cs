using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This script is used for the Scroll View in the word search module to enable mouse-wheel-scrolling.
/// This script uses the IScrollHandler signal.
/// </summary>
public class WordSearchVerticalScroll : MonoBehaviour, IScrollHandler {
    /// <summary>
    /// How much the scroll bar value changes for each mouse wheel step.
    /// </summary>
    public float theScrollValue = 0.01f;
    
    /// <summary>
    /// This is the reference to the scroll bar handle.
    /// </summary>
    public Scrollbar scrollbar;
    
    /// <summary>
    /// This is called by the IScrollHandler interface.
    /// Checks for corner cases, then modifies the scroll bar bar value.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnScroll(PointerEventData eventData)
    {
        // Positive y is wheel up, which moves the bar toward 1, and negative y moves it toward 0; a
        // zero delta, such as a sideways swipe, leaves it.
        if (eventData.scrollDelta.y > 0)
        {
            // Near the ends the value is clamped rather than stepped, for example 0.995 goes to 1
            // instead of 1.005.
            if (scrollbar.value > 0.99)
            {
                scrollbar.value = 1;
            }
            else
            {
                scrollbar.value += theScrollValue;
            }
        }
        else if (eventData.scrollDelta.y < 0)
        {
            // The 0.01 limit matches the default step; with a larger step the value can cross 0
            // before this check catches it.
            if (scrollbar.value < 0.01)
            {
                scrollbar.value = 0;
            }
            else
            {
                scrollbar.value -= theScrollValue;
            }
        }
    }
    
}
