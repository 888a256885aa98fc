/*
 * Drives a read-along text panel from one audio track. soundMarkers holds marker times, and as
 * playback passes each marker the matching clickableSection's text is coloured and the content
 * container is scrolled to keep it in view. Playback starts from the shared media controls
 * (PlayMedia, PauseMedia, StopMedia), from a paragraph button's start–end range (PlayASection), or
 * from a single tapped section (FirstTextClickCall). The play-all coroutine polls audioSource.time
 * each frame and advances or rescans the marker index. When the audio stops, it restores buttons,
 * scrolling and counters. Scroll checks are queued in two parallel lists and drained by a separate
 * coroutine, and PassGameMaster must run first because it is the only place myScrollrect is
 * filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteAlways]
public class ListenAndReadLogic : MonoBehaviour, IInteractiveModuleLogic
{
    
    public GameMaster gameMaster;
    public GameObject VerticalScrollBar1;

    /// <summary>
    /// Disabled while playback drives the scroll position, and re-enabled only when the
    /// whiteboard's zoomStepCounter is 0.
    /// </summary>
    private ScrollRect myScrollrect;

    public Sprite backgroundSprite;

    public Transform PlayableSectionsContainer;

    /// <summary>
    /// Set by PauseMedia and cleared by PlayMedia or StopMedia; PlayMedia uses it to choose between
    /// resuming at lastAudioTime and starting fresh.
    /// </summary>
    public bool isPaused;

    public bool isContainerMoving;

    public AudioSource audioSource;

    /// <summary>
    /// Handles are kept so StopCoroutine can target the single-section player, the play-all
    /// follower and the paragraph end-time watcher individually.
    /// </summary>
    public IEnumerator SingleSoundCoroutine;
    public IEnumerator AllSoundsCoroutine;
    IEnumerator StopWatchCoroutine;

    /// <summary>
    /// Number of intro markers before the first text section: section s plays from soundMarkers[s +
    /// N] to soundMarkers[s + N + 1], so with the default 1, section 0 runs from marker 1 to marker
    /// 2 and marker 0 belongs to the intro.
    /// </summary>
    public int NumberOfIntoSoundParts = 1;

    public List<GameObject> PlayableLines = new List<GameObject>();

    /// <summary>
    /// Index into clickableSections of the section currently coloured, or -1 when none; clearing
    /// paths use it to know which section to uncolour.
    /// </summary>
    public int lastColoredIndex = -1;
    /// <summary>
    /// Marker times in seconds into the clip; indices below NumberOfIntoSoundParts + 1 have no text
    /// section.
    /// </summary>
    public List<float> soundMarkers = new List<float>();
    /// <summary>
    /// Marker index that ends a single tapped section; C_PlaySound plays from
    /// soundMarkers[selectedIndex - 1] up to soundMarkers[selectedIndex].
    /// </summary>
    public int selectedIndex;

    public bool isPlayAllOn = false;

    /// <summary>
    /// Time the play-all follower waits to pass before advancing playAllSelectedIndex; 0 makes the
    /// first frame with any positive audio time advance.
    /// </summary>
    public float nextTime = 0f;

    /// <summary>
    /// Marker index the play-all follower is on; set before it starts, then moved by the follower
    /// and FindTheIndex.
    /// </summary>
    public int playAllSelectedIndex = 0;

    /// <summary>
    /// Audio time seen on the follower's previous frame; comparing it with the current time detects
    /// seeks, and PlayMedia resumes from it after a pause.
    /// </summary>
    public float lastAudioTime = 0;

    public List<ClickableSection> clickableSections = new List<ClickableSection>();

    public Transform contentContainer;
    public float scrollArea;

    /// <summary>
    /// Queue of line heights, in pixels from the top of the content, waiting for a scroll check;
    /// kept index-aligned with lineChecksFirstLineHeight, which holds the first line of the same
    /// section.
    /// </summary>
    public List<float> lineChecks = new List<float>();

    public List<float> lineChecksFirstLineHeight = new List<float>();

    /// <summary>
    /// Running drain coroutine for the line-check queues, or null when idle so ContainerMovement
    /// knows to start one.
    /// </summary>
    public IEnumerator JobProsessorCoroutine;

    /// <summary>
    /// Paragraph button whose range is playing, or null otherwise; pressing the same button again
    /// stops it.
    /// </summary>
    public ListenAndReadParagraphButton lastUsedParagraphButton;


    /// <summary>
    /// Pixel layout figures refreshed by MoveToParagraphPositioning and CalculateTheScrollArea;
    /// maxValueContainerCanBeMoved is content height minus window height, the furthest the content
    /// may scroll up.
    /// </summary>
    public float WindowHeight = 0f;
    public float ContentContainerHeight = 0f;
    public float TopLimit = 0f;
    public float BottomLimit = 0f;
    public float TotalY = 0f;
    public float amountToMoveContainer = 0f;
    public float maxValueContainerCanBeMoved = 0f;

    public RectTransform topLimitGG;
    public RectTransform bottomLimitGG;

    /// <summary>
    /// Content scroll offset saved by PauseMedia and restored by PlayMedia on resume.
    /// </summary>
    public float PausedPosition = 0f;

    /// <summary>
    /// Must run before any play, pause or stop call, since those dereference myScrollrect.
    /// </summary>
    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
        myScrollrect = contentContainer.GetComponentInParent<ScrollRect>();
    }

    /// <summary>
    /// Pressing the active button again tears everything down and returns. Pressing another while
    /// one plays stops the old run first; otherwise scrolling and the media controls are locked. It
    /// then starts the play-all follower from the paragraph's start, so lines colour as usual, plus
    /// StopAudioAtEndTime, whose stop lets the follower's own cleanup release the button.
    /// </summary>
    public void PlayASection(ListenAndReadParagraphButton listenAndReadParagraphButton)
    {
        if (lastUsedParagraphButton == listenAndReadParagraphButton)//we pressed the playing button to stop
        {
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);
                StopWatchCoroutine = null;
            }

            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
                AllSoundsCoroutine = null;
            }

            lastUsedParagraphButton.SetButtonColorToBlue();
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }


            // Scrolling is given back only at zoomStepCounter 0; the same check guards every place
            // the scroll rect is re-enabled.
            if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
            {
                VerticalScrollBar1.SetActive(true);
                myScrollrect.enabled = true;
            }

            contentContainer.GetComponent<Image>().raycastTarget = true;
            audioSource.Stop();
            audioSource.time = 0f;
            lastAudioTime = 0f;
            nextTime = 0f;
            playAllSelectedIndex = 0;
            lastUsedParagraphButton = null;
            isPlayAllOn = false;
            TurnOnAVControls(true);
            return;
        }



        // Switching from one paragraph to another: controls are already locked, so only the
        // previous run is stopped and its colour cleared.
        if (lastUsedParagraphButton != null)
        {
            MoveToParagraphPositioning(listenAndReadParagraphButton.PositionHeightInPercentage);
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);
                StopWatchCoroutine = null;
            }
            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
                AllSoundsCoroutine = null;
            }

            audioSource.Stop();
            lastUsedParagraphButton.SetButtonColorToBlue();
            lastUsedParagraphButton = null;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }




        }
        else
        {
            // First paragraph press: lock scrolling, the media buttons and raycasts on the content
            // before moving it.
            myScrollrect.enabled = false;
            TurnOnAVControls(false);
            VerticalScrollBar1.SetActive(false);
            contentContainer.GetComponent<Image>().raycastTarget = false;
            MoveToParagraphPositioning(listenAndReadParagraphButton.PositionHeightInPercentage);

        }

        lastUsedParagraphButton = listenAndReadParagraphButton;

        float startSeconds = lastUsedParagraphButton.startingSecond;
        float endingSeconds = lastUsedParagraphButton.endingSecond;

        // Audio can still be playing here from a play-all or a tapped section started elsewhere.
        if (audioSource.isPlaying)
        {
            StopSoundCoroutine();
            if (StopWatchCoroutine != null)
            {
                StopCoroutine(StopWatchCoroutine);

            }

            if (AllSoundsCoroutine != null)
            {
                StopCoroutine(AllSoundsCoroutine);
            }

            audioSource.Stop();
            audioSource.time = 0f;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
                lastColoredIndex = -1;
            }

        }

        // playAllSelectedIndex takes the first marker at or after the start time, so a paragraph
        // that starts on its own marker is its own section. If no marker follows, it keeps its
        // previous value.
        for (int i = 0; i < soundMarkers.Count; i++)
        {
            if (soundMarkers[i] >= startSeconds)
            {
                playAllSelectedIndex = i;
                break;
            }
        }

        // Example: NumberOfIntoSoundParts 1, markers [0, 2, 5, 9], start 5 gives index 2; with
        // nextTime 0 the follower's first frame moves to 3, sets nextTime 9 and colours section 1,
        // which spans 5 to 9.
        audioSource.time = startSeconds;
        nextTime = 0f;
        audioSource.Play();
        isPlayAllOn = true;
        AllSoundsCoroutine = PlayAllSounds_coroutine22222(startSeconds);
        StartCoroutine(AllSoundsCoroutine);


        StopWatchCoroutine = StopAudioAtEndTime(startSeconds, endingSeconds);
        StartCoroutine(StopWatchCoroutine);
    }


    /// <summary>
    /// true re-enables play, enables stop only if the play button reports inactive afterwards, and
    /// resets the progress bar to 0; false turns off both buttons and the bar.
    /// </summary>
    public void TurnOnAVControls(bool isTrue)
    {
        if (isTrue)
        {
            gameMaster.playButton.GetComponent<MyUIAVButton>().TurnOnButton();
            if (!gameMaster.playButton.GetComponent<MyUIAVButton>().isActive)
            {
                gameMaster.stopButton.GetComponent<MyUIAVButton>().TurnOnButton();
            }
            gameMaster.audioProgressBar.GetComponent<AudioProgressBar>().slider.value = 0f;
            gameMaster.audioProgressBar.GetComponent<AudioProgressBar>().TurnOnAudioBar();
        }
        else
        {
            gameMaster.playButton.GetComponent<MyUIAVButton>().TurnOffButton();

            gameMaster.stopButton.GetComponent<MyUIAVButton>().TurnOffButton();
            gameMaster.audioProgressBar.GetComponent<AudioProgressBar>().TurnOffAudioBar();
        }

    }

    /// <summary>
    /// heightInPercentage is used as a fraction of the scrollable range: with content 3000 px tall
    /// and a 1000 px window, 0.25 moves the content up 0.25 × 2000 = 500 px.
    /// </summary>
    private void MoveToParagraphPositioning(float heightInPercentage)
    {
        isContainerMoving = true;
        // The first child's rect is taken as the visible window.
        WindowHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        ContentContainerHeight = contentContainer.GetComponent<RectTransform>().rect.height;
        maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;

        float amountMovemnet = heightInPercentage * maxValueContainerCanBeMoved;
        contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.up * amountMovemnet;
    }
    /// <summary>
    /// Polls five times a second, so playback stops up to 0.2 s after EndTime. Stopping the audio
    /// also ends the play-all follower's loop, whose cleanup uncolours the text and releases the
    /// paragraph button.
    /// </summary>
    public IEnumerator StopAudioAtEndTime(float StartTime, float EndTime)
    {
        WaitForSeconds fifthOfSecond = new WaitForSeconds(0.2f);

        while (audioSource.time < EndTime)
        {
            yield return fifthOfSecond;
        }

        audioSource.Stop();
        audioSource.time = 0f;
        TurnOnAVControls(true);
        contentContainer.GetComponent<Image>().raycastTarget = true;
    }
    /// <summary>
    /// Queues a scroll check rather than moving at once; a section with several lines adds one
    /// entry per line, handled in order by JobProcessor_coroutine.
    /// </summary>
    public void ContainerMovement(int playableSectionIndex, int scriptIndex)
    {
        float lineHeight = ReturnLineHeight(playableSectionIndex, scriptIndex);
        float firstLineHeight = ReturnLineHeight(playableSectionIndex, 0);

        lineChecks.Add(lineHeight);
        lineChecksFirstLineHeight.Add(firstLineHeight);


        if (JobProsessorCoroutine == null)
        {
            JobProsessorCoroutine = JobProcessor_coroutine();
            StartCoroutine(JobProsessorCoroutine);
        }
    }
    /// <summary>
    /// UI positions grow negative downward, so this gives a positive distance from the content top:
    /// parent at y -200 and line at y -30 give 200 + 30 = 230.
    /// </summary>
    public float ReturnLineHeight(int playableSectionIndex, int scriptIndex)
    {
        Vector3 lineLocalPosition = clickableSections[playableSectionIndex].script[scriptIndex].gameObject.transform.localPosition;
        float containerDistanceFromTop = -clickableSections[playableSectionIndex].script[scriptIndex].transform.parent.transform.localPosition.y;
        return containerDistanceFromTop - lineLocalPosition.y;
    }
    /// <summary>
    /// Drains both queues front first, one entry per 0.01 s wait, removing from both together to
    /// keep them aligned; clearing the field lets the next ContainerMovement start a new drain.
    /// </summary>
    IEnumerator JobProcessor_coroutine()
    {
        while (lineChecks.Count > 0)
        {
            CheckIfTextNeedsToBeMoved(lineChecks[0], lineChecksFirstLineHeight[0]);
            lineChecks.RemoveAt(0);
            lineChecksFirstLineHeight.RemoveAt(0);
            yield return new WaitForSeconds(0.01f);
        }
        JobProsessorCoroutine = null;
    }

    /// <summary>
    /// TotalY minus the scroll offset is the line's position inside the window. Below BottomLimit
    /// the section's first line is placed TopLimit + 41 px from the window top; above TopLimit the
    /// line itself is. Example: window 1000 gives limits 100 and 900; a line at 950 with offset 0
    /// passes 900, so a first line at 920 scrolls to 920 - 100 - 41 = 779, then clamped.
    /// </summary>
    public void CheckIfTextNeedsToBeMoved(float lineHeight, float firstLineHeight)
    {
        RectTransform contentContainerRectTransform = contentContainer.GetComponent<RectTransform>();
        CalculateTheScrollArea();
        maxValueContainerCanBeMoved = ContentContainerHeight - WindowHeight;
        TotalY = lineHeight;

        Debug.Log(TotalY);
        Debug.Log(contentContainerRectTransform.anchoredPosition.y);
        Debug.Log(BottomLimit);
        if ((TotalY - contentContainerRectTransform.anchoredPosition.y) > BottomLimit)
        {
            amountToMoveContainer = firstLineHeight - TopLimit - 41f;
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);
            contentContainerRectTransform.anchoredPosition = Vector2.up * amountToMoveContainer;
        }
        else if ((TotalY - contentContainerRectTransform.anchoredPosition.y) < TopLimit)
        {
            amountToMoveContainer = TotalY - TopLimit - 41f;
            amountToMoveContainer = Mathf.Clamp(amountToMoveContainer, 0, maxValueContainerCanBeMoved);
            contentContainerRectTransform.anchoredPosition = Vector2.up * amountToMoveContainer;
        }
    }

    /// <summary>
    /// Limits are 10% and 90% of the window height, so only lines outside that middle band cause a
    /// scroll.
    /// </summary>
    public void CalculateTheScrollArea()
    {
        WindowHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        ContentContainerHeight = contentContainer.GetComponent<RectTransform>().rect.height;

        TopLimit = WindowHeight * 0.1f;
        BottomLimit = WindowHeight * 0.9f;
    }


    /// <summary>
    /// The interface's check, show-all and restore hooks have no work here: they return false or do
    /// nothing.
    /// </summary>
    public bool Check(bool checkToggled, bool playSound)
    {
        return false;
    }

    public void ShowAll(bool showAllPressed)
    {

    }

    public void ReInstatePlayerSelections()
    {
    }

    public bool ShouldCheckReActivate()
    {
        return false;
    }

    /// <summary>
    /// Not paused: the content tweens to the top over 0.3 s and play-all starts from the current
    /// audio time. Paused: the saved offset is restored at once and play resumes from
    /// lastAudioTime, the last time the follower saw before it was stopped.
    /// </summary>
    public void PlayMedia()
    {
        Debug.Log("Should start playing");
        myScrollrect.enabled = false;
        VerticalScrollBar1.SetActive(false);
        contentContainer.GetComponent<Image>().raycastTarget = false;
        if (!isPaused)
        {
            LeanTween.move(contentContainer.GetComponent<RectTransform>(), new Vector2(0, 0), 0.3f);
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }
            }
            lastColoredIndex = -1;
            PlayAllSounds(audioSource.time);

        }
        else
        {
            contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.up * PausedPosition;
            PlayAllSounds(lastAudioTime);
            isPaused = false;
        }
    }

    /// <summary>
    /// Pausing makes isPlaying false, so the follower must be stopped here; left running, its
    /// end-of-playback cleanup would rewind the audio and reset the colour and buttons. The current
    /// section stays coloured while paused.
    /// </summary>
    public void PauseMedia()
    {
        PausedPosition = contentContainer.GetComponent<RectTransform>().anchoredPosition.y;
        isPaused = true;
        audioSource.Pause();
        if (AllSoundsCoroutine != null)
        {
            StopCoroutine(AllSoundsCoroutine);
        }
        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
        }
        contentContainer.GetComponent<Image>().raycastTarget = true;
        // Pending scroll checks are dropped so nothing moves the content while paused.
        if (JobProsessorCoroutine != null)
        {
            StopCoroutine(JobProsessorCoroutine);
            JobProsessorCoroutine = null;
        }
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
    }


    /// <summary>
    /// The play-all follower is not stopped here; stopping the audio ends its loop, and its cleanup
    /// resets the buttons and audio bar on a later frame.
    /// </summary>
    public void StopMedia()
    {
        gameMaster.stopButton.GetComponent<MyUIAVButton>().SetButtonToGray();
        isPlayAllOn = false;
        if (audioSource.isPlaying || isPaused)
        {
            isPaused = false;
            StopSoundCoroutine();
            PausedPosition = 0f;
            playAllSelectedIndex = 0;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }

                lastColoredIndex = -1;
            }


            audioSource.Stop();
        }
        selectedIndex = 0;
        audioSource.time = 0f;
        nextTime = 0f;
        if (lastUsedParagraphButton == null && !gameMaster.LoadingPageComplete)
        {
            LeanTween.move(contentContainer.GetComponent<RectTransform>(), new Vector2(0, 0), 0.3f);
        }


        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
        }
        contentContainer.GetComponent<Image>().raycastTarget = true;
        if (JobProsessorCoroutine != null)
        {
            StopCoroutine(JobProsessorCoroutine);
            JobProsessorCoroutine = null;
        }
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
        lastAudioTime = 0;
    }

    public bool hasShowAll()
    {
        return false;
    }


    /// <summary>
    /// linkId must parse as an int, or int.Parse throws. Example: with NumberOfIntoSoundParts 1,
    /// section 2 gives selectedIndex 4, so C_PlaySound plays soundMarkers[3] to soundMarkers[4].
    /// </summary>
    public void FirstTextClickCall(ClickableText newClickableText)
    {
        int sectionNumber = int.Parse(newClickableText.linkId);
        // The previous tapped section is found again from selectedIndex and uncoloured before the
        // new one starts.
        if (audioSource.isPlaying)
        {
            StopSoundCoroutine();
            for (int i = 0; i < clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script.Count; i++)
            {
                clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script[i].RemoveColourText();
            }
            audioSource.Stop();
        }

        for (int i = 0; i < clickableSections[sectionNumber].script.Count; i++)
        {
            clickableSections[sectionNumber].script[i].CalculateLinkPoints(clickableSections[sectionNumber].IndexID[i]);

            clickableSections[sectionNumber].script[i].AddColourText(clickableSections[sectionNumber].IndexID[i]);
        }

        lastColoredIndex = sectionNumber;
        selectedIndex = sectionNumber + NumberOfIntoSoundParts + 1;
        StartSoundCoroutine();
    }

    /// <summary>
    /// Shared by PlayMedia for both fresh starts and resumes; time seeds the follower's
    /// lastAudioTime.
    /// </summary>
    public void PlayAllSounds(float time)
    {
        if (audioSource.isPlaying)//kill
        {
            StopSoundCoroutine();
            audioSource.Stop();
            audioSource.time = 0f;
            if (lastColoredIndex != -1)
            {
                for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                {
                    clickableSections[lastColoredIndex].script[i].RemoveColourText();
                }

                lastColoredIndex = -1;
            }
            playAllSelectedIndex = 0;
            // When play-all restarts over running audio, it resumes at the first marker after the
            // intro parts, and the markers are followed again from there.
            time = soundMarkers[NumberOfIntoSoundParts];
            lastAudioTime = time;
            nextTime = 0f;
        }
        audioSource.Play();
        // The time is set after Play, taking lastAudioTime rather than the time argument; a restart
        // has set it to the restart time above.
        audioSource.time = lastAudioTime;
        isPlayAllOn = true;
        AllSoundsCoroutine = PlayAllSounds_coroutine22222(time);
        StartCoroutine(AllSoundsCoroutine);
    }

    /// <summary>
    /// Resynchronises after a seek: finds, from index onward, the marker playback has not reached,
    /// stores it in nextTime and colours its section unless it is an intro marker. Example:
    /// NumberOfIntoSoundParts 1, markers [0, 2, 5, 9], time 6 from index 0 stops at 3, nextTime 9,
    /// section 1 coloured.
    /// </summary>
    private void FindTheIndex(int index)
    {
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }
            lastColoredIndex = -1;

        }

        int counter = 0;
        playAllSelectedIndex = index;
        // Walk forward from index while the playback time has passed each marker, so
        // playAllSelectedIndex ends on the first marker still ahead, or on the last marker. The
        // loop is capped at 200 steps.
        while (playAllSelectedIndex < soundMarkers.Count - 1 && audioSource.time >= soundMarkers[playAllSelectedIndex] && counter < 200)//once the audio source is greater than the mapped time adding 1 will tell us the next color to change too
        {
            counter++;
            playAllSelectedIndex++;
        }

        nextTime = soundMarkers[playAllSelectedIndex];//sets the time for the next

        if (playAllSelectedIndex >= (NumberOfIntoSoundParts + 1)) //only process if it's a line sound
        {
            int sectionNumber = playAllSelectedIndex - NumberOfIntoSoundParts - 1;
            for (int i = 0; i < clickableSections[sectionNumber].script.Count; i++)//and color all the textx in that checkpoint
            {
                clickableSections[sectionNumber].script[i].CalculateLinkPoints(clickableSections[sectionNumber].IndexID[i]);

                clickableSections[sectionNumber].script[i].AddColourText(clickableSections[sectionNumber].IndexID[i]);
                ContainerMovement(sectionNumber, i);
            }
            lastColoredIndex = sectionNumber;
        }
        // Leaves the index one below the marker held in nextTime; the follower's advance branch
        // increments it when that marker is passed.
        playAllSelectedIndex--;
    }

    /// <summary>
    /// Waits until the audio reports playing, so the loop below does not exit on its first check.
    /// </summary>
    public IEnumerator PlayAllSounds_coroutine22222(float time = 0)
    {
        lastAudioTime = time;
        while (!audioSource.isPlaying)
        {
            yield return null;
        }

        while (audioSource.isPlaying)
        {
            // Time went backwards, so the marker is searched again from 0.
            if (lastAudioTime > audioSource.time)
            {
                FindTheIndex(0);
            }
            else if (audioSource.time > lastAudioTime + 0.1f)//clicked on a time in the audio progress bar
            {
                // A frame gap over 0.1 s also lands here and only rescans forward from the current
                // index.
                FindTheIndex(playAllSelectedIndex);
            }
            else if (audioSource.time > nextTime)//once the audio source is greater than the mapped time adding 1 will tell us the next color to change too
            {
                // Normal advance to the next marker and its section; past the last marker,
                // playback is stopped and the loop left.
                if (playAllSelectedIndex < soundMarkers.Count - 1)
                {
                    playAllSelectedIndex++;
                    nextTime = soundMarkers[playAllSelectedIndex];//sets the time for the next

                    int sectionNumber = playAllSelectedIndex - NumberOfIntoSoundParts - 1;
                    if (sectionNumber >= 0)//only process if it's a line sound
                    {
                        ColorInNewLine(sectionNumber);
                    }
                }
                else
                {
                    audioSource.Stop();
                    gameMaster.StopButtonPressed();

                    selectedIndex = 0;
                    audioSource.time = 0f;
                    if (lastColoredIndex != -1)//also clears the point at the end of a playAll
                    {
                        for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
                        {
                            clickableSections[lastColoredIndex].script[i].RemoveColourText();
                        }

                        lastColoredIndex = -1;
                    }
                    isPlayAllOn = false;
                    break;
                }
            }


            // Recorded every frame so the checks above can tell a seek from normal progress.
            lastAudioTime = audioSource.time;
            yield return null;
        }


        // Cleanup after the audio stops for any reason: last marker, StopAudioAtEndTime or
        // StopMedia.
        yield return null;
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }

            lastColoredIndex = -1;
        }



        // Buttons and the audio bar are reset only when the video window is not the visible one.
        if (gameMaster.VisibleWindow != VisibleWindows.Video)
        {
            gameMaster.PlayButtonSetToReady();
            gameMaster.DisableStopButton();
            gameMaster.DisablePauseButton();
            audioSource.time = 0f;
            gameMaster.ResetAudioBar();
        }

        // Play-all returns the content to the top; a paragraph run keeps its scroll position and
        // only releases its button.
        if (lastUsedParagraphButton == null)
        {
            contentContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        else
        {
            lastUsedParagraphButton.SetButtonColorToBlue();
            lastUsedParagraphButton = null;

        }

        if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
        {
            myScrollrect.enabled = true;
            VerticalScrollBar1.SetActive(true);
            contentContainer.GetComponent<Image>().raycastTarget = true;
        }
        selectedIndex = 0;
        audioSource.time = 0f;
        playAllSelectedIndex = 0;
        nextTime = 0f;
        lineChecks.Clear();
        lineChecksFirstLineHeight.Clear();
        lastAudioTime = 0;
        // A paragraph or play-all run has ended, so taps on the text are heard again.
        isPlayAllOn = false;
    }



    /// <summary>
    /// Each line gets one queued scroll check, so a three-line section adds three queue entries.
    /// </summary>
    public void ColorInNewLine(int TextLinkID)
    {
        if (lastColoredIndex != -1)
        {
            for (int i = 0; i < clickableSections[lastColoredIndex].script.Count; i++)
            {
                clickableSections[lastColoredIndex].script[i].RemoveColourText();
            }

            lastColoredIndex = -1;

        }
        for (int i = 0; i < clickableSections[TextLinkID].script.Count; i++)//and color all the textx in that checkpoint
        {
            clickableSections[TextLinkID].script[i].CalculateLinkPoints(clickableSections[TextLinkID].IndexID[i]);
            ContainerMovement(TextLinkID, i);
            clickableSections[TextLinkID].script[i].AddColourText(clickableSections[TextLinkID].IndexID[i]);
        }
        lastColoredIndex = TextLinkID;
    }


    /// <summary>
    /// Any earlier handle is overwritten without being stopped.
    /// </summary>
    public void StartSoundCoroutine()
    {
        SingleSoundCoroutine = C_PlaySound();
        StartCoroutine(SingleSoundCoroutine);
    }

    public void StopSoundCoroutine()
    {

        if (SingleSoundCoroutine != null)
        {
            StopCoroutine(SingleSoundCoroutine);
            SingleSoundCoroutine = null;
        }


    }


    /// <summary>
    /// Plays from the marker before selectedIndex, checking every frame until
    /// soundMarkers[selectedIndex] is reached, then stops, rewinds and uncolours that section;
    /// selectedIndex must lie between 1 and the last marker index.
    /// </summary>
    IEnumerator C_PlaySound()
    {
        audioSource.Play();
        audioSource.time = soundMarkers[selectedIndex - 1];
        while (audioSource.time < (soundMarkers[selectedIndex]))
        {
            yield return null;
        }

        audioSource.Stop();
        audioSource.time = 0f;
        for (int i = 0; i < clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script.Count; i++)
        {
            clickableSections[selectedIndex - NumberOfIntoSoundParts - 1].script[i].RemoveColourText();
        }
        lastColoredIndex = -1;//this just cleans up any extra marking
    }

    public AudioSource ReturnModuleAudioSource()
    {
        return audioSource;
    }

    /// <summary>
    /// Stops every coroutine on this behaviour and on the progress bar, without running their
    /// cleanup code.
    /// </summary>
    public void TasksToStopWhenSceneUnloads()
    {
        gameMaster.audioProgressBar.GetComponent<AudioProgressBar>().StopAllCoroutines();
        this.StopAllCoroutines();
    }

    public Modules ReturnModuleType()
    {
        return Modules.ListenAndRead;
    }

    /// <summary>
    /// Delegates to gameMaster.PauseButtonPressed instead of pausing audioSource here.
    /// </summary>
    public void SecondarySoundWantsMainTrackToPause()
    {
        gameMaster.PauseButtonPressed();
    }

    public void StartCelebration()
    {
    }

    public void RegisterAnAction(int index, System.Action action)
    {
    }
}
