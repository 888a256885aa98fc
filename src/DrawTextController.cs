using TMPro;
using UnityEngine;

/// <summary>
/// The font, size, colour and style controls of the selected text panel. Its behaviour comes with the whiteboard work.
/// </summary>
public class DrawTextController : MonoBehaviour
{
    public TMP_FontAsset[] Fonts;
    public TMP_Text myText;
    public TMP_InputField myInput;
}
