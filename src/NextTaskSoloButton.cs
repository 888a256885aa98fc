/*
 * Slides the button up into place when it wakes and loads the next scene through GameMaster when
 * it is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(HandCursorUI2))]
public class NextTaskSoloButton : MonoBehaviour, IPointerDownHandler
{
    private GameMaster master;

    private Vector2 EndPosition;
    public float finalY = 10.26f;

    void Awake()
    {
        // The layout position is saved, the button is moved 120 units down, and its y is then
        // tweened to finalY over 1.4 seconds.
        EndPosition = ((RectTransform)transform).anchoredPosition;
        ((RectTransform)transform).anchoredPosition += Vector2.down * 120;

        LeanTween.moveY(((RectTransform)transform), finalY, 1.4f).setEaseOutCirc();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The master is looked up by tag on each press, so a GameMaster-tagged object with a
        // GameMaster component must exist then.
        master = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        master.LoadNextScene();
    }
}
