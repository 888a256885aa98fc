/*
 * On a press, the image stops taking pointer input, fades out over 0.6 s and starts every
 * explosion sequence; 0.1 s later MissingPiece appears and this object is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowMissingImage : MonoBehaviour, IPointerDownHandler
{
    public SequenceImages[] explosions;
    public GameObject MissingPiece;

    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Image>().raycastTarget = false;
        GetComponent<Image>().CrossFadeAlpha(0, 0.6f, true);
        for (int i = 0; i < explosions.Length; i++)
        {
            explosions[i].PlaySequence();
        }
        Invoke("ActivateMissingPiece", 0.1f);

    }

    void ActivateMissingPiece()
    {
        MissingPiece.SetActive(true);
        Destroy(gameObject);
    }
}
