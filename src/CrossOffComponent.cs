using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A word or picture that can be crossed off: a press crosses it off or back (child 0 is the
/// cross). Show All crosses off the ones that should be; afterwards only the child's own crosses stay.
/// </summary>
public class CrossOffComponent : MonoBehaviour, IPointerDownHandler
{
    public bool shouldBeCrossedOff;
    public bool isSelected;

    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;
        transform.GetChild(0).gameObject.SetActive(isSelected);
    }

    public void ShowAll()
    {
        transform.GetChild(0).gameObject.SetActive(shouldBeCrossedOff);
    }

    public void HideIfWasNotSelected()
    {
        transform.GetChild(0).gameObject.SetActive(isSelected);
    }
}
