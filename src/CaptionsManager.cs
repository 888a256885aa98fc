using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Captions pop-up panel: the page's listening script, as wide as its scroll area.
/// </summary>
public class CaptionsManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public RectTransform scrollArea;
    public Image scriptImage;

    public void InstantiateCanvas()
    {
        scriptImage.sprite = gameMaster.moduleLinks.ReturnCaptions_Image();
        scriptImage.SetNativeSize();
        ResizeScrollArea();
    }

    /// <summary>Fits the script to the width of the scroll area, keeping its proportions.</summary>
    public void ResizeScrollArea()
    {
        if (scriptImage.sprite == null) { return; }
        Vector2 size = scriptImage.sprite.rect.size;
        float width = scrollArea.rect.width;
        scriptImage.rectTransform.sizeDelta = new Vector2(width, width * size.y / size.x);
    }
}
