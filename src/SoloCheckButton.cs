using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The check beside one link of a matching task: pressed, its dot checks that link; it shows blue,
/// green or red.
/// </summary>
public class SoloCheckButton : MonoBehaviour, IPointerDownHandler
{
    public bool isSelected;
    public MatchDot dot;
    public Sprite checkBlue, checkCorrect, checkWrong;

    public void OnPointerDown(PointerEventData eventData)
    {
        dot.SoloCheckPressed1(true);
    }

    public void ChangeToCheckBlue() { GetComponent<Image>().sprite = checkBlue; }
    public void ChangeToCorrect() { GetComponent<Image>().sprite = checkCorrect; }
    public void ChangeToWrong() { GetComponent<Image>().sprite = checkWrong; }
}
