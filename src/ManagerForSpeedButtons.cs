/*
 * Speed selector whose child at each index is a button. The selected button is cyan and the others
 * brown, and a new choice sends speedValues[index] to the video manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ManagerForSpeedButtons : MonoBehaviour
{
    public VideoManager videoManager;
    /// <summary>
    /// Starts at 2, so child 2 counts as selected. Pressing the selected button again does nothing.
    /// </summary>
    private int selectedIndex=2;
    public float[] speedValues;
    public Color brownColor, cyanColor;
    public void ButtonPressed(int buttonIndex)
    {
        if (buttonIndex != this.selectedIndex)
        {
            this.transform.GetChild(this.selectedIndex).GetComponent<Image>().color = this.brownColor;
            this.transform.GetChild(buttonIndex).GetComponent<Image>().color = this.cyanColor;
            // speedValues needs an entry for every child index that can be pressed.
            videoManager.ChangeInSpeed(this.speedValues[buttonIndex]);
            this.selectedIndex = buttonIndex;
        }
    }
    
}
