/*
 * Runs one module page at a time beside a persistent base scene. It loads each page additively,
 * unloads the previous one, finds the new scene's PageManager and Game_canvas roots, and wires the
 * module logic, sound manager and link component back to this object. From the page's type it sets
 * up the navigation, exercise, audio/video and pop-up buttons. The VisibleWindow setter pauses or
 * stops the main audio and video and sets the AV buttons whenever the shown window changes.
 * LoadingPageComplete gates navigation so only one load runs at a time, and
 * BookNavigation.LoadedModulePath holds the path that the next load unloads. The pop-up lists are
 * parallel and indexed by button ID, with each button's toggle at InteractionButtons[ID + 8].
 */
using System.Collections;
using System.Collections.Generic; //List
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds scene-independent references to toolbar buttons, canvases and managers. Its page-dependent
/// fields (pageManager, GameCanvas, moduleLogic, moduleLinks, soundManager) are replaced each time
/// SceneLoading_coroutine finishes.
/// </summary>
public class GameMaster : MonoBehaviour {

    /// <summary>
    /// Toggle buttons indexed so that entry ID + 8 belongs to pop-up canvas ID. UnToggle walks this
    /// list from index 7 to the end.
    /// </summary>
    public List<GameObject> InteractionButtons = new List<GameObject>();
    /// <summary>
    /// Task pages switch all of these on and non-task pages switch them off. Element 0 serves as
    /// the sign of whether they are already on. Element 3 is hidden when a pop-up closes on a page
    /// with no GameCanvas.
    /// </summary>
    public List<GameObject> InteractionSockets = new List<GameObject>();

    /// <summary>
    /// False from the moment a load starts until SceneLoading_coroutine has wired the new page.
    /// Every public navigation method checks it first, so requests made during a load are dropped
    /// rather than queued.
    /// </summary>
    public bool LoadingPageComplete = true;

    /// <summary>
    /// Read once in Awake and handed to Application.targetFrameRate.
    /// </summary>
    public int targetFrame = 100;

    /// <summary>
    /// The setter acts only when the value differs from the current window. It first tears down the
    /// video window if that was showing, then runs the case for the new window, and stores the
    /// value in _visibleWindow last. Because of that order, every case can compare _visibleWindow
    /// against the window being left. Assigning the same value only stores it again, with no side
    /// effects.
    /// </summary>
    [HideInInspector]
    public VisibleWindows VisibleWindow {
        get { return _visibleWindow; }
        set {
            if (value != _visibleWindow) {

                // Leaving the video: playback stops, the captions toggle is untoggled silently,
                // its label goes back to "Listening Scripts", and the button is enabled only if
                // the module links carry a captions image.
                if (_visibleWindow == VisibleWindows.Video) {
                    if (showVideoManager.videoPlayer.isPlaying) {
                        showVideoManager.StopVideo();
                    }
                    captionsButton.GetComponent<MyUIToggle>().SillentyUntoggle();
                    CaptionsInfo.text = "Listening Scripts";
                    if (moduleLinks) {
                        if (moduleLinks.captionsImage) {
                            EnableButton(captionsButton);
                        } else {
                            DisableButton(captionsButton);
                        }
                    }
                }

                switch (value) {
                    // Painting blocks the UI panel, restores the whiteboard draw panels and hides
                    // the progress bar. A playing main track is paused, or handed to PlayASection
                    // with the last paragraph button, so its position is kept. Any other clip is
                    // stopped outright. Play and stop end up disabled either way.
                    case VisibleWindows.Painting:
                        UIPanelBlocker.SetActive(true);
                        GetComponent<WhiteboardInteraction>().RestorePanelsToDrawMode();
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);
                        if (soundManager) {
                            if (soundManager.audioSource.isPlaying) {
                                if (soundManager.audioSource.clip == soundManager.mainTrack) {
                                    if (soundManager.ListenAndReadLogic != null) {
                                        if (soundManager.ListenAndReadLogic.lastUsedParagraphButton != null) {
                                            soundManager.ListenAndReadLogic.PlayASection(soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        } else {
                                            soundManager.StopTheMainTrackCoroutine();
                                            soundManager.PauseMedia();
                                        }
                                    } else {
                                        soundManager.stopTheCurrentSACoroutine();
                                        soundManager.PauseMedia();
                                    }
                                } else {
                                    soundManager.stopTheCurrentSACoroutine();
                                    soundManager.StopMedia();
                                }
                            }
                        }
                        DisableButton(playButton);
                        DisableButton(stopButton);
                        break;
                    // ShowMore covers the page with the painting blocker and hides GameCanvas. The
                    // audio buttons are only adjusted when GameCanvas exists.
                    case VisibleWindows.ShowMore:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        if (GameCanvas != null) {
                            GameCanvas.enabled = false;
                            // Coming from Captions or Module, the main track is put back on the
                            // source. The buttons change only if it is not playing: paused at 12.5
                            // s enables play and stop, while time 0 enables play alone. A playing
                            // track leaves the buttons as they were.
                            if (_visibleWindow == VisibleWindows.Captions || _visibleWindow == VisibleWindows.Module) {
                                if (soundManager && soundManager.mainTrack) {
                                    soundManager.audioSource.clip = soundManager.mainTrack;
                                    if (!soundManager.audioSource.isPlaying) {
                                        if (soundManager.audioSource.time > 0) {
                                            EnableButton(playButton);
                                            EnableButton(stopButton);
                                        } else {
                                            EnableButton(playButton);
                                            DisableButton(stopButton);
                                        }
                                    }
                                } else {
                                    DisableButton(playButton);
                                    DisableButton(stopButton);
                                }
                            } else {
                                // Coming from any other window, the current SA coroutine is
                                // stopped and the progress bar comes back with its slider blocker.
                                // Stop is enabled only when the track has a position above zero.
                                if (soundManager) { soundManager.stopTheCurrentSACoroutine(); }
                                if (soundManager && soundManager.mainTrack) {
                                    audioProgressBar.SetActive(true);
                                    audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                                    if (soundManager.audioSource.time > 0) {
                                        EnableButton(playButton);
                                        EnableButton(stopButton);
                                    } else {
                                        EnableButton(playButton);
                                        DisableButton(stopButton);
                                    }
                                } else {
                                    DisableButton(playButton);
                                    DisableButton(stopButton);
                                }
                            }
                        }
                        break;
                    // Module returns to the page itself. The painting blocker is lifted, the video
                    // pauses and GameCanvas is re-enabled.
                    case VisibleWindows.Module:
                        if (PaintingPanelBlocker.activeInHierarchy) { PaintingPanelBlocker.SetActive(false); }
                        // Leaving Painting starts WaitForSceneToBeReady, which hides
                        // UIPanelBlocker once no load is running.
                        if (_visibleWindow == VisibleWindows.Painting) {
                            StartCoroutine(WaitForSceneToBeReady());
                        }
                        if (showVideoManager.videoPlayer.isPlaying) {
                            showVideoManager.PauseVideo();
                        }
                        if (GameCanvas != null) {
                            GameCanvas.enabled = true;
                            if (soundManager != null) {
                                if (soundManager.mainTrack != null) {

                                    // The progress bar hidden on entering Painting is shown again
                                    // here.
                                    if (_visibleWindow == VisibleWindows.Painting) {
                                        audioProgressBar.SetActive(true);
                                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                                    } if(_visibleWindow != VisibleWindows.Captions || _visibleWindow !=VisibleWindows.ShowMore) {
                                        // With the main track loaded and time above zero, both
                                        // buttons are enabled, and play is drawn toggled if the
                                        // track is playing. Otherwise only play is enabled.
                                        if (soundManager.audioSource.clip == soundManager.mainTrack) {
                                            if (soundManager.audioSource.time > 0) {
                                                EnableButton(playButton);
                                                EnableButton(stopButton);
                                                if (soundManager.audioSource.isPlaying) {
                                                    playButton.GetComponent<MyUIAVButton>().SetButtonToToggledState();
                                                }
                                            } else {
                                                EnableButton(playButton);
                                                DisableButton(stopButton);
                                            }
                                        } else {
                                            EnableButton(playButton);
                                            DisableButton(stopButton);
                                        }
                                    } else {
                                        DisableButton(stopButton);
                                        if (soundManager.audioSource.clip) {
                                            EnableButton(playButton);
                                        } else {
                                            DisableButton(playButton);
                                        }

                                    }
                                }
                            }
                        }
                        // The captions button follows the module's captions image, and its label
                        // is reset to "Listening Scripts".
                        if (moduleLinks) {
                            if (moduleLinks.captionsImage != null) {
                                EnableButton(captionsButton);
                                CaptionsInfo.text = "Listening Scripts";

                            } else {
                                DisableButton(captionsButton);
                            }
                        }

                        break;
                    // WordList uses the same audio handling as Painting, and also hides GameCanvas
                    // behind the painting blocker.
                    case VisibleWindows.WordList:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        GameCanvas.enabled = false;
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);
                        if (soundManager && soundManager.audioSource.isPlaying) {
                            if (soundManager.audioSource.clip == soundManager.mainTrack) {
                                if (soundManager.ListenAndReadLogic != null) {
                                    if (soundManager.ListenAndReadLogic.lastUsedParagraphButton != null) {
                                        soundManager.ListenAndReadLogic.PlayASection(soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                    } else {
                                        soundManager.StopTheMainTrackCoroutine();
                                        soundManager.PauseMedia();
                                    }
                                } else {
                                    soundManager.stopTheCurrentSACoroutine();
                                    soundManager.PauseMedia();
                                }
                            } else {
                                soundManager.stopTheCurrentSACoroutine();
                                soundManager.StopMedia();
                            }
                        }
                        DisableButton(playButton);
                        DisableButton(stopButton);
                        break;
                    // WordSearch uses the same audio handling, but hides GameCanvas only when it
                    // exists and leaves the slider blocker as it was.
                    case VisibleWindows.WordSearch:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        if (GameCanvas) {
                            GameCanvas.enabled = false;
                        }
                        audioProgressBar.SetActive(false);
                        if (soundManager) {
                            if (soundManager.audioSource.isPlaying) {
                                if (soundManager.audioSource.clip == soundManager.mainTrack) {
                                    if (soundManager.ListenAndReadLogic != null) {
                                        if (soundManager.ListenAndReadLogic.lastUsedParagraphButton != null) {
                                            soundManager.ListenAndReadLogic.PlayASection(soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                        } else {
                                            soundManager.StopTheMainTrackCoroutine();
                                            soundManager.PauseMedia();
                                        }
                                    } else {
                                        soundManager.stopTheCurrentSACoroutine();
                                        soundManager.PauseMedia();
                                    }
                                } else {
                                    soundManager.stopTheCurrentSACoroutine();
                                    soundManager.StopMedia();
                                }
                            }
                        }
                        DisableButton(playButton);
                        DisableButton(stopButton);
                        break;
                    // GrammarReference matches the WordList case step for step.
                    case VisibleWindows.GrammarReference:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        GameCanvas.enabled = false;
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);
                        if (soundManager && soundManager.audioSource.isPlaying) {
                            if (soundManager.audioSource.clip == soundManager.mainTrack) {
                                if (soundManager.ListenAndReadLogic != null) {
                                    if (soundManager.ListenAndReadLogic.lastUsedParagraphButton != null) {
                                        soundManager.ListenAndReadLogic.PlayASection(soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                    } else {
                                        soundManager.StopTheMainTrackCoroutine();
                                        soundManager.PauseMedia();
                                    }
                                } else {
                                    soundManager.stopTheCurrentSACoroutine();
                                    soundManager.PauseMedia();
                                }
                            } else {
                                soundManager.stopTheCurrentSACoroutine();
                                soundManager.StopMedia();
                            }
                        }
                        DisableButton(playButton);
                        DisableButton(stopButton);
                        break;
                    // Video resizes the screen and, when GameCanvas exists, gives up the main
                    // track. The track is either handed to PlayASection or stopped with its time
                    // set to 0, so it restarts from the beginning later. The progress slider is
                    // reset, play is drawn toggled, stop is enabled and the video starts.
                    case VisibleWindows.Video:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        showVideoManager.ResizeVideoScreen();
                        if (GameCanvas) {
                            GameCanvas.enabled = false;
                            if (soundManager.ListenAndReadLogic != null) {
                                if (soundManager.ListenAndReadLogic.lastUsedParagraphButton != null) {
                                    soundManager.ListenAndReadLogic.PlayASection(soundManager.ListenAndReadLogic.lastUsedParagraphButton);
                                } else {
                                    soundManager.stopTheCurrentSACoroutine();
                                    soundManager.StopMedia();
                                    soundManager.audioSource.time = 0;
                                }
                            } else {
                                soundManager.stopTheCurrentSACoroutine();
                                soundManager.StopMedia();
                                soundManager.audioSource.time = 0;
                            }
                        }
                        audioProgressBar.SetActive(false);
                        audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);
                        // While the video is visible the captions button reads "Subtitles".
                        // Leaving the video restores "Listening Scripts".
                        CaptionsInfo.text = "Subtitles";
                        audioProgressBar.GetComponent<AudioProgressBar>().slider.value = 0;
                        playButton.GetComponent<MyUIAVButton>().SetButtonToToggledState();
                        EnableButton(stopButton);
                        showVideoManager.PlayVideo();
                        // With a captions text asset, the text is split on every newline character
                        // and empty entries are dropped. "a\r\n\r\nb" becomes ["a","b"] whichever
                        // newline style it uses. The asset reference is then cleared while
                        // AllLines keeps the lines, and the captions toggle is enabled and set on.
                        // Without the asset the toggle is turned off.
                        if (moduleLinks.ReturnCaptions_TXT()) {
                            showVideoManager.captions.alpha = 1;
                            showVideoManager.captionsTextAsset = showVideoManager.gameMaster.moduleLinks.ReturnCaptions_TXT();
                            showVideoManager.AllLines = (showVideoManager.captionsTextAsset.text).Split(System.Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            showVideoManager.captionsTextAsset = null;
                            captionsButton.GetComponent<MyUIToggle>().EnableInteraction();
                            captionsButton.GetComponent<MyUIToggle>().SetButtonToToggledState();
                            captionsButton.GetComponent<MyUIToggle>().isToggled = true;
                        } else {
                            captionsButton.GetComponent<MyUIToggle>().TurnOffButton();
                        }

                        break;
                    // Captions mirrors ShowMore, except that GameCanvas stays enabled. The
                    // play/stop rules are the same, with ShowMore and Module as the windows that
                    // keep the current track state.
                    case VisibleWindows.Captions:
                        if (!PaintingPanelBlocker.activeInHierarchy) {
                            PaintingPanelBlocker.SetActive(true);
                        }
                        
                        if (GameCanvas != null) {
                            GameCanvas.enabled = true;
                            if (_visibleWindow == VisibleWindows.ShowMore || _visibleWindow == VisibleWindows.Module) {
                                if (soundManager && soundManager.mainTrack) {
                                    soundManager.audioSource.clip = soundManager.mainTrack;
                                    if (!soundManager.audioSource.isPlaying) {
                                        if (soundManager.audioSource.time > 0) {
                                            EnableButton(playButton);
                                            EnableButton(stopButton);
                                        } else {
                                            EnableButton(playButton);
                                            DisableButton(stopButton);
                                        }
                                    }
                                } else {
                                    DisableButton(playButton);
                                    DisableButton(stopButton);
                                }
                            } else {
                                if (soundManager) { soundManager.stopTheCurrentSACoroutine(); }
                                if (soundManager && soundManager.mainTrack) {
                                    audioProgressBar.SetActive(true);
                                    audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                                    if (soundManager.audioSource.time > 0) {
                                        EnableButton(playButton);
                                        EnableButton(stopButton);
                                    } else {
                                        EnableButton(playButton);
                                        DisableButton(stopButton);
                                    }
                                } else {
                                    DisableButton(playButton);
                                    DisableButton(stopButton);
                                }
                            }
                        }
                        break;
                }
            }

            // Stored only after the switch, so the cases above can still see the window being
            // left.
            _visibleWindow = value;
        }
    }







    /// <summary>
    /// Turns vSync on and applies targetFrame, then caches the WhiteboardInteraction used while
    /// loading pages and placing the toolbars.
    /// </summary>
    public void Awake() {
        QualitySettings.vSyncCount = 1; // turn on vSyncCount
        Application.targetFrameRate = targetFrame; //higher frame rate on higher refresh monitors 
        whiteboardInteraction = GetComponent<WhiteboardInteraction>();
    }

    /// <summary>
    /// The program opens on the main menu (build index 2), beside this base scene. Its path is
    /// recorded so that the first page load unloads it.
    /// </summary>
    public void Start() {
        BookNavigation.LoadedModulePath = SceneUtility.GetScenePathByBuildIndex(2);
        SceneManager.LoadSceneAsync(BookNavigation.LoadedModulePath, LoadSceneMode.Additive);
    }



    /// <summary>
    /// Public entry for loading a page by path. The gate is closed before the coroutine starts, so
    /// a second call in the same frame is ignored.
    /// </summary>
    public void LoadSceneByPath(string scenePath) {
        if (LoadingPageComplete) {
            LoadingPageComplete = false;
            StartCoroutine(SceneLoading_coroutine(scenePath));
        }
    }



    /// <summary>
    /// Backing field for VisibleWindow, starting at Module. Writing it directly skips every side
    /// effect of the setter.
    /// </summary>
    public VisibleWindows _visibleWindow = VisibleWindows.Module;
    public LoadingAnimationIndicator loadingAnimationIndicator;
    /// <summary>
    /// Handle to the delayed loading indicator, kept so it can be cancelled if the load ends before
    /// the indicator appears.
    /// </summary>
    private IEnumerator LoadingMessageCoroutine;
    /// <summary>
    /// One-shot choice for the next transition. SceneLoading_coroutine uses it and resets it to
    /// None.
    /// </summary>
    public SpecialAnimationTransitions specialAnimationTransition = SpecialAnimationTransitions.None;
    /// <summary>
    /// One-shot scene-specific animator. It takes precedence over specialAnimationTransition and is
    /// cleared once used.
    /// </summary>
    public GameObject AnimatorOfSpecificSceneAnimator;


    /// <summary>
    /// Taken from pageManager.ModuleOfTask after each load, and set to null when the new scene has
    /// no PageManager root.
    /// </summary>
    public IInteractiveModuleLogic moduleLogic;
    public PageManager pageManager;
    /// <summary>
    /// The scene found after the last load. EnableBookTypeButtons reads its path.
    /// </summary>
    public Scene newlyLoadedScene;

    public string scenename;
    public Scene ModuleScene;
    /// <summary>
    /// Copied from PageManager.IsTask on each load. It decides task-only toolbar behaviour
    /// throughout.
    /// </summary>
    public bool isSceneATask = false;
    public GameObject BookTypeSocket;
    public GameObject toggleWhiteboardSocket;
    /// <summary>
    /// Set by the Entering methods, LoadTheOtherBookTypeScene and LoadTheMainMenu. GoUp uses it to
    /// send menu index 2 to the Words and Grammar menu (3) or the Starter menu (4).
    /// </summary>
    public BookTypes currentBookType;
    public Canvas TimerCanvas;
    public GameObject homeButton;
    public GameObject goUpButton; 
    public GameObject backButton; 
    public GameObject nextButton; 
    public GameObject bookTypeButton1;
    public GameObject bookTypeButton2;
    public GameObject resetButton;
    public GameObject checkButton;
    public GameObject showAllButton;
    public GameObject showMoreButton;
    public GameObject wordSearchButton;
    public GameObject wordListButton;
    public GameObject grammarReferenceButton;
    public GameObject showVideoButton;
    public GameObject timerButton;
    public GameObject captionsButton;
    public GameObject playButton;
    public GameObject stopButton;
    public GameObject audioProgressBar;
    /// <summary>
    /// Cleared and looked up again on each load from the root named "Game_canvas". Many branches
    /// test it for null because some pages have no such root.
    /// </summary>
    public Canvas GameCanvas;
    public CanvasGroup navigationCanvasGroup;
    public CanvasGroup whiteboardCanvasGroup;
    public TMP_Text UpwardsInfo, homeInfo;
    private WhiteboardInteraction whiteboardInteraction;
    /// <summary>
    /// After each load it is taken from the module object's SAMaster and given a back-reference to
    /// this object.
    /// </summary>
    public SAMaster soundManager;
    public SceneTransition sceneTransition;
    public Image backgroundWhitePanel;
    public AudioSource audioSource; //attached game object

    public GameObject UIPanelBlocker; // this UI panel blocks buttons being clicked while a new scene is loading
    /// <summary>
    /// Active over non-task pages and pop-up windows, and off on task pages and the Module window.
    /// Each setter case checks activeInHierarchy before toggling it.
    /// </summary>
    public GameObject PaintingPanelBlocker;
    public GameObject PaintingPanelBlockerPartA;
    public GameObject PaintingPanelBlockerPartB;
    /// <summary>
    /// The user's choice to show the whiteboard tools, kept across page loads. NewModuleLoaded uses
    /// it to pick the page bottom offset, 115.5 when shown and 36 when hidden.
    /// </summary>
    public bool isWhiteboardPanelSelectedToBeVisible = false; 

    public RectTransform whiteBoardPanelRect;
    public RectTransform uiInteractionGroupRect;
    public RectTransform ToggleWhiteBoardbutton;
    /// <summary>
    /// Track the current toolbar state so the show/hide methods animate only on a change.
    /// </summary>
    public bool isUIVisible = false, isWhiteboardVisible = false;





    /// <summary>
    /// Time the load for the log line at the end of SceneLoading_coroutine.
    /// </summary>
    private float startTime;
    private float endTime;

    public ShowVideoManager showVideoManager;
    public WordSearchManager wordSearchManager;
    public ShowMoreGrammarReferenceVideoLinks moduleLinks;
    public TMP_Text CaptionsInfo;




    /// <summary>
    /// Stops media, plays the enter transition, and starts the additive load with activation held
    /// back. After the enter animation it unloads the previous page and records the new path.
    /// Activation is released once progress reaches 0.9. It then plays the exit transition and
    /// waits for the unload. Finally it scans the new roots and wires the page before reopening the
    /// gate.
    /// </summary>
    private IEnumerator SceneLoading_coroutine(string scenePath) {
        startTime = Time.time;

        #region Stoping_AudioVideo
        // A visible video is stopped through the video manager. Otherwise the module audio and its
        // SA coroutine are stopped.
        if (_visibleWindow == VisibleWindows.Video) {
            showVideoManager.StopVideo();
        } else if (soundManager) {
            soundManager.StopMedia();
            soundManager.stopTheCurrentSACoroutine();
        }
        #endregion

        if (CursorControllerStatic.isCursorBrush) { CursorControllerStatic.PaintBrushToCursor(); }

        #region Scene_Animator
        // A scene-specific animator wins over the enum choice. Both one-shot values are cleared so
        // the next load falls back to the default.
        if (AnimatorOfSpecificSceneAnimator != null) {
            sceneTransition.LoadSceneSpecificAnimation(AnimatorOfSpecificSceneAnimator);
            AnimatorOfSpecificSceneAnimator = null;
        } else {
            sceneTransition.LoadAnimation(specialAnimationTransition);
        }
        specialAnimationTransition = SpecialAnimationTransitions.None;

        #endregion

        sceneTransition.PlayTransitionAnimationEnter();

        // Lets one frame pass between starting the enter animation and requesting the load.
        yield return null; //need this big time

        AsyncOperation newSceneLoading = SceneManager.LoadSceneAsync(scenePath, LoadSceneMode.Additive);
        // Unity holds an async load at progress 0.9 while activation is off, so the new page
        // cannot appear before the enter animation has covered the screen.
        newSceneLoading.allowSceneActivation = false;
        yield return null;

        yield return new WaitForSeconds(sceneTransition.ReturnLengthOfEnterAnimation());

        whiteboardInteraction.ResetZoomPanel();

        // The old page is unloaded before the new one activates, and the path is updated at once.
        // Navigation queries made from now on therefore see the new page.
        AsyncOperation sceneUnloading = SceneManager.UnloadSceneAsync(BookNavigation.LoadedModulePath);
        BookNavigation.LoadedModulePath = scenePath;
        // The indicator starts only after the enter length plus 0.4 s. With a 0.5 s enter
        // animation it appears 0.9 s later, unless the load finishes first and the coroutine is
        // stopped.
        LoadingMessageCoroutine = StartLoadingSignAnimation_coroutine(sceneTransition.ReturnLengthOfEnterAnimation());
        StartCoroutine(LoadingMessageCoroutine);


        while (!newSceneLoading.isDone) {
            // Reports progress as a whole percent. Progress 0.45 shows 45, and a load held for
            // activation shows 90.
            loadingAnimationIndicator.SetPercentage((int)(newSceneLoading.progress * 100));


            // 0.9 is where Unity parks a finished load that has no activation permission.
            // Releasing it lets isDone become true and ends the loop.
            if (newSceneLoading.progress >= 0.9f) {
                newSceneLoading.allowSceneActivation = true;
            }
            yield return null;
        }


        if (LoadingMessageCoroutine != null) {
            StopCoroutine(LoadingMessageCoroutine);
            LoadingMessageCoroutine = null;
        }
        loadingAnimationIndicator.EndAnimation();
        sceneTransition.PlayTransitionAnimationExit();




        // The roots are read only once the previous page has fully unloaded.
        while (!sceneUnloading.isDone) {
            yield return null;
        }

        newlyLoadedScene = SceneManager.GetSceneByPath(scenePath);
        GameObject[] rootObjectsOfScene = newlyLoadedScene.GetRootGameObjects();
        pageManager = null;
        GameCanvas = null;

        // Scans the new scene's roots by name. The loop breaks at the first "Game_canvas" root, so
        // only roots up to it are checked for "PageManager".
        for (int i = 0; i < rootObjectsOfScene.Length; i++) {
            if (rootObjectsOfScene[i].name == "PageManager") {
                pageManager = rootObjectsOfScene[i].GetComponent<PageManager>();
                if (pageManager.IsTask) {
                    isSceneATask = true;
                } else {
                    isSceneATask = false;
                }
            } if (rootObjectsOfScene[i].name == "Game_canvas") {
                GameCanvas = rootObjectsOfScene[i].GetComponent<Canvas>();
                break;
            }
        }
        moduleLogic = null;
        // With a PageManager the module logic, links and sound manager come from its ModuleOfTask.
        // The links receive this object before the window is reset to Module.
        if (pageManager != null) {
            moduleLogic = pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>();
            moduleLinks = pageManager.ModuleOfTask.GetComponent<ShowMoreGrammarReferenceVideoLinks>();
            if (moduleLinks) {
                moduleLinks.SetupModuleLinks(this);
            }
            VisibleWindow = VisibleWindows.Module;

            // The new module's SAMaster replaces the previous one and is given a back-reference
            // here.
            soundManager = pageManager.ModuleOfTask.GetComponent<SAMaster>();
            if (soundManager) {
                soundManager.gameMaster = this;
            }

#pragma warning disable CS0618 // Type or member is obsolete
            moduleLogic.PassGameMaster(this);
#pragma warning restore CS0618 // Type or member is obsolete
            // Task pages get the whiteboard task toolbar before the page-dependent buttons are
            // set.
            if (isSceneATask) { whiteboardInteraction.WhiteBoardToolBarTasks(); }

            // Both calls read pageManager and moduleLogic, so they run only on this branch.
            NewModuleLoaded();
            ShowOrHideNavigationAndWhiteboardToolbars();
        } else {
            isSceneATask = false;
            HideNavigationAndWhiteboardToolbars();
            moduleLogic = null;
        }

        // The gate reopens only after all page wiring is done, so navigation cannot start against
        // half-set fields.
        LoadingPageComplete = true;
        endTime = Time.time;
        Debug.Log("sceneLoading time is " + (endTime - startTime).ToString());
    }



    /// <summary>
    /// Also forces the second book type button into its Words and Grammar state.
    /// </summary>
    public void EnteringWordsAndGrammarBook() {
        currentBookType = BookTypes.WordsAndGrammar;
        bookTypeButton2.GetComponent<MyUIBookTypeButton>().HardSetToWordsAndGrammar();
    }
    public void EnteringStarterBook() {
        currentBookType = BookTypes.Starter;
    }




    /// <summary>
    /// Waits the given time plus 0.4 s before showing the loading indicator.
    /// </summary>
    public IEnumerator StartLoadingSignAnimation_coroutine(float animationEnterTime) {
        yield return new WaitForSeconds(animationEnterTime + 0.4f);
        loadingAnimationIndicator.BeginLoadingAnimation();
    }
    /// <summary>
    /// CheckIfPageIsLessonIndex runs before InteractiveToolbarTasks because
    /// DissableOrEnableWordList reads the word list asset that it loads. On task pages with
    /// toolbars, DraggableZoom is pointed at the draw area's parent. The page bottom offset is set
    /// to 36 or 115.5 to match the whiteboard choice, the same values ToggleWhiteboardPanel uses.
    /// Unused assets are released and the GC runs after the old page has gone.
    /// </summary>
    public void NewModuleLoaded() {




        CheckIfPageIsLessonIndex();
        InteractiveToolbarTasks();
        StartCoroutine(whiteboardInteraction.ExecuteTasksForNewScene(isSceneATask, pageManager.ShowToolBars));



        if (isSceneATask && pageManager.ShowToolBars) {
            GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<DraggableZoom>().contentContainerRect = pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>();

            if (PaintingPanelBlockerPartA.activeInHierarchy) {
                PaintingPanelBlockerPartA.SetActive(false);
                PaintingPanelBlockerPartB.SetActive(false);
            }
            if (!isWhiteboardPanelSelectedToBeVisible) {
                GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 36);
            } else {
                GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 115.5f);
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// Refreshes every page-dependent control for the new page. Pop-up states are reset to unloaded
    /// here, and the ShowMore/grammar/video/captions buttons are set only when the page has module
    /// links.
    /// </summary>
    public void InteractiveToolbarTasks() {
        DissableOrEnabLeToggleWhiteboardButton();
        DisableOrEnableHomeButton();
        DisableOrEnableGoUpButton();
        DisableOrEnableNextButtonIfAtLastPage();
        DisableOrEnableBackButtonIfAtFirstPage();
        EnableBookTypeButtons();
        DissableOrEnableExcerciseControls();
        RenameUpwardsInfo();
        DissableOrEnable_AVControls();
        SetPopUpCanvasesToUnloaded();
        if (moduleLinks) { DissableOrEnable_ShowMore_GrammarReference_Video(); }
        DissableOrEnableWordList();
        DissableOrEnableWordSearch();
    }


    /// <summary>
    /// The whiteboard toggle socket exists on task pages only.
    /// </summary>
    private void DissableOrEnabLeToggleWhiteboardButton() {
        if (isSceneATask) {
            toggleWhiteboardSocket.SetActive(true);
        } else {
            toggleWhiteboardSocket.SetActive(false);
        }
    }

    /// <summary>
    /// Task pages label the up button "Back to Lesson". Non-task pages set it to "Lesson Menu" only
    /// for LessonIndex, ReviewIndex and GrammarReference modules, and otherwise keep the previous
    /// text.
    /// </summary>
    public void RenameUpwardsInfo() {
        if (isSceneATask) {
            UpwardsInfo.text = "Back to" + System.Environment.NewLine + "Lesson";
            homeInfo.text = "Lesson Menu";
        } else {
            homeInfo.text = "Main Menu";
            if (pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.LessonIndex || pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.ReviewIndex || pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.GrammarReference)
                UpwardsInfo.text = "Lesson Menu";

        }
    }
    /// <summary>
    /// On task pages the painting blocker is lifted, and the check button is untoggled and
    /// disabled. Show all is enabled only if the module supports it, and the sockets are all turned
    /// on when the first is off. Non-task pages get the blocker and lose every socket.
    /// </summary>
    private void DissableOrEnableExcerciseControls() {
        if (isSceneATask) {
            if (PaintingPanelBlocker.activeInHierarchy) { PaintingPanelBlocker.SetActive(false); }
            checkButton.GetComponent<MyUIToggle>().SillentyUntoggle();
            DisableButton(checkButton);
            if (!moduleLogic.hasShowAll()) {
                DisableButton(showAllButton);
            } else {
                EnableButton(showAllButton);
                showAllButton.GetComponent<MyUIToggle>().SillentyUntoggle();
            }
            if (!InteractionSockets[0].activeInHierarchy) {
                for (int i = 0; i < InteractionSockets.Count; i++) {
                    InteractionSockets[i].SetActive(true);
                }
            }
        } else {
            if (!PaintingPanelBlocker.activeInHierarchy) { PaintingPanelBlocker.SetActive(true); }
            for (int i = 0; i < InteractionSockets.Count; i++) {
                InteractionSockets[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the toolbars even while a load is running, before the gate is checked. Coursebook or
    /// Workbook paths go to the main menu (index 2). W&amp;G tasks go to index 3 and Starter tasks
    /// to index 4. Non-task pages and any other path also go to the main menu. Leaving a
    /// LessonIndex page clears goStraightToTent.
    /// </summary>
    public void NavigateHome() {
        HideNavigationAndWhiteboardToolbars();
        if (LoadingPageComplete) {
            BookNavigation.isReviewMode = false;
            if (moduleLogic.ReturnModuleType() == Modules.LessonIndex) {
                BookNavigation.goStraightToTent = false;
            }

            if (BookNavigation.LoadedModulePath.Contains("Coursebook") || BookNavigation.LoadedModulePath.Contains("Workbook")) {
                LoadTheMainMenu();
            } else if (BookNavigation.LoadedModulePath.Contains("W&G")) {
                if (isSceneATask) {
                    LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(3));
                } else {
                    LoadTheMainMenu();
                }
            } else if (BookNavigation.LoadedModulePath.Contains("Starter")) {
                if (isSceneATask) {
                    LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(4));
                } else {
                    LoadTheMainMenu();
                }
            } else {
                LoadTheMainMenu();
            }
        }
    }
    /// <summary>
    /// Loads build index 2 and returns both book type buttons to their untoggled labels. The
    /// current book type becomes Coursebook. The gate is not checked here, because callers check
    /// it.
    /// </summary>
    private void LoadTheMainMenu() {
        LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(2));
        bookTypeButton1.GetComponent<MyUIBookTypeButton>().SillentyUntoggle();
        bookTypeButton1.GetComponent<MyUIBookTypeButton>().InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Workbook";
        bookTypeButton2.GetComponent<MyUIBookTypeButton>().SillentyUntoggle();
        bookTypeButton2.GetComponent<MyUIBookTypeButton>().InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text = "Words &" + System.Environment.NewLine + "Grammar";
        currentBookType = BookTypes.Coursebook;
    }

    /// <summary>
    /// Picks the build index of the page above. A task in review mode goes to the Coursebook or
    /// Workbook review hub by path. Other tasks ask BookNavigation. A non-task LessonIndex goes to
    /// 2. Index 2 is then remapped by book type, so a Starter lesson index resolves 2 → 4.
    /// </summary>
    public void GoUp() {
        if (LoadingPageComplete) {
            int sceneNumber = -1;
            if (pageManager.IsTask) {
                if (BookNavigation.isReviewMode) {
                    if (BookNavigation.LoadedModulePath.Contains("Coursebook")) {
                        sceneNumber = SceneUtility.GetBuildIndexByScenePath("Assets/Scenes/Prejunior/Reviews/Coursebook/Coursebook Reviews.unity");
                    } else {
                        sceneNumber = SceneUtility.GetBuildIndexByScenePath("Assets/Scenes/Prejunior/Reviews/Workbook/Workbook Reviews.unity");
                    }
                } else {
                    sceneNumber = BookNavigation.LoadGoUpSceneFromTask(pageManager);
                }
            } else if (pageManager != null) {
                if (moduleLogic.ReturnModuleType() == Modules.LessonIndex) {
                    sceneNumber = 2;
                }
            }

            if (sceneNumber == 2) {
                if (currentBookType == BookTypes.WordsAndGrammar) {
                    sceneNumber = 3;
                } else if (currentBookType == BookTypes.Starter) {
                    sceneNumber = 4;
                }
            }

            // If no case set sceneNumber it stays -1: there is no page above, so nothing loads.
            if (sceneNumber != -1) {
                LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(sceneNumber));
            }
        }
    }
    /// <summary>
    /// The next and back buttons are disabled when BookNavigation returns -1, so these are normally
    /// reached with a real build index.
    /// </summary>
    public void LoadNextScene() {
        if (LoadingPageComplete) {
            int sceneNumber = BookNavigation.GetNextScene();
            LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(sceneNumber));
        }
    }

    public void LoadPreviousScene() {
        if (LoadingPageComplete) {
            int sceneNumber = BookNavigation.GetPreviousScene();
            LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(sceneNumber));
        }
    }

    /// <summary>
    /// The flag chooses the pair: true toggles Coursebook ↔ Workbook, and false toggles Coursebook
    /// ↔ WordsAndGrammar. Any non-Coursebook type becomes Coursebook, so Workbook with false yields
    /// Coursebook. The load uses the BookTypeSwitch transition.
    /// </summary>
    public void LoadTheOtherBookTypeScene(bool isCoursebookToWorkbook) { //false means workbook to WordsGramar or other way round
        if (LoadingPageComplete) {
            int sceneNumber = BookNavigation.GetTheOtherBookTypeScene(pageManager, moduleLogic.ReturnModuleType() == Modules.LessonIndex, isCoursebookToWorkbook);
            if (isCoursebookToWorkbook) {
                if (currentBookType == BookTypes.Coursebook) {
                    currentBookType = BookTypes.Workbook;
                } else {
                    currentBookType = BookTypes.Coursebook;
                }
            } else {
                if (currentBookType == BookTypes.Coursebook) {
                    currentBookType = BookTypes.WordsAndGrammar;
                } else {
                    currentBookType = BookTypes.Coursebook;
                }
            }
            specialAnimationTransition = SpecialAnimationTransitions.BookTypeSwitch;
            LoadAndUnload(SceneUtility.GetScenePathByBuildIndex(sceneNumber));
        }

    }

    /// <summary>
    /// Closes the gate and starts the load without checking it. Every public caller checks
    /// LoadingPageComplete first.
    /// </summary>
    private void LoadAndUnload(string newScene) {
        LoadingPageComplete = false;
        StartCoroutine(SceneLoading_coroutine(newScene));
    }

    /// <summary>
    /// Forces the gate open and reloads the current page path, so it starts a load even while one
    /// is running. The reset button spins with a punch ease and is turned back on when the tween
    /// completes. Its first child is hidden and scaled to zero width.
    /// </summary>
    public void Reset() {
        LoadingPageComplete = true;
        LeanTween.rotateZ(resetButton, 45, 1.6f).setEasePunch().setOnComplete(resetButton.GetComponent<MyUIButton>().TurnOnButton);
        resetButton.transform.GetChild(0).gameObject.SetActive(false);
        LeanTween.scaleX(resetButton.transform.GetChild(0).gameObject, 0, 0.01f);
        LoadSceneByPath(BookNavigation.LoadedModulePath);
        checkButton.GetComponent<MyUIToggle>().SillentyUntoggle();
        VisibleWindow = VisibleWindows.Module;
    }

    /// <summary>
    /// Hands the check toggle's state and the sound flag to the module.
    /// </summary>
    public void Check(bool playSound=true) {
        moduleLogic.Check(checkButton.GetComponent<IInteractiveButton>().isToggleOn(),playSound);
    }

    /// <summary>
    /// Turning show all on reveals the answers and turns check off. Turning it off restores the
    /// player's selections. If check is still toggled, the check is re-run silently and the button
    /// kept on and toggled. Otherwise check comes back only when the module says so.
    /// </summary>
    public void ShowAll() {
        if (showAllButton.GetComponent<IInteractiveButton>().isToggleOn()) { // if toggle is on, turn it off
            moduleLogic.ShowAll(true);
            checkButton.GetComponent<IInteractiveButton>().TurnOffButton();
        } else {
            moduleLogic.ReInstatePlayerSelections();
            if (checkButton.GetComponent<IInteractiveButton>().isToggleOn()) {
                Check(false);
                checkButton.GetComponent<MyUIToggle>().TurnOnButton();
                checkButton.GetComponent<MyUIToggle>().SillentyToggle();
            } else {
                if (moduleLogic.ShouldCheckReActivate()) { checkButton.GetComponent<MyUIToggle>().TurnOnButton(); }
            }
        }
    }

    /// <summary>
    /// Enables the book type buttons by path: "Coursebo" enables both, "Workbo" only the first,
    /// "W&amp;G" only the second, and "Starter" neither. A path matching none leaves them as they
    /// were.
    /// </summary>
    public void EnableBookTypeButtons() {
        BookTypeSocket.SetActive(true);
        if (newlyLoadedScene.path.Contains("Coursebo")) {
            Debug.Log ("it is a coursebook");
            EnableButton(bookTypeButton1);
            EnableButton(bookTypeButton2);
        } else if (newlyLoadedScene.path.Contains("Workbo")) {
            Debug.Log("it is a workbook");
            EnableButton(bookTypeButton1);
            DisableButton(bookTypeButton2);
        } else if (newlyLoadedScene.path.Contains("W&G")) {
            Debug.Log("it is a words and grammar");
            DisableButton(bookTypeButton1);
            EnableButton(bookTypeButton2);
        } else if (newlyLoadedScene.path.Contains("Starter")) {
            DisableButton(bookTypeButton1);
            DisableButton(bookTypeButton2);
        }
    }
    /// <summary>
    /// Home is disabled only on UNDEFINED modules.
    /// </summary>
    public void DisableOrEnableHomeButton() {
        if (pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType() == Modules.UNDEFINED) {
            DisableButton(homeButton);
        } else {
            EnableButton(homeButton);
        }
    }
    /// <summary>
    /// Up is disabled on UNDEFINED, UnitIndex and ReviewIndex modules. On GrammarReference and
    /// Contents it is disabled when CountCharsInPath returns 4 for '/' on the page's scene path,
    /// and enabled otherwise.
    /// </summary>
    public void DisableOrEnableGoUpButton() {
        Modules currentModuleType = pageManager.ModuleOfTask.GetComponent<IInteractiveModuleLogic>().ReturnModuleType();
        if (currentModuleType == Modules.UNDEFINED || currentModuleType == Modules.UnitIndex || currentModuleType == Modules.ReviewIndex) {
            DisableButton(goUpButton);
        } else if (currentModuleType == Modules.GrammarReference || currentModuleType == Modules.Contents) {
#pragma warning disable CS0618 // Type or member is obsolete
            if (MyGameUtilities.CountCharsInPath(pageManager.gameObject.scene.path, '/') == 4) {
#pragma warning restore CS0618 // Type or member is obsolete
                DisableButton(goUpButton);
            } else {
                EnableButton(goUpButton);
            }
        } else {
            EnableButton(goUpButton);
        }
    }
    /// <summary>
    /// Four cases by canvas state and whether the timer runs. A running timer shown on its canvas
    /// animates to the toolbar, with the button sliding to x -106.5 over 1 s and the socket
    /// widening to 406. A running timer off the canvas animates back, with the button at x 0 and
    /// the socket at 202.5. A stopped timer just shows or hides the canvas and its raycasts.
    /// </summary>
    public void ToggleTimer() {
        if (TimerCanvas.enabled) {
            if (TimerCanvas.GetComponent<Timer>().isTimerOn) {
                TimerCanvas.GetComponent<Timer>().AnimateClockToToolBar();
                LeanTween.moveLocalX(timerButton, -106.5f, 1);
                LeanTween.value(timerButton.transform.parent.GetComponent<RectTransform>().sizeDelta.x, 406, 0.3f).setOnUpdate(ResizeSocket);
            } else {
                TimerCanvas.enabled = false;
                TimerCanvas.GetComponent<CanvasGroup>().blocksRaycasts =false;
            }
        } else {
            if (TimerCanvas.GetComponent<Timer>().isTimerOn) {
                TimerCanvas.GetComponent<Timer>().AnimateClockToTimerPanel();
                LeanTween.moveLocalX(timerButton, 0, 0.3f);
                LeanTween.value(timerButton.transform.parent.GetComponent<RectTransform>().sizeDelta.x, 202.5f, 0.3f).setOnUpdate(ResizeSocket);
            } else {
                TimerCanvas.enabled = true;
                TimerCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
        }
    }

    /// <summary>
    /// Tween callback for the timer socket width. The height stays 158.
    /// </summary>
    public void ResizeSocket(float val) {
        timerButton.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(val, 158);
    }
    /// <summary>
    /// BookNavigation returns -1 when there is no next page. The previous-page check below uses the
    /// same rule.
    /// </summary>
    private void DisableOrEnableNextButtonIfAtLastPage() {
        if (BookNavigation.GetNextScene() == -1) {
            DisableButton(nextButton);
        } else {
            EnableButton(nextButton);
        }
    }
    private void DisableOrEnableBackButtonIfAtFirstPage() {
        if (BookNavigation.GetPreviousScene() == -1) {
            DisableButton(backButton);
        } else {
            EnableButton(backButton);
        }
    }



    /// <summary>
    /// The object is activated first so a disabled button still shows, in its off state.
    /// EnableButton does the same before turning the button on.
    /// </summary>
    public void DisableButton(GameObject Button) {
        if (!Button.activeInHierarchy) {
            Button.SetActive(true);
        }
        Button.transform.GetComponent<IInteractiveButton>().TurnOffButton();

    }
    public void EnableButton(GameObject Button) {
        if (!Button.activeInHierarchy) {
            Button.SetActive(true);
        }
        Button.transform.GetComponent<IInteractiveButton>().TurnOnButton();
    }



    /// <summary>
    /// Only the Check button type is handled.
    /// </summary>
    public void SwitchButtonState(UIButton ButtonType) {
        if (ButtonType == UIButton.Check) {
            checkButton.GetComponent<IInteractiveButton>().ActivateOrDeactivateButton();
        }
    }
    /// <summary>
    /// Silently untoggles every toggle from index 7 to the end, then turns the check button off.
    /// </summary>
    public void UnToggle() {
        for (int i = 7; i < InteractionButtons.Count; i++) {
            if (InteractionButtons[i].GetComponent<IInteractiveButton>().isToggleOn()) {
                InteractionButtons[i].GetComponent<MyUIToggle>().SillentyUntoggle();
            }
        }
        checkButton.GetComponent<MyUIToggle>().TurnOffButton();

    }


    public void ChangeToGrab() {
    }
    public void ChangeToGrabbed() {
    }

    /// <summary>
    /// Waits frame by frame until no load is running, then hides UIPanelBlocker. If no load is
    /// running it hides it at once.
    /// </summary>
    public IEnumerator WaitForSceneToBeReady() {
        if (!LoadingPageComplete) {
            while (!LoadingPageComplete) {
                yield return null;
            }
            UIPanelBlocker.SetActive(false);
        } else {
            UIPanelBlocker.SetActive(false);
        } 
    }
    /// <summary>
    /// Sets the choice to visible rather than flipping it, and shows the button as on.
    /// </summary>
    public void ToggleWhiteBoardPanelFromSettings() {
        isWhiteboardPanelSelectedToBeVisible = true;
        toggleWhiteboardSocket.transform.GetChild(0).GetComponent<MyUIToggleWhiteBoardButton>().SetButtonToOn();
    }

    /// <summary>
    /// Flips the whiteboard choice and snaps, without tweening, the whiteboard panel to 0 or -100
    /// and the bottom toolbar to 66.66 or -11. On task pages the scroll bar and content bottoms
    /// move to 149.5/115.5 when shown and 72/36 when hidden. Contents pages use 115.5/149.5 and
    /// 50/72 on GameCanvas children. Without GameCanvas they use 166 and 92.5 on the third scene
    /// root's first child.
    /// </summary>
    public void ToggleWhiteboardPanel() {
        Debug.Log("we are in ToggleWhiteboardPanel");
        isWhiteboardPanelSelectedToBeVisible = !isWhiteboardPanelSelectedToBeVisible;
        if (isWhiteboardPanelSelectedToBeVisible) { // show it
            ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text = "Hide Tools";

            whiteBoardPanelRect.anchoredPosition = Vector2.zero; // this gets changed bu animation if animation interrupted
            uiInteractionGroupRect.anchoredPosition = Vector2.up * 66.65967f;


            whiteboardCanvasGroup.blocksRaycasts = true;
            whiteboardCanvasGroup.interactable = true;
            // A zero-duration alpha tween, so the group becomes opaque immediately.
            whiteboardCanvasGroup.LeanAlpha(1, 0);
            isWhiteboardVisible = true;






            if (GameCanvas != null) {
                if (isSceneATask) {
                    pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin = new Vector2(pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x, 149.5f);
                    GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 115.5f);
                } else {
                    if (moduleLogic.ReturnModuleType() == Modules.Contents) { // contents page workaround
                        GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 115.5f);
                        if (GameCanvas.transform.childCount > 1) {
                            GameCanvas.transform.GetChild(1).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(1).GetComponent<RectTransform>().offsetMin.x, 149.5f);
                        }
                    }
                }
            } else {
                // Without a GameCanvas the whiteboard is marked not visible again, right after
                // being marked visible.
                isWhiteboardVisible = false;
                if (moduleLogic != null) {
                    if (moduleLogic.ReturnModuleType() == Modules.Contents) { 
                        RectTransform contentPanel =pageManager.gameObject.scene.GetRootGameObjects()[2].transform.GetChild(0).GetComponent<RectTransform>(); // this might be a temp cheat to fix contents' page ui half y
                        contentPanel.offsetMin = new Vector2(contentPanel.offsetMin.x, 166);
                    }
                }
            }




        } else { // hide it
            ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text = "Show Tools";
            whiteBoardPanelRect.anchoredPosition = Vector2.down*100;
            uiInteractionGroupRect.anchoredPosition = Vector2.down * 11;


            if (GameCanvas != null) {
                    if (isSceneATask) {
                    pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin = new Vector2(pageManager.GameCanvasScrollBar.GetComponent<RectTransform>().offsetMin.x,72);
                    GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 36);
                } else {
                        if (moduleLogic.ReturnModuleType() == Modules.Contents) { // contents page workaround
                            GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.x, 50);
                            if (GameCanvas.transform.childCount > 1) {
                                GameCanvas.transform.GetChild(1).GetComponent<RectTransform>().offsetMin = new Vector2(GameCanvas.transform.GetChild(1).GetComponent<RectTransform>().offsetMin.x, 72);
                            }
                        }
                    }
                }  else {
                if (moduleLogic != null) {
                    if (moduleLogic.ReturnModuleType() == Modules.Contents) { 
                        RectTransform contentPanel = pageManager.gameObject.scene.GetRootGameObjects()[2].transform.GetChild(0).GetComponent<RectTransform>(); // this might be a temp cheat to fix contents' page ui half y
                        contentPanel.offsetMin = new Vector2(contentPanel.offsetMin.x, 92.5f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// On task pages with toolbars, a chosen but hidden whiteboard slides up from -200. The bottom
    /// toolbar slides up from -100 to 66.66 when the whiteboard is visible and to -11 otherwise.
    /// Non-task pages show or hide the toolbar by ShowToolBars, and always hide the whiteboard.
    /// </summary>
    public void ShowOrHideNavigationAndWhiteboardToolbars() {
        if (isSceneATask) {
            if (pageManager.ShowToolBars) {
                // show whiteboard
                if (isWhiteboardPanelSelectedToBeVisible && !isWhiteboardVisible) {
                    isWhiteboardVisible = true;
                    whiteBoardPanelRect.anchoredPosition = new Vector2(0, -200);
                    LeanTween.moveY(whiteBoardPanelRect, 0, 0.4f).setEaseInOutSine();


                    whiteboardCanvasGroup.blocksRaycasts = true;
                    whiteboardCanvasGroup.interactable = true;
                    whiteboardCanvasGroup.LeanAlpha(1, 0);
                    if (isUIVisible) {
                        LeanTween.moveY(uiInteractionGroupRect, 66.65967f, 0.4f).setEaseOutSine();
                    }

                } 
                // show the bottom toolbar
                if (!isUIVisible) {
                    uiInteractionGroupRect.anchoredPosition = new Vector2(0, -100);
                    isUIVisible = true;

                    navigationCanvasGroup.blocksRaycasts = true;
                    navigationCanvasGroup.interactable = true;
                    navigationCanvasGroup.LeanAlpha(1, 0);

                    if (isWhiteboardVisible) {
                        LeanTween.moveY(uiInteractionGroupRect, 66.65967f, 0.4f).setEaseOutSine();
                    } else {
                        LeanTween.moveY(uiInteractionGroupRect, -11f, 0.4f).setEaseOutSine();
                    }
                }
            } else {
                HideNavigationAndWhiteboardToolbars();
            }
        } else {
            if (pageManager.ShowToolBars) {
                if (!isUIVisible) {
                    uiInteractionGroupRect.anchoredPosition = new Vector2(0, -100);
                    isUIVisible = true;

                    navigationCanvasGroup.blocksRaycasts = true;
                    navigationCanvasGroup.interactable = true;
                    navigationCanvasGroup.LeanAlpha(1, 0);
                }
                // Runs even when the toolbar was already visible, which brings it back down to -11
                // after a task page left it at 66.66.
                LeanTween.moveY(uiInteractionGroupRect, -11f, 0.4f).setEaseOutSine();
            } else {
                if (isUIVisible) {
                    isUIVisible = false;

                    navigationCanvasGroup.blocksRaycasts = false;
                    navigationCanvasGroup.interactable = false;
                    navigationCanvasGroup.LeanAlpha(0, 0);
                    uiInteractionGroupRect.anchoredPosition = new Vector2(0, -100);
                }
            }

            if (isWhiteboardVisible) {
                isWhiteboardVisible = false;
                LeanTween.moveY(whiteBoardPanelRect, -200, 0.2f).setEaseInSine();

                whiteboardCanvasGroup.blocksRaycasts = false;
                whiteboardCanvasGroup.interactable = false;
                whiteboardCanvasGroup.LeanAlpha(0, 1);
            }

        }
    }


    /// <summary>
    /// Input is cut at once, while the panels slide down over 0.2 s and fade over 1 s. Each part
    /// changes only if it is currently visible.
    /// </summary>
    public void HideNavigationAndWhiteboardToolbars() {
        if (isUIVisible) {
            isUIVisible = false;
            LeanTween.moveY(uiInteractionGroupRect, -100, 0.2f).setEaseInSine();

            navigationCanvasGroup.blocksRaycasts = false;
            navigationCanvasGroup.interactable = false;
            navigationCanvasGroup.LeanAlpha(0, 1);

        }

        if (isWhiteboardVisible) {
            isWhiteboardVisible = false;
            LeanTween.moveY(whiteBoardPanelRect, -200, 0.2f).setEaseInSine();

            whiteboardCanvasGroup.blocksRaycasts = false;
            whiteboardCanvasGroup.interactable = false;
            whiteboardCanvasGroup.LeanAlpha(0, 1);

        }
    }

    /// <summary>
    /// On a LessonIndex page the word list pop-up (index 2) tries to load its text asset from the
    /// page manager.
    /// </summary>
    private void CheckIfPageIsLessonIndex() {
        if (moduleLogic.ReturnModuleType() == Modules.LessonIndex) {
            PopUpCanvases[2].GetComponent<WordListManager>().AttemptToLoadWordListTextAsset(pageManager);
        }
    }


    #region PopUpCanvas related stuff
    /// <summary>
    /// Parallel lists indexed by pop-up button ID: 0 ShowMore, 1 WordSearch, 2 WordList, 3
    /// GrammarReference, 4 Video, 5 Captions. The window shown for an ID is the VisibleWindows
    /// value cast from ID + 1.
    /// </summary>
    public List<Canvas> PopUpCanvases = new List<Canvas>();
    public List<CanvasGroup> CanvasGroups = new List<CanvasGroup>();

    /// <summary>
    /// isCanvasOpen is the wanted state, flipped on every button press. isCanvasLoaded records
    /// whether the pop-up has been instantiated since the last page load.
    /// </summary>
    public List<bool> isCanvasOpen = new List<bool>();
    public List<bool> isCanvasLoaded = new List<bool>();

    /// <summary>
    /// Loops over isCanvasLoaded, so every parallel list needs at least that many entries, and
    /// InteractionButtons at least that count plus 8.
    /// </summary>
    private void SetPopUpCanvasesToUnloaded() {
        for (int i = 0; i < isCanvasLoaded.Count; i++) {
            isCanvasLoaded[i] = false;
            isCanvasOpen[i] = false;
            InteractionButtons[i + 8].GetComponent<MyUIToggle>().SillentyUntoggle();
            PopUpCanvases[i].enabled = false;
            CanvasGroups[i].enabled = false;
        }
    }

    /// <summary>
    /// On task pages with links, the word search button follows moduleLinks.disableWordList and is
    /// reset when enabled. On non-task UNDEFINED pages it is only reset.
    /// </summary>
    public void DissableOrEnableWordSearch() {
        if (isSceneATask) {
            if (moduleLinks) {
                if (moduleLinks.disableWordList) {
                    wordSearchButton.GetComponent<MyUIToggle>().TurnOffButton();
                } else {
                    wordSearchButton.GetComponent<MyUIToggle>().TurnOnButton();
                    ResetWordSearch();
                }
            } 
        }else if (moduleLogic.ReturnModuleType() ==Modules.UNDEFINED) {
            ResetWordSearch();
        }
    }

    /// <summary>
    /// itemsHidden is set before the tab is pressed, so the reset does not tween the buttons.
    /// </summary>
    public void ResetWordSearch() {
        wordSearchManager.itemsHidden = true; // workaround so the button pos tweening animation does not play

        wordSearchManager.TheTabthatWeResetTo.TabPressed();
        wordSearchManager.ResetTheSearchTab();
    }

    /// <summary>
    /// On when the word list manager holds a loaded asset, which CheckIfPageIsLessonIndex tries to
    /// load just before.
    /// </summary>
    private void DissableOrEnableWordList() {
        if (PopUpCanvases[2].gameObject.GetComponent<WordListManager>().LoadedTextAsset) {
            wordListButton.GetComponent<MyUIToggle>().TurnOnButton();
        } else {
            wordListButton.GetComponent<MyUIToggle>().TurnOffButton();
        }
    }



    /// <summary>
    /// Three paths. A loaded pop-up that is wanted open is re-enabled and hides the module scroll
    /// bar. A loaded pop-up wanted closed is hidden and the window returns to Module. A pop-up not
    /// yet loaded is activated, instantiated for its ID, enabled and marked loaded, whatever
    /// isCanvasOpen says. The first press on ID 2 instantiates the word list and shows window value
    /// 3.
    /// </summary>
    private void OpenPopUpPanel(int buttonID) {
        if (isCanvasLoaded[buttonID]) {
            if (isCanvasOpen[buttonID]) {
                PopUpCanvases[buttonID].enabled = true;
                CanvasGroups[buttonID].enabled = true;
                if (moduleLinks) {
                    moduleLinks.GameCanvasScrollBar.SetActive(false);
                }
                VisibleWindow = (VisibleWindows)(buttonID + 1);
            } else {
                PopUpCanvases[buttonID].enabled = false;
                CanvasGroups[buttonID].enabled = false;
                // Back on the module page, the scroll bar returns only when the zoom step counter
                // is 0. A page without GameCanvas marks the pop-up unloaded and hides socket 3
                // instead.
                VisibleWindow = VisibleWindows.Module;
                if (GameCanvas) {
                    GameCanvas.enabled = true;
                    if (GetComponent<WhiteboardInteraction>().zoomStepCounter == 0 && moduleLinks) {
                        moduleLinks.GameCanvasScrollBar.SetActive(true);
                    }
                } else {
                    isCanvasLoaded[buttonID] = false;
                    InteractionSockets[3].SetActive(false);
                }





                // The progress bar comes back when there is a main track, and its slider blocker
                // returns if the track is not playing.
                if (soundManager) {
                    if (soundManager.audioSource != null && soundManager.mainTrack != null) {
                        audioProgressBar.SetActive(true);
                        if (!soundManager.audioSource.isPlaying) {
                            audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                        }
                    }
                }
            }
        } else {
            PopUpCanvases[buttonID].gameObject.SetActive(true);
            switch (buttonID) {
                // GameCanvas is hidden before the ShowMore pop-up is built.
                case 0:
                    GameCanvas.enabled = false;
                    PopUpCanvases[0].GetComponent<ShowMoreManager>().InstantiateCanvas();
                    break;
                case 1:
                    // With a module canvas the word search is instantiated with its exit button
                    // hidden and the plain orange frame. Without one, the exit button and the
                    // framed-exit sprite are used, with no instantiate call.
                    if (GameCanvas) {
                        wordSearchManager.InstantiateCanvas();
                        PopUpCanvases[1].GetComponent<WordSearchManager>().ExitButton.SetActive(false);
                        wordSearchManager.transform.GetChild(0).GetComponent<Image>().sprite = wordSearchManager.OrangeFrame;
                    } else {
                        wordSearchManager.transform.GetChild(0).GetComponent<Image>().sprite = wordSearchManager.OrangeFrameWithExit;
                        PopUpCanvases[1].GetComponent<WordSearchManager>().ExitButton.SetActive(true);
                    }
                    break;
                case 2:
                    PopUpCanvases[2].GetComponent<WordListManager>().InstantiateCanvas();
                    break;
                case 3:
                    PopUpCanvases[3].GetComponent<GrammarReferenceManager>().InstantiateCanvas();
                    break;
                case 4:
                    // Contents pages instantiate the video with true, and all others with false.
                    if (moduleLogic.ReturnModuleType() ==Modules.Contents) {
                        showVideoManager.InstantiateCanvas(true);
                    } else {
                        showVideoManager.InstantiateCanvas(false);
                    }
                    break;
                case 5:
                    PopUpCanvases[5].GetComponent<CaptionsManager>().InstantiateCanvas();
                    moduleLinks.GameCanvasScrollBar.SetActive(false);
                    break;
            }
            PopUpCanvases[buttonID].enabled = true;
            CanvasGroups[buttonID].enabled = true;
            isCanvasLoaded[buttonID] = true;
            VisibleWindow = (VisibleWindows)(buttonID + 1);
        }
    }

    /// <summary>
    /// ShowMore and grammar reference are enabled when their image lists are non-empty, and
    /// captions and video when their references are non-null. An available video also has its
    /// player time, frame and slider reset to 0.
    /// </summary>
    private void DissableOrEnable_ShowMore_GrammarReference_Video() {
        if (moduleLinks.ReturnShowMore_Image().Count == 0) {
            showMoreButton.GetComponent<IInteractiveButton>().TurnOffButton();
        } else {
            showMoreButton.GetComponent<IInteractiveButton>().TurnOnButton();
        }
        if (moduleLinks.ReturnGrammarReference_Image(true).Count == 0) {
            grammarReferenceButton.GetComponent<IInteractiveButton>().TurnOffButton();
        } else {
            grammarReferenceButton.GetComponent<IInteractiveButton>().TurnOnButton();
        }
        if (moduleLinks.ReturnCaptions_Image() == null) {
            captionsButton.GetComponent<IInteractiveButton>().TurnOffButton();
        } else {
            captionsButton.GetComponent<IInteractiveButton>().TurnOnButton();
        }
        if (moduleLinks.ReturnVideo() == null) {
            showVideoButton.GetComponent<IInteractiveButton>().TurnOffButton();
        } else {
            showVideoButton.GetComponent<IInteractiveButton>().TurnOnButton();
            showVideoManager.videoPlayer.time = 0;
            showVideoManager.videoPlayer.frame = 0;
            showVideoManager.slider.value = 0;
        }
    }

    /// <summary>
    /// With no sound manager the AV controls are left as they are. Without a main track the
    /// progress bar is hidden. With one, play is turned on and the bar is bound to the module's
    /// audio source with its slider at 0. Stop is turned off in both cases.
    /// </summary>
    private void DissableOrEnable_AVControls() {
        if (soundManager) {
            if (soundManager.mainTrack == null) {
                audioProgressBar.SetActive(false);
                audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(false);
            } else if (soundManager.mainTrack != null) {
               playButton.GetComponent<MyUIAVButton>().TurnOnButton();
                      
                audioProgressBar.SetActive(true);
                audioProgressBar.GetComponent<AudioProgressBar>().moduleAudioSource = soundManager.audioSource;
                audioProgressBar.GetComponent<AudioProgressBar>().audioSliderBlocker.SetActive(true);
                audioProgressBar.GetComponent<AudioProgressBar>().slider.value = 0;
            }
            stopButton.GetComponent<IInteractiveButton>().TurnOffButton();
        }
    }
    #endregion
    #region Audio and Video
    /// <summary>
    /// The current window decides whether play drives the video or the module audio and its bar.
    /// </summary>
    public void PlayButtonPressed() {
        EnableButton(stopButton);
        if(_visibleWindow == VisibleWindows.Video) {
            showVideoManager.PlayVideo();
        } else {
            soundManager.PlayMedia();
            audioProgressBar.GetComponent<AudioProgressBar>().StartAudioBar();
        }
    }
    /// <summary>
    /// Makes play clickable again and untoggles it silently before pausing video or audio.
    /// </summary>
    public void PauseButtonPressed() {
        playButton.GetComponent<Image>().raycastTarget = true;
        playButton.GetComponent<MyUIAVButton>().SillentyUntoggle();
        if (_visibleWindow == VisibleWindows.Video) {
            showVideoManager.PauseVideo();
        } else {
            soundManager.PauseMedia();
            audioProgressBar.GetComponent<AudioProgressBar>().PauseAudioBar();
        }
    }

    /// <summary>
    /// Play is untoggled only when a main track exists and the Captions or Module window is
    /// showing. A stopped video also resets the caption index to 0 and re-enables play. Audio stop
    /// resets the bar before stopping the media.
    /// </summary>
    public void StopButtonPressed() {
        if (soundManager) {
            if (soundManager.mainTrack) {
                if (VisibleWindow == VisibleWindows.Captions || VisibleWindow == VisibleWindows.Module) {
                    playButton.GetComponent<Image>().raycastTarget = true;
                    playButton.GetComponent<MyUIAVButton>().SillentyUntoggle();
                }
            }
        }


        stopButton.GetComponent<MyUIAVButton>().SetButtonToGray();
        DisableButton(stopButton);
        if (_visibleWindow == VisibleWindows.Video) {
            showVideoManager.StopVideo();
            showVideoManager.captionIndex = 0;
            EnableButton(playButton);
        } else {
            audioProgressBar.GetComponent<AudioProgressBar>().StopAudioBar();
            soundManager.StopMedia();
        }
    }

    public void DisablePauseButton() {
    }
    public void DisableStopButton() {
        stopButton.GetComponent<MyUIAVButton>().TurnOffButton();
    }
    public void PlayButtonSetToReady() {
        playButton.GetComponent<MyUIAVButton>().TurnOnButton() ;
    }
    public void ResetAudioBar() {
        audioProgressBar.GetComponent<AudioProgressBar>().TurnOffAudioBar();
    }
    #endregion
    #region PopUpPanels
    /// <summary>
    /// The wanted state is flipped, then the panel is opened or closed, then the others close.
    /// Opening first sets VisibleWindow, which CloseOtherPopUpPanels reads for the video captions
    /// case.
    /// </summary>
    public void ShowAndHidePopUpPanels(int buttonID) {
        isCanvasOpen[buttonID] = !isCanvasOpen[buttonID];
        OpenPopUpPanel(buttonID);
        CloseOtherPopUpPanels(buttonID);
    }

    /// <summary>
    /// closes all popup windows other than the one we are trying to open 
    /// </summary>
    /// <param name="buttonID">this is to avoid closing the window we try to open</param>
    public void CloseOtherPopUpPanels(int buttonID) {
        // Other open pop-ups are hidden and their toggles silently untoggled. isCanvasLoaded stays
        // set, so reopening them skips instantiation.
        for (int i = 0; i < PopUpCanvases.Count; i++) {
            if (isCanvasOpen[i] && buttonID != i) {
                PopUpCanvases[i].enabled = false;
                CanvasGroups[i].enabled = false;
                isCanvasOpen[i] = false;
                InteractionButtons[i + 8].GetComponent<MyUIToggle>().SillentyUntoggle();
            }
        }

        if (buttonID != 4) { // why is this here? because we did not want to restyle and change the caption button when it is blocked
            CaptionsInfo.text = "Listening Scripts";
        } else { //we opening video
            // Turns the captions toggle on silently when the video window is showing and the
            // module has captions text.
            if(_visibleWindow == VisibleWindows.Video && moduleLinks.ReturnCaptions_TXT()) {
                captionsButton.GetComponent<MyUIToggle>().SillentyToggle();
            }
        }
    }

    /// <summary>
    /// -1 matches no index, so every open pop-up closes before the toggles are cleared.
    /// </summary>
    private void CloseSecondaryWindows() {
        CloseOtherPopUpPanels(-1);
        UnToggle();
    }
    #endregion
}
