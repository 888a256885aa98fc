/*
 * Action icon that only reacts when pressed, by spinning its second child one full turn.
 */
using UnityEngine;

public class SettingsActionsIcon : MonoBehaviour, IActionIcons
{
  
    public void Entered()
    {
    }

    public void Exit()
    {
    }

    public void Pressed()
    {
        LeanTween.rotateAroundLocal(gameObject.transform.GetChild(1).gameObject, Vector3.up, 360,1f).setEaseInOutSine();
    }
}
