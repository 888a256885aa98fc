using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The editing controls of a text panel on a drawing. Child 0 is the text as shown; child 1 the
/// input field the text is typed in; children 2 to 4 the editing controls and the corner handle.
/// A selected panel shows its controls; a deselected one shows its text.
/// </summary>
public class DeactivateTextPanelContols : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Select();
    }

    public void Select()
    {
        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<WhiteboardInteraction>().NewSelectedTextPanel(gameObject);
        ShowControls(true);
    }

    /// <summary>The typed text becomes the shown text, with the style of the editing text.</summary>
    public void DeSelect()
    {
        TMP_Text shown = transform.GetChild(0).GetComponent<TMP_Text>();
        TMP_Text typed = transform.GetChild(1).GetComponent<TMP_InputField>().textComponent;
        shown.text = typed.text;
        shown.color = typed.color;
        shown.fontSize = typed.fontSize;
        shown.fontStyle = typed.fontStyle;
        shown.font = typed.font;
        ShowControls(false);
    }

    /// <summary>Outside painting the panel can not be selected.</summary>
    public void Deactivate()
    {
        DeSelect();
        GetComponent<Image>().raycastTarget = false;
    }

    public void Activate()
    {
        GetComponent<Image>().raycastTarget = true;
    }

    private void ShowControls(bool show)
    {
        transform.GetChild(0).gameObject.SetActive(!show);
        for (int i = 1; i <= 4; i++)
        {
            transform.GetChild(i).gameObject.SetActive(show);
        }
    }
}
