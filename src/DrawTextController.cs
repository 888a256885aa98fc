using TMPro;
using UnityEngine;

/// <summary>
/// The font, size, colour and style controls of the text panel being edited: each change goes to
/// its shown text and to the text typed in its input field.
/// </summary>
public class DrawTextController : MonoBehaviour
{
    public TMP_FontAsset[] Fonts;
    public TMP_Text myText;
    public TMP_InputField myInput;

    public void SetFont(int font) { Apply(t => t.font = Fonts[font]); }
    public void SetFontSize(float size) { Apply(t => t.fontSize = size); }
    public void SetColour(Color colour) { Apply(t => t.color = colour); }
    /// <summary>Turns a style (bold, italic, underline) on or off.</summary>
    public void ToggleStyle(int style) { Apply(t => t.fontStyle ^= (FontStyles)style); }

    private void Apply(System.Action<TMP_Text> change)
    {
        change(myText);
        change(myInput.textComponent);
    }
}
