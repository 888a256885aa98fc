using System.Collections;
using UnityEngine;

/// <summary>
/// Fits the main-menu camera to the window: the screen is the canvas height in hundredths of a world
/// unit, the camera shows it whole from the ground up, and the menu places its actors for it. The
/// celebrations set is one screen higher; the camera moves up to it and back down in 7 s.
/// </summary>
public class CameraMainScreenResolution : MonoBehaviour
{
    public GameObject canvasForResolutionCheck;
    public Camera menuCamera;
    public MainMenuManager mainMenuManager;
    public bool coroutineIsRunning;
    private float screenHeight;
    private bool atCelebrations;

    public IEnumerator ChangeInWindow()
    {
        coroutineIsRunning = true;
        yield return null;
        screenHeight = Height();
        menuCamera.orthographicSize = screenHeight / 2;
        float cameraOffsetY = screenHeight / 2 + (atCelebrations ? screenHeight : 0);
        menuCamera.transform.position = new Vector3(menuCamera.transform.position.x, cameraOffsetY, menuCamera.transform.position.z);
        mainMenuManager.UpdatePositions(cameraOffsetY, screenHeight);
        coroutineIsRunning = false;
    }

    public void CameraMoveToCelebrations()
    {
        atCelebrations = true;
        LeanTween.moveY(menuCamera.gameObject, Height() * 1.5f, 7).setEaseInOutSine();
    }

    public void CameraMoveToBase()
    {
        atCelebrations = false;
        LeanTween.moveY(menuCamera.gameObject, Height() / 2, 7).setEaseInOutSine();
    }

    private float Height()
    {
        return canvasForResolutionCheck.GetComponent<RectTransform>().rect.height / 100f;
    }
}
