using UnityEngine;

/// <summary>
/// The celebration when a task is all right: the celebration grows in with its cheer.
/// </summary>
public class TaskCelebrationManager : MonoBehaviour
{
    public GameObject celebration;
    public AudioClip cheer;

    public void StartCelebration()
    {
        celebration.SetActive(true);
        celebration.transform.localScale = Vector3.zero;
        LeanTween.scale(celebration, Vector3.one, 0.5f).setEaseOutBounce();
        GetComponent<AudioSource>().PlayOneShot(cheer);
    }
}
