using UnityEngine;

/// <summary>
/// A whiteboard option panel: it grows open and shrinks closed, or closes at once.
/// </summary>
public class TogglePanel : MonoBehaviour
{
    public float animationTime = 0.2f;

    public void OpenMyPanel()
    {
        LeanTween.cancel(gameObject);
        gameObject.SetActive(true);
        transform.localScale = new Vector3(1, 0, 1);
        LeanTween.scaleY(gameObject, 1, animationTime).setEaseOutSine();
    }

    public void CloseMyPanel(bool instantly = false)
    {
        LeanTween.cancel(gameObject);
        if (instantly)
        {
            gameObject.SetActive(false);
            return;
        }
        LeanTween.scaleY(gameObject, 0, animationTime).setEaseInSine().setOnComplete(() => gameObject.SetActive(false));
    }
}
