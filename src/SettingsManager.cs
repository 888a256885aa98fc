using UnityEngine;

/// <summary>
/// The teacher's settings that each page takes on when it loads (ShowMoreGrammarReferenceVideoLinks):
/// the scroll speed, and the volume and pitch of the page audio in hundredths.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    public float scrollSpeed = 20;
    public int volume = 100;
    public int pitch = 100;
}
