/*
 * Shows the up and down buttons while this scrollbar's object is enabled and hides them while it
 * is disabled, also shifting the optional RightImage left by a fixed amount when enabled and back
 * to x 0 when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateDeactivateScrollBarButtons : MonoBehaviour
{

    public GameObject buttonUP;
    public GameObject buttonDown;
    public RectTransform RightImage;

    void Awake()
    {
        // Awake puts the scrollbar at value 1, the end of its range, before the first frame.
        GetComponent<Scrollbar>().value = 1;
    }

    void OnDisable()
    {
        buttonUP.SetActive(false);
        buttonDown.SetActive(false);
        if(RightImage)
        {
            RightImage.anchoredPosition = new Vector2(0, RightImage.anchoredPosition.y);
        }
        
    }

    void OnEnable()
    {
        buttonUP.SetActive(true);
        buttonDown.SetActive(true);
        if (RightImage)
        {
            RightImage.anchoredPosition = new Vector2(-45.5f, RightImage.anchoredPosition.y);
        }
      
    }
}
