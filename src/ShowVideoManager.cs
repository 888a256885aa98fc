/*
 * Plays one video clip on a Unity VideoPlayer, with a seek slider, a minutes and seconds readout
 * and timed captions. InstantiateCanvas loads and prepares the clip fetched through
 * gameMaster.moduleLinks. PlayVideo, PauseVideo and StopVideo drive the player and start or stop
 * two coroutines: one moves the slider and clock, the other picks the caption line for the current
 * playback time. Both coroutine handles are kept in fields so a pause, stop or seek can halt them,
 * and restarted copies wait until the player reports playing. The slider handlers stop the player,
 * seek by the slider's fraction of the clip's frames and resume it, and ResizeVideoScreen fits the
 * video and its black backdrop to the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class ShowVideoManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public VideoPlayer videoPlayer;
    public Slider slider;
    public GameObject SliderBlocker;
    
    
    public TextAsset captionsTextAsset;
    public VideoClip videoClip;

    public TMP_Text captions;

    public TMP_Text displayMinutes;
    public TMP_Text displaySeconds;
    
    
    /// <summary>
    /// Index into AllLines of the caption in use; the caption coroutine walks it forward and back
    /// as playback time moves.
    /// </summary>
    public int captionIndex;

    /// <summary>
    /// Caption lines in the form minutes:seconds#text, where an @ in the text becomes a line break
    /// when shown. They are expected in ascending time order, because the caption loop walks
    /// forward from the start, and a time that isn't two integers around a colon makes int.Parse
    /// throw.
    /// </summary>
    public string [] AllLines;

    /// <summary>
    /// Handles of the running caption and slider coroutines, kept so StopCoroutine can halt that
    /// exact instance; a null caption handle is how PlayVideo tells that no caption loop is
    /// running.
    /// </summary>
    IEnumerator CaptionsCoroutine;
    IEnumerator SliderActiveCoroutine;


    public double VideoTime;

    [HideInInspector]
    public float volume = 1f;

    public int videoPlayedSeconds;
    public bool CalculateSlider = true;

    /// <summary>
    /// Parsed start of the caption line last read, e.g. 01:25 gives 1 and 85; the caption coroutine
    /// compares videoPlayer.time against the total.
    /// </summary>
    public int captionMinutes;
    public int captionTotalInSeconds;

    
    
    public RectTransform blackScreen;
    public RectTransform videoScreen;

    public GameObject fullBlackScreen;

    public Canvas PopUpCanvas;

    /// <summary>
    /// Releases the old render texture, then assigns and rewinds the new clip, applies the saved
    /// volume to audio track 0 and starts an asynchronous prepare; the coroutine takes over once
    /// preparation finishes.
    /// </summary>
    public void InstantiateCanvas(bool isContentsScene)
    {
        //making sure to release the texture 
        videoPlayer.targetTexture.Release();

        //Retriving the clip, assigning the @ the clip to the player and setting the time to 0
        videoClip = gameMaster.moduleLinks.ReturnVideo();
        videoPlayer.clip = videoClip;
        videoPlayer.time = 0;

        videoPlayer.SetDirectAudioVolume(0, volume);

        //begining to load the video
        videoPlayer.Prepare();

        StartCoroutine(FirstPlayingOfVideo());
    }

    /// <summary>
    /// Once the clip is prepared, StopVideo is called if the Stories window is the visible one,
    /// which resets the clock, slider and captions for that view.
    /// </summary>
    IEnumerator FirstPlayingOfVideo()
    {
        while (!videoPlayer.isPrepared)
            yield return null;

        if (gameMaster.VisibleWindow == VisibleWindows.Stories)
        {
            StopVideo();
        }
    }

    /// <summary>
    /// Waits for playback to begin, then every 0.2 seconds refreshes the clock and sets the slider
    /// to the played fraction of frames, e.g. frame 300 of 1200 gives 0.25; the coroutine ends once
    /// the player pauses or stops.
    /// </summary>
    IEnumerator SliderActive_coroutine()
    {
        while (!videoPlayer.isPlaying)
            yield return null;

        while (videoPlayer.isPlaying)
        {
            if (videoPlayer.isPlaying)
            {
                DisplayTime();
            }

            if (CalculateSlider)
            {
                slider.value = videoPlayer.frame / (float) videoPlayer.clip.frameCount;
                yield return new WaitForSeconds(0.2f);   
            }
        }
    }

    void DisplayTime()
    {
        // Whole minutes and leftover seconds of playback, e.g. 125.7 seconds shows 02 and 05.
        displayMinutes.text = Mathf.Floor((int)(videoPlayer.time / 60)).ToString("00");
        displaySeconds.text = ((int) videoPlayer.time % 60).ToString("00");
    }

    /// <summary>
    /// Handler for loopPointReached: passes the end of the clip to gameMaster's stop logic and
    /// zeroes the slider, so the next PlayVideo, which seeks from the slider, starts at frame 0.
    /// </summary>
    void EndOfVideo(VideoPlayer vp)
    {
        gameMaster.StopButtonPressed();
        slider.value = 0;   
    }

   
    

    #region Play,Pause,Stop

    public void PlayVideo()
    {
        videoPlayer.SetDirectAudioVolume(0, volume);


        gameMaster.playButton.GetComponent<MyUIAVButton>().TurnOnButton();

        gameMaster.playButton.GetComponent<MyUIAVButton>().SetButtonToToggledState();

        slider.GetComponent<Slider>().interactable = true;
        SliderBlocker.SetActive(false);

        // Seeks to where the slider points before playing, e.g. 0.5 on a 1000 frame clip resumes
        // at frame 500, so a pause or a drag keeps its place.
        videoPlayer.frame = (long)(slider.value * videoPlayer.frameCount);

        videoPlayer.Play();

        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        // Removed first, so the handler is added once however often PlayVideo runs.
        videoPlayer.loopPointReached -= EndOfVideo;
        videoPlayer.loopPointReached += EndOfVideo;

        if (gameMaster.moduleLinks.ReturnCaptions_TXT() != null && CaptionsCoroutine == null)
        {
            CaptionsCoroutine = PlayCaptions_coroutine3();
            StartCoroutine(CaptionsCoroutine);
        }
    }

    /// <summary>
    /// Locks the slider behind its blocker while paused and clears both coroutine handles, so the
    /// next PlayVideo starts fresh copies.
    /// </summary>
    public void PauseVideo()
    {
        slider.GetComponent<Slider>().interactable = false;
        SliderBlocker.SetActive(true);

        videoPlayer.Pause();

        if (SliderActiveCoroutine != null)
        {
            StopCoroutine(SliderActiveCoroutine);
            SliderActiveCoroutine = null;
        }

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
            CaptionsCoroutine = null;
        }
    }

    public void StopVideo()
    {
        slider.GetComponent<Slider>().interactable = false;
        SliderBlocker.SetActive(true);

        videoPlayer.Stop();
        videoPlayer.frame = 0;
        slider.value = 0;

        videoPlayer.targetTexture.Release();

        //displaying the right values for the stop state
        displayMinutes.text = "00";
        displaySeconds.text = "00";

        if (SliderActiveCoroutine != null)
            StopCoroutine(SliderActiveCoroutine);

        if (CaptionsCoroutine != null)
        {
            StopCoroutine(CaptionsCoroutine);
            CaptionsCoroutine = null;
        }
           

        captions.text = "";
    }

    /// <summary>
    /// Toggles playback through gameMaster; when resuming, it also runs the play button's pointer
    /// click handler with no event data.
    /// </summary>
    public void ScreenClicked()
    {
        if (videoPlayer.isPlaying)
        {
            gameMaster.PauseButtonPressed();
        }
        else
        {
            gameMaster.PlayButtonPressed();
            gameMaster.playButton.GetComponent<MyUIAVButton>().OnPointerClick(null);
        }
        
    }
    #endregion Play,Pause,Stop

    #region Captions
    /// <summary>
    /// Each frame while the video plays, picks and shows the caption for the current time. After a
    /// short wait, and once playback has started, it reads the line at captionIndex. Whenever the
    /// time has reached that line's start, it walks forward while the time is past each start and
    /// then steps back one. With lines at 0:05, 0:10 and 0:20 and a time of 12, the walk goes 0, 1,
    /// 2, stops because 12 is not past 20, and steps back to show the 0:10 line.
    /// </summary>
    public IEnumerator PlayCaptions_coroutine3()
    {
        yield return new WaitForSeconds(0.1f);

        while (!videoPlayer.isPlaying)
            yield return null;

        CalculateTheCaptionIndex();

        string[] currentSplit = AllLines[captionIndex].Split('#');

        string[] currentTimer = currentSplit[0].Split(':');
        //minutes
        captionMinutes = int.Parse(currentTimer[0]);
        //total seconds dealt with
        captionTotalInSeconds = (captionMinutes * 60) + int.Parse(currentTimer[1]);

        yield return null;
        
        while (videoPlayer.isPlaying)
        {
            if (videoPlayer.time >= captionTotalInSeconds)
            {
                while (videoPlayer.time > captionTotalInSeconds)
                {
                    // The walk stops at the last line, so once playback is past the final caption,
                    // that line stays current.
                    if ((AllLines.Length - 1) > (captionIndex))
                    {
                        captionIndex++;
                    }
                    else
                    {
                        break;
                    }

                    currentSplit = AllLines[captionIndex].Split('#');
                    currentTimer = currentSplit[0].Split(':');
                    //minutes
                    captionMinutes = int.Parse(currentTimer[0]);
                    //total seconds dealt with
                    captionTotalInSeconds = (captionMinutes * 60) + int.Parse(currentTimer[1]);
                }

                //chekc the caption that you were on before, unless playback is past the last one
                if (captionIndex > 0 && videoPlayer.time < captionTotalInSeconds)
                    captionIndex--;

                // Re-reads the chosen line so captionTotalInSeconds holds its start; this keeps
                // the outer check true on later frames, and the walk runs again as time moves on.
                currentSplit = AllLines[captionIndex].Split('#');
                currentTimer = currentSplit[0].Split(':');
                //minutes
                captionMinutes = int.Parse(currentTimer[0]);
                //total seconds dealt with
                captionTotalInSeconds = (captionMinutes * 60) + int.Parse(currentTimer[1]);

                //finally set the right text
                captions.text = currentSplit[1].Replace("@",System.Environment.NewLine);
            }


            yield return null;
        }

    }

    private void CalculateTheCaptionIndex()
    {
        for (int i = 0; i < AllLines.Length; i++)
        {
            string[] currentSplit = AllLines[i].Split('#');

            string[] currentTimer = currentSplit[0].Split(':');
            //minutes
            captionMinutes = int.Parse(currentTimer[0]);
            //total seconds dealt with
            captionTotalInSeconds = (captionMinutes * 60) + int.Parse(currentTimer[1]);

            if (captionTotalInSeconds > videoPlayer.time)
            {
                if (i == 0)
                {
                    captionIndex = i;
                    break;
                }
                else
                {
                    captionIndex = i - 1;
                    break;
                }
            }

        }

        captionIndex = 0;
    }

    /// <summary>
    /// Makes the caption text visible again; if the video is playing, the caption loop is restarted
    /// so text appears for the current time.
    /// </summary>
    public void PlayCaptions()
    {
        if (videoPlayer.isPlaying)
        {
            // A caption loop started by PlayVideo while the captions were hidden is stopped first,
            // so only one loop writes the captions.
            if (CaptionsCoroutine != null) { StopCoroutine(CaptionsCoroutine); }
            CaptionsCoroutine = PlayCaptions_coroutine3();
            StartCoroutine(CaptionsCoroutine);
        }

        captions.alpha = 1;
    }

    /// <summary>
    /// Hides captions with zero alpha; while playing, it also ends the caption loop and clears its
    /// handle so PlayVideo can start a new one.
    /// </summary>
    public void StopCaptions()
    {
        if (videoPlayer.isPlaying)
        {
            StopCoroutine(CaptionsCoroutine);
            captions.text = "";
            CaptionsCoroutine = null;
        }

        captions.alpha = 0;
    }
    
    #endregion Captions

    #region Slider Methods

    /// <summary>
    /// Runs as the handle moves: seeks the player to the slider fraction and updates the clock from
    /// the new time, forcing a canvas update so the texts change during the drag.
    /// </summary>
    public void SliderDragged()
    {
        captions.text = "";

        videoPlayer.frame = (long)(slider.value * videoPlayer.frameCount);
        displayMinutes.text = Mathf.Floor((int)(videoPlayer.time / 60)).ToString("00");
        displaySeconds.text = ((int) videoPlayer.time % 60).ToString("00");
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Pressing the handle ends both coroutines and stops the player, so the drag seeks a video
    /// that isn't playing until PointerUpOnSlider.
    /// </summary>
    public void PointerDownOnSlider()
    {
        StopCoroutine(SliderActiveCoroutine);

        if (CaptionsCoroutine != null)
            StopCoroutine(CaptionsCoroutine);
        
        videoPlayer.Stop();
    }

    /// <summary>
    /// Both coroutines are started before Play and wait for isPlaying, so they begin work only once
    /// playback has resumed.
    /// </summary>
    public void PointerUpOnSlider()
    {
        displayMinutes.text = Mathf.Floor((int)(videoPlayer.time / 60)).ToString("00");
        displaySeconds.text = ((int) videoPlayer.time % 60).ToString("00");

        captions.text = "";


        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        if (gameMaster.moduleLinks.ReturnCaptions_TXT() != null)
        {
            captionIndex = 0;

            CalculateTheCaptionIndex();

            CaptionsCoroutine = PlayCaptions_coroutine3();
            StartCoroutine(CaptionsCoroutine);
        }

        //The video was playing before already
        videoPlayer.Play();

        Canvas.ForceUpdateCanvases();
        
    }

    /// <summary>
    /// A press on the bare track jumps the slider and the player straight to the clicked point,
    /// then restarts the coroutines.
    /// </summary>
    public void SliderBackgroundPointerDown()
    {
        StopCoroutine(SliderActiveCoroutine);

        if (CaptionsCoroutine != null)
            StopCoroutine(CaptionsCoroutine);
        
        

        Vector2 localMousePosition;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(slider.GetComponent<RectTransform>(), Input.mousePosition,
            null, out localMousePosition);
        // Fraction along the track, measured from the rect's left edge wherever its pivot is, e.g.
        // 150 from the edge of a 600 wide rect gives 0.25.
        var actualSliderValue = ((localMousePosition.x - slider.GetComponent<RectTransform>().rect.xMin) / slider.GetComponent<RectTransform>().sizeDelta.x);
        // Truncates to three decimals, e.g. 0.25678 becomes 0.256.
        actualSliderValue = ((int)(actualSliderValue * 1000)) / 1000f;

        
        slider.value = actualSliderValue;

        videoPlayer.frame = (long)(slider.value * videoPlayer.frameCount);

        SliderActiveCoroutine = SliderActive_coroutine();
        StartCoroutine(SliderActiveCoroutine);

        if (gameMaster.moduleLinks.ReturnCaptions_TXT() != null)
        {
            CaptionsCoroutine = PlayCaptions_coroutine3();
            StartCoroutine(CaptionsCoroutine);
        }
    }

    private IEnumerator HideSliderForAWhile()
    {
        yield return new WaitForSeconds(0.2f);

        CalculateSlider = true;
        
    }
    #endregion Slider Methods

    #region Video Sizing/Modification
    /// <summary>
    /// First fits the screen to the panel's width less a 60 unit margin, with a height of 0.556
    /// times that width. If the screen is then taller than the panel height less 101, it fits to
    /// that height with a width of 1.777 times the height; a panel 500 high gives 399 by about 709.
    /// The black backdrop always copies the video's size.
    /// </summary>
    public void ResizeVideoScreen()
    {
        #region Scalling by width

        if (this.gameObject.GetComponent<RectTransform>().rect.width != 60 + videoScreen.rect.width)
        {
            float width =
                (this.gameObject.GetComponent<RectTransform>().rect.width - 60); //the -60 are from the anchor at the corners
            float height = (width * 0.556f);

            videoScreen.sizeDelta = new Vector2(width, height);
            blackScreen.sizeDelta = videoScreen.sizeDelta;
        } 
        #endregion Scalling by width

        #region Scalling by height
        
        if (this.gameObject.GetComponent<RectTransform>().rect.height < 101 + videoScreen.rect.height)
        {
            float height =
                (this.gameObject.GetComponent<RectTransform>().rect.height - 101); //the -101 are from the anchor at the corners
            float width = (height * 1.777f);

            videoScreen.sizeDelta = new Vector2(width, height);
            blackScreen.sizeDelta = videoScreen.sizeDelta;
        }
        #endregion Scalling by height

    }
    #endregion Video Sizing/Modification
}
