using UnityEngine;

/// <summary>
/// The winning team's celebration: its card comes to the middle, grows, and the cheer sounds.
/// </summary>
public class WinnerCelebration : MonoBehaviour, ICelebration
{
    public GameObject confetti;
    public AudioClip cheer;

    public void StartCelebration(GameObject winnerCard)
    {
        winnerCard.transform.SetAsLastSibling();
        LeanTween.moveLocal(winnerCard, Vector3.zero, 1f).setEaseOutCirc();
        LeanTween.scale(winnerCard, Vector3.one * 2, 1f).setEaseOutBounce();
        confetti.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(cheer);
    }
}
