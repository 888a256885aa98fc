using UnityEngine;

/// <summary>
/// The notepad button of the whiteboard. Its behaviour comes with the whiteboard work.
/// </summary>
public class ButtonSelected : MonoBehaviour
{
    public bool isSelected;
    public void SwitchImage() { }
}
