using System.Collections;
using UnityEngine;

/// <summary>
/// The page's sound: its audio source and main narration track. Play, pause and stop go to the
/// page's ListenAndReadLogic where there is one; otherwise the main track plays here, and when it
/// ends the toolbar's play button is made ready again.
/// </summary>
public class SAMaster : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip mainTrack;
    public ListenAndReadLogic ListenAndReadLogic;
    public GameMaster gameMaster;
    private IEnumerator mainTrackCoroutine;
    /// <summary>The coroutine of the sound-area clip that is playing, if any.</summary>
    public IEnumerator currentSACoroutine;

    public void PlayMedia()
    {
        if (ListenAndReadLogic)
        {
            ListenAndReadLogic.PlayMedia();
            return;
        }
        if (audioSource.clip != mainTrack)
        {
            audioSource.clip = mainTrack;
            audioSource.time = 0;
        }
        audioSource.Play();
        StopTheMainTrackCoroutine();
        mainTrackCoroutine = MainTrack_coroutine();
        StartCoroutine(mainTrackCoroutine);
    }

    /// <summary>Pauses and keeps the time, so the track resumes where it stopped.</summary>
    public void PauseMedia()
    {
        if (ListenAndReadLogic)
        {
            ListenAndReadLogic.PauseMedia();
            return;
        }
        StopTheMainTrackCoroutine();
        audioSource.Pause();
    }

    public void StopMedia()
    {
        if (ListenAndReadLogic)
        {
            ListenAndReadLogic.StopMedia();
            return;
        }
        StopTheMainTrackCoroutine();
        audioSource.Stop();
    }

    public void StopTheMainTrackCoroutine()
    {
        if (mainTrackCoroutine != null)
        {
            StopCoroutine(mainTrackCoroutine);
            mainTrackCoroutine = null;
        }
    }

    public void stopTheCurrentSACoroutine()
    {
        if (currentSACoroutine != null)
        {
            StopCoroutine(currentSACoroutine);
            currentSACoroutine = null;
        }
    }

    private IEnumerator MainTrack_coroutine()
    {
        while (audioSource.isPlaying)
        {
            yield return null;
        }
        mainTrackCoroutine = null;
        if (gameMaster.VisibleWindow != VisibleWindows.Video)
        {
            gameMaster.PlayButtonSetToReady();
            gameMaster.DisableStopButton();
            gameMaster.ResetAudioBar();
        }
    }
}
