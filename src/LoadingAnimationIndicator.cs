using TMPro;
using UnityEngine;

/// <summary>
/// The loading sign: a turning spinner with the percentage loaded, shown while a page loads slowly.
/// </summary>
public class LoadingAnimationIndicator : MonoBehaviour
{
    public TMP_Text percentageText;
    public GameObject spinner;

    public void SetPercentage(int percentage)
    {
        percentageText.text = percentage + "%";
    }

    public void BeginLoadingAnimation()
    {
        spinner.SetActive(true);
        percentageText.gameObject.SetActive(true);
        LeanTween.rotateAroundLocal(spinner, Vector3.forward, -360, 1).setLoopCount(-1);
    }

    public void EndAnimation()
    {
        SetPercentage(100);
        LeanTween.cancel(spinner);
        spinner.SetActive(false);
        percentageText.gameObject.SetActive(false);
    }
}
