/*
 * Static access to the menu's eye controller. It is set in MainMenuManager.Start, and both calls
 * throw a NullReferenceException before that.
 */
using UnityEngine;

public static class MainSceneStaticManager
{
    public static MultipleEyeController eyesController;
    public static void EyesWideOpen()
    {
        eyesController.WideOpen();
    }
    public static void EyesNormalOpen()
    {
        eyesController.OpenEyeLids();
    }
}
