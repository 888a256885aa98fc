/*
 * Eye-style button that shows or hides this object's first child on each pointer press, and swaps
 * its Image sprite between EyeOpen and EyeClosed when changeIcon is set. isVisible tracks the
 * state, and every enable resets it to hidden with the closed icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowAndHideMyFirstChild : MonoBehaviour, IPointerDownHandler
{
    public Sprite EyeClosed;
    public Sprite EyeOpen;

    [HideInInspector] public bool isVisible = false;
    private Image myImage;

    public bool changeIcon = true;

    public void Awake()
    {
        // Cached here because OnEnable, Show and Hide all use it.
        myImage = GetComponent<Image>();
    }

    public void OnEnable()
    {
        isVisible = false;

        transform.GetChild(0).gameObject.SetActive(false);

        if (changeIcon)
        { myImage.sprite = EyeClosed; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isVisible = !isVisible;

        if (isVisible)
        { Show(); }
        else
        { Hide(); };
    }

    public void Hide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        if (changeIcon)
        { myImage.sprite = EyeClosed; }
    }

    public void Show()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        if (changeIcon)
        { myImage.sprite = EyeOpen; }
    }
}
