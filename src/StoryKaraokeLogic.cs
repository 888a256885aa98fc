/*
 * Plays every film frame in order: one toggle button starts the sequence or cancels it, and its
 * sprite switches between play and stop. The sequence rewinds to the first frame, then plays each
 * frame's clip while its text is colored. It moves forward one frame at a time, and at the end it
 * rewinds and brings the controls back. Most IInteractiveModuleLogic members throw
 * NotSupportedException.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class StoryKaraokeLogic : MonoBehaviour, IInteractiveModuleLogic
{
    GameMaster master;

    AudioSource audioSource;

    public SceneFrameMovement sceneFrameMovement;

    public GameObject FAKEPLAYBUTTON;
    /// <summary>
    /// True when the button shows play, so the next press starts the sequence; false while a
    /// sequence runs.
    /// </summary>
    public bool isPlay = true;
    public Sprite play;
    public Sprite stop;
    public GameObject arrowPad;

    /// <summary>
    /// Handle to the running sequence, kept so that a restart or a cancel can stop the one already
    /// running.
    /// </summary>
    public IEnumerator playAllCoroutine;

    public void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public bool Check(bool isCheckPressed, bool playSound)
    {
        throw new System.NotSupportedException();
    }

    public bool hasShowAll()
    {
        return false;
    }

    public void PassGameMaster(GameMaster gameMaster)
    {
        master = gameMaster;
    }

    public void ReInstatePlayerSelections()
    {
        throw new System.NotSupportedException();
    }

    public Modules ReturnModuleType()
    {
       return Modules.ListenAndRead;
    }

    public void SecondarySoundWantsMainTrackToPause()
    {
        throw new System.NotSupportedException();
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public void ShowAll(bool isShowAllPressed)
    {
        throw new System.NotSupportedException();
    }

    public void StartCelebration()
    {
        throw new System.NotSupportedException();
    }

    public void TasksToStopWhenSceneUnloads()
    {
    }
    
    /// <summary>
    /// Each call toggles. In the play state it starts a fresh sequence; otherwise it stops the
    /// audio and the sequence, rewinds, and shows the arrows again.
    /// </summary>
    public void PlayAllTracks()
    {
        if(isPlay)
        {
            FAKEPLAYBUTTON.GetComponent<Image>().sprite = stop;
            isPlay = false;
            Debug.Log("play all");
            if (playAllCoroutine != null)
            {
                StopCoroutine(playAllCoroutine);
            }

            playAllCoroutine = PlayAll_coroutine();
            StartCoroutine(playAllCoroutine);
        }
        else
        {
            audioSource.Stop();
            FAKEPLAYBUTTON.GetComponent<Image>().sprite = play;
            isPlay = true;
            if (playAllCoroutine != null)
            {
                StopCoroutine(playAllCoroutine);
            }

            sceneFrameMovement.BackToTheStart(.5f);
            arrowPad.SetActive(true);
            // Hides the first frame's own play button; only the normal end of the sequence shows
            // it again.
            if (sceneFrameMovement.filmFrameDetails[0].SinglePlayButton)
            {
                sceneFrameMovement.filmFrameDetails[0].SinglePlayButton.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator PlayAll_coroutine()
    {
        arrowPad.SetActive(false);
        // The 1.45 s wait happens only when the rewind actually moved, so the rewind can finish
        // before the first clip plays.
        bool moved = sceneFrameMovement.BackToTheStart(.5f);

        if (moved == true)
        {
            yield return new WaitForSeconds(1.45f);
        }


        if (sceneFrameMovement.filmFrameDetails[0].SinglePlayButton)
        {
            sceneFrameMovement.filmFrameDetails[0].SinglePlayButton.gameObject.SetActive(false);
        }

        // A frame with a SinglePlayButton plays its clip to the end while its text is colored. A
        // frame without one just waits 0.45 s. Either way the film then moves one frame forward
        // and waits 1.45 s.
        for (var i = 0; i < sceneFrameMovement.filmFrameDetails.Length; i++)
        {
            PlayImageSound plusSound = sceneFrameMovement.filmFrameDetails[i].SinglePlayButton;
            
            if (plusSound)
            {
                audioSource.clip = plusSound.audioClip;
                Debug.Log(plusSound.name);

                plusSound.GetComponent<BeginColoringTextOnclick>().BeginColoring();
                audioSource.Play();
                // Waits until playback reports it has started, so the next loop cannot end before
                // the clip begins.
                while (audioSource.isPlaying == false)
                {
                    yield return null;
                }

                while (audioSource.isPlaying == true)
                {
                    yield return null;
                }
                sceneFrameMovement.MoveTheFrame(1, false);
                yield return new WaitForSeconds(1.45f);
                continue;
            }
            else
            {
                yield return new WaitForSeconds(0.45f);
                sceneFrameMovement.MoveTheFrame(1, false);
                yield return new WaitForSeconds(1.45f);

            }
        }
        // After the last frame it rewinds, waits one second, then restores the play sprite, the
        // flag, the arrows and the first frame's button.
        sceneFrameMovement.BackToTheStart(1);
        yield return new WaitForSeconds(1f);

        FAKEPLAYBUTTON.GetComponent<Image>().sprite = play;
        isPlay = true;
        arrowPad.SetActive(true);
        if (sceneFrameMovement.filmFrameDetails[0].SinglePlayButton)
        {
            sceneFrameMovement.filmFrameDetails[0].SinglePlayButton.gameObject.SetActive(true);
        }
    }

    public void RegisterAnAction(int index, System.Action action)
    {
        throw new System.NotSupportedException();
    }
}
