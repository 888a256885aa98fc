using UnityEngine;

/// <summary>
/// The controls of a hide or peek panel on a drawing. Its behaviour comes with the whiteboard work.
/// </summary>
public class DeactivatePeekANDHidePanels : MonoBehaviour
{
    public bool isHideComponent;
    public void Deactivate() { }
    public void DeSelect() { }
}
