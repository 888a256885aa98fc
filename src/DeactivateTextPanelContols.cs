using UnityEngine;

/// <summary>
/// The editing controls of a text panel on a drawing. Its behaviour comes with the whiteboard work.
/// </summary>
public class DeactivateTextPanelContols : MonoBehaviour
{
    public void Activate() { }
    public void Deactivate() { }
    public void DeSelect() { }
}
