/*
 * When this object's RectTransform changes size, it starts the camera's ChangeInWindow coroutine,
 * skipping it while a run is already in progress.
 */
using UnityEngine;

public class MainMenuResolutionChecker : MonoBehaviour
{
    public CameraMainScreenResolution cameraScreenResolution;
    public bool doneOnce;

    public void Start()
    {
        
    }
    private void OnRectTransformDimensionsChange()
    {
		if (cameraScreenResolution!=null && !cameraScreenResolution.coroutineIsRunning)
		{
            StartCoroutine(cameraScreenResolution.ChangeInWindow());
        }
    }
}
