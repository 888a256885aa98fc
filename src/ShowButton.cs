/*
 * Toggle button that reveals or conceals hiddenText: selecting paints the icon OrangeButton and
 * the text BlueText, and deselecting paints the icon BlueButton and makes the text fully
 * transparent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ShowButton : MonoBehaviour, IPointerDownHandler
{
    readonly Color BlueText = new Color(0, 0.4f, 0.8f, 1f);
    readonly Color BlueButton = new Color(0.96f, 0.407f, 0.75f, 1f);
    readonly Color OrangeButton = new Color(0.945f, 0.529f, 0.105f, 1f);

    public TMP_Text hiddenText;
    public bool isSelected;
    public Image CrossOff;
    public Image showButtonIcon;

    public void OnPointerDown(PointerEventData eventData)
    {
        isSelected = !isSelected;

        if (isSelected)
        {
            showButtonIcon.color = OrangeButton;
            hiddenText.color = BlueText;
        }
        else
        {
            showButtonIcon.color = BlueButton;
            hiddenText.color = Color.clear;
        }
    }

    /// <summary>
    /// Clears the text and deactivates the button but keeps isSelected, so after reactivation the
    /// first press may conceal rather than reveal.
    /// </summary>
    public void Hide()
    {
        hiddenText.color = Color.clear;
        gameObject.SetActive(false);
    }
}
