using TMPro;
using UnityEngine;

/// <summary>
/// The classroom countdown clock on the timer panel. While it runs it can dock into the toolbar,
/// beside the timer button, and come back to its panel.
/// </summary>
public class Timer : MonoBehaviour
{
    public bool isTimerOn;
    public float secondsLeft;
    public TMP_Text panelClockText;
    /// <summary>The clock in the toolbar's timer socket, shown while docked.</summary>
    public GameObject toolbarClock;
    public TMP_Text toolbarClockText;

    public void StartTimer(float seconds)
    {
        secondsLeft = seconds;
        isTimerOn = true;
    }

    private void Update()
    {
        if (!isTimerOn) { return; }
        secondsLeft = Mathf.Max(0, secondsLeft - Time.deltaTime);
        int whole = Mathf.CeilToInt(secondsLeft);
        panelClockText.text = toolbarClockText.text = (whole / 60) + ":" + (whole % 60).ToString("00");
        isTimerOn = secondsLeft > 0;
    }

    public void AnimateClockToToolBar()
    {
        GetComponent<Canvas>().enabled = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        toolbarClock.SetActive(true);
        toolbarClock.transform.localScale = Vector3.zero;
        LeanTween.scale(toolbarClock, Vector3.one, 0.3f).setDelay(0.7f).setEaseOutBounce();
    }

    public void AnimateClockToTimerPanel()
    {
        LeanTween.scale(toolbarClock, Vector3.zero, 0.2f).setOnComplete(() => toolbarClock.SetActive(false));
        GetComponent<Canvas>().enabled = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
