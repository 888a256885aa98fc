/*
 * Runs the main menu scene: it reacts to clicks on scene items and moves the menu between its
 * main, tent, video and celebrations views, using LeanTween tweens and coroutines. It also places
 * the drone, balloon and eyes again whenever the screen size changes. myScreenState records the
 * current view, each transition sets it at its start, and UpdatePositions branches on it.
 * lockAllControls is taken on a click and released by HideDemoWarning or at the end of a
 * transition, so clicks during a transition are ignored. Coroutines wait fixed times matched to
 * their tweens' delay plus duration before hiding or re-enabling objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using ValrirexAJ.Math;


public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start and null before that; the book-sign clicks depend on it.
    /// </summary>
    private GameMaster master;
    /// <summary>
    /// Set at the start of each transition coroutine, before its tweens finish, so a resize during
    /// a transition already uses the target view's layout.
    /// </summary>
    public ScreenState myScreenState;
    public Transform CelebrationsEnviroment;
    public MultipleEyeController eyesController;
    public GameObject sky, cityLine,cityLine2, cloud1, cloud2, birdController, drone, ballon, insideTent;
    public Animator insideTentButtonsAnimator;
    public GameObject tentLessons;
    public GameObject Level3,Level2,Level1,StaticEnviroment,MainMenuEnviroment;
    public GameObject myCamera;
    public CameraMainScreenResolution cameraScreenResolution;
    public LeanTweenType myType,myEase;
    public VideoManager videoManager;
    public RectTransform videoLabels;
    /// <summary>
    /// Canvas rect height divided by 100. Actors leaving for the tent are parked at screenHeight +
    /// 1, just above it.
    /// </summary>
    private float screenHeight;
    public GameObject posterExitAnimator;
    public GameObject DemoWarningCanvas;
    /// <summary>
    /// skyIsBlue records which sky coroutine ran last. While lockAllControls is true,
    /// MouseDownOnItem returns at once.
    /// </summary>
    public bool skyIsBlue=true,lockAllControls;


    #region initialization and position changing
    public void Awake()
    {
        // The static flag is consumed, reset to false, so only this one scene load opens straight
        // into the tent.
        if (BookNavigation.goStraightToTent)
        {
            BookNavigation.goStraightToTent = false;
            myScreenState = ScreenState.insideTent;
            // Computed here so the tent layout has a height before UpdatePositions is ever called.
            this.screenHeight = this.cameraScreenResolution.canvasForResolutionCheck.GetComponent<RectTransform>().rect.height / 100f;
            GoStraightToTent();
        }
    }
    public void Start()
    {
        // Publishes the eyes through the static MainSceneStaticManager; its EyesWideOpen and
        // EyesNormalOpen calls fail until this has run.
        MainSceneStaticManager.eyesController = this.eyesController;
        // Expects an object tagged GameMaster with a GameMaster component; if none is found, the
        // GetComponent call throws.
        master = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
    }
    /// <summary>
    /// Re-lays out actors for a new screen height according to myScreenState; cameraOffsetY is not
    /// read here.
    /// </summary>
    public void UpdatePositions(float cameraOffsetY, float _screenHeight)
    {
        this.screenHeight = _screenHeight;
        // Keeps the celebrations environment one screen height up; a height of 10 puts it at y 10.
        this.CelebrationsEnviroment.localPosition = new Vector3(0, _screenHeight);
        switch (myScreenState)
        {
            case ScreenState.main:
                this.ballon.GetComponent<BallonCelebrationsActions>().ChangeInScreenSize(this.screenHeight);
                this.drone.GetComponent<DroneVideoActions>().ChangeInScreenSize(this.screenHeight);
                // Eyes go to local y equal to the camera's orthographic size (half the view
                // height), at z 20.
                this.eyesController.gameObject.transform.localPosition = new Vector3(0, myCamera.GetComponent<Camera>().orthographicSize, 20);
                break;
            case ScreenState.video:
                this.drone.GetComponent<DroneVideoActions>().CancelMovement();
                // Drone parked at x 14 and 1.4 screen heights up; a height of 10 gives y 14.
                this.drone.transform.localPosition = new Vector3(14, this.screenHeight * 1.4f, 0);
                // Keeps the current x, which the video transition slid to -14.5.
                this.eyesController.gameObject.transform.localPosition = new Vector3(this.eyesController.gameObject.transform.localPosition.x, myCamera.GetComponent<Camera>().orthographicSize, 20);
                break;
            case ScreenState.celebrations:
                // Briefly parenting to the camera makes the localPosition camera-relative (y =
                // -orthographicSize). Unparenting then keeps that world position.
                this.eyesController.transform.parent = this.myCamera.transform;
                this.eyesController.gameObject.transform.localPosition = new Vector3(0,-myCamera.GetComponent<Camera>().orthographicSize, 20);
                this.eyesController.transform.parent = null;
                this.ballon.GetComponent<BallonCelebrationsActions>().ChangeInScreenSize(this.screenHeight);
                this.drone.GetComponent<DroneVideoActions>().ChangeInScreenSize(this.screenHeight);
                break;
            case ScreenState.insideTent:
                // Same world position the tent coroutine tweens these actors to, so a resize
                // inside the tent keeps them hidden above.
                this.drone.transform.position = new Vector3(7.45f, this.screenHeight + 1, 0);
                this.ballon.transform.position = new Vector3(-7.7f, this.screenHeight + 1, 0);
                this.eyesController.transform.position = new Vector3(0, this.screenHeight + 1, 20);
                break;
            default:
                break;
        }
    }
    #endregion


    #region Demowarningfunctions
    /// <summary>
    /// Demo items call this in place of opening their content.
    /// </summary>
    public void ShowDemoWarning()
    {
		DemoWarningCanvas.SetActive(true);
	}
	public void HideDemoWarning()
    {
        DemoWarningCanvas.SetActive(false);
        // For demo items this is what releases the lock taken in MouseDownOnItem.
        lockAllControls = false;
	}
    #endregion


    #region Item pressed and mouse actions
    public void MouseExitItem(SelectableItems selectedItem){ }
	public void MouseDownOnItem(SelectableItems selectedItem)
    {
        // The lock is taken before dispatch. The tent branch releases it in
        // GoOutsideOfTent_coroutine, demo branches in HideDemoWarning, and book signs leave the
        // scene.
        if (lockAllControls) return;
		lockAllControls = true;
		switch (selectedItem)
		{
			case (SelectableItems.LargeTentLesson):
                StartCoroutine(ShowInsideOfTent_coroutine());
				break;

			case SelectableItems.DroneVideos:
                ShowDemoWarning();
				break;
			case SelectableItems.CarouselPhonics:
                ShowDemoWarning();
				break;
			case SelectableItems.SmallTentGames:
				ShowDemoWarning();
				break;
			case SelectableItems.CartFlashCards:
				ShowDemoWarning();
				break;
			case SelectableItems.BoxPosters:
				ShowDemoWarning();
				break;
			case SelectableItems.BallonCelebrations:
                ShowDemoWarning();
                break;
			case SelectableItems.Sign_Starter:
				// The master is told which book is being entered before the scene is loaded by its
				// asset path.
				master.EnteringStarterBook();
				master.LoadSceneByPath("Assets/Scenes/JA/Starter.unity");
				break;
			case SelectableItems.Sign_WordGrammar:
                master.EnteringWordsAndGrammarBook();
                master.LoadSceneByPath("Assets/Scenes/JA/W&G.unity");
				break;
			case SelectableItems.NeonWordSearch:
                ShowDemoWarning();
                break;
			case SelectableItems.Sign_GrammarGames:
                ShowDemoWarning();
                break;
			case SelectableItems.PavementSignExtraWorksheet:
				ShowDemoWarning();
				break;
			case SelectableItems.PavementSignSongs:
                ShowDemoWarning();
                break;
			default:
				break;
		}
	}
	public void MouseOverItem(SelectableItems selectedItem)
    {

    }
    #endregion


    #region Sky Change Coroutine
    /// <summary>
    /// Start with StartCoroutine. The sky tweens to orange over 0.7 s, then to dark red over
    /// another 0.7 s, matching the city lines' 1.4 s. The clouds fade out over 0.7 s.
    /// </summary>
    public IEnumerator TurnDayToNight()
    {
        this.skyIsBlue = false;
        LeanTween.color(this.sky, new Color(1, 0.57f, 0), 0.7f);
        LeanTween.color(this.sky, new Color(0.56f, 0, 0), 0.7f).setDelay(0.7f);
        LeanTween.color(this.cityLine, new Color(1, 0.57f, 0), 1.4f);
        LeanTween.color(this.cityLine2, new Color(1, 0.57f, 0), 1.4f);
        LeanTween.alpha(this.cloud1, 0, 0.7f);
        LeanTween.alpha(this.cloud2, 0, 0.7f);
        yield return new WaitForSeconds(0.7f);
        // The clouds are deactivated only after their fade has ended.
        this.cloud1.SetActive(false);
        this.cloud2.SetActive(false);
    }
    public IEnumerator TurnNightToDay()
    {
        this.skyIsBlue = true;
        // The day look: the sky and the city lines back to their own colours, and the clouds back.
        LeanTween.color(this.sky, Color.white, 0.7f);
        LeanTween.color(this.cityLine, Color.white, 1.4f);
        LeanTween.color(this.cityLine2, Color.white, 1.4f);
        // Reactivated before fading in, because TurnDayToNight left them inactive at alpha 0.
        this.cloud1.SetActive(true);
        this.cloud2.SetActive(true);
        LeanTween.alpha(this.cloud1, 1, 0.7f);
        LeanTween.alpha(this.cloud2, 1, 0.7f);
        // The coroutine ends with the sky and clouds; the city lines keep tweening for another 0.7
        // s.
        yield return new WaitForSeconds(0.7f);
    }
    #endregion


    #region Camera Tweening
    /// <summary>
    /// Instant version of the tent transition, used from Awake. It hides the same objects, scales
    /// MainMenuEnviroment by 20 and moves it aside. The nine buttons go into a 3×3 grid over 1 s:
    /// columns at x -5.3, 0 and 5.3, rows at y 1.36, -0.44 and -2.44. In the top row, child 2 takes
    /// the middle and child 1 the right.
    /// </summary>
    private void GoStraightToTent()
    {
        // The animator and its AudioSource are turned back on only at the end of
        // GoOutsideOfTent_coroutine.
        this.insideTentButtonsAnimator.enabled = false;
        this.insideTentButtonsAnimator.GetComponent<AudioSource>().enabled = false;
        this.drone.GetComponent<DroneVideoActions>().CancelMovement();
        this.ballon.GetComponent<BallonCelebrationsActions>().CancelMovement();
        this.drone.SetActive(false);
		this.ballon.SetActive(false);
		this.eyesController.gameObject.SetActive(false);
		this.insideTent.SetActive(true);
		this.Level1.transform.GetChild(0).gameObject.SetActive(false);
		this.StaticEnviroment.SetActive(false);
		this.MainMenuEnviroment.transform.localScale = Vector3.one * 20f;
		this.MainMenuEnviroment.transform.position = new Vector3(-15.44f, -15.44f);

        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(0).gameObject, new Vector3(-5.3f, 1.36f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(2).gameObject, new Vector3( 0 , 1.36f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(1).gameObject, new Vector3( 5.3f, 1.36f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(3).gameObject, new Vector3(-5.3f,-0.44f),1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(4).gameObject, new Vector3( 0 ,-0.44f),1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(5).gameObject, new Vector3( 5.3f,-0.44f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(6).gameObject, new Vector3(-5.3f,-2.44f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(7).gameObject, new Vector3( 0 ,-2.44f), 1);
        LeanTween.moveLocal(this.insideTentButtonsAnimator.transform.GetChild(8).gameObject, new Vector3( 5.3f,-2.44f), 1);
    }


    /// <summary>
    /// The drone, balloon and eyes fly up to screenHeight + 1 over 2 s. They are deactivated, and
    /// 0.8 s later the tent is shown. The control lock stays on until GoOutsideOfTent_coroutine.
    /// </summary>
    public IEnumerator ShowInsideOfTent_coroutine()
    {
        this.myScreenState = ScreenState.insideTent;
        this.drone.GetComponent<DroneVideoActions>().CancelMovement();
        this.ballon.GetComponent<BallonCelebrationsActions>().CancelMovement();
        LeanTween.moveY(this.drone, this.screenHeight+1, 2f).setEase(this.myType);
        LeanTween.moveY(this.ballon, this.screenHeight+1, 2f).setEase(this.myType);
        LeanTween.moveY(this.eyesController.gameObject, this.screenHeight+1, 2f).setEase(this.myType);
        // 2.01 s is just past the 2 s tweens, so the objects are deactivated only after they
        // arrive.
        yield return new WaitForSeconds(2.01f);
        this.drone.SetActive(false);
        this.ballon.SetActive(false);
        this.eyesController.gameObject.SetActive(false);
	
        yield return new WaitForSeconds(0.8f);
        this.insideTent.SetActive(true);
        this.Level1.transform.GetChild(0).gameObject.SetActive(false);
        this.StaticEnviroment.SetActive(false);
    }
    public void GoOutsideOfTent()
    {
        StartCoroutine(GoOutsideOfTent_coroutine());
    }
    /// <summary>
    /// Reverses the tent view. The first child of Level1 is scaled back to 1 and moved to (0,
    /// -4.37) over 2 s. The balloon and drone state machines are set to fly back in. Controls
    /// return after one frame plus 2 s.
    /// </summary>
    public IEnumerator GoOutsideOfTent_coroutine()
    {
        this.myScreenState = ScreenState.main;
        this.Level1.transform.GetChild(0).gameObject.SetActive(true);
        this.StaticEnviroment.SetActive(true);
        this.eyesController.gameObject.SetActive(true);
        this.insideTent.SetActive(false);

        LeanTween.scale(this.Level1.transform.GetChild(0).gameObject, Vector3.one, 2).setEaseOutCubic();
        LeanTween.move(this.Level1.transform.GetChild(0).gameObject, new Vector3(0, -4.37f), 2f).setEaseOutCubic();
        this.drone.SetActive(true);
        this.ballon.SetActive(true);
        this.ballon.GetComponent<BallonCelebrationsActions>().myBallonState = BallonStates.goingDown;
        this.drone.GetComponent<DroneVideoActions>().myDroneState = DroneStates.flyToHoveringPoint;
        // The eyes' 2 s delay starts their drop when the Level1 tween ends, so they finish about 2
        // s after controls are unlocked.
        LeanTween.moveLocalY(this.eyesController.gameObject, myCamera.GetComponent<Camera>().orthographicSize, 2).setEaseOutElastic().setDelay(2);
        yield return null;
        yield return new WaitForSeconds(2F);
        // The tent's collider is enabled here so the tent can be clicked again.
        this.tentLessons.GetComponent<PolygonCollider2D>().enabled = true;
        lockAllControls = false;
        this.insideTentButtonsAnimator.enabled = true;
        this.insideTentButtonsAnimator.GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// Parallax slide to the video view. After a 0.4 s delay and over 7 s, Level3 moves to x -1.5,
    /// Level2 to -10.2 and Level1 to -19.1. The labels slide in and the eyes slide left.
    /// </summary>
    public IEnumerator GoToVideoScene_coroutine()
    {
        this.myScreenState = ScreenState.video;
        lockAllControls = true;
        this.videoLabels.transform.parent.gameObject.SetActive(true);
        // Label targets: child 0 to x 444, child 1 to 3, videoLabels and child 3 to 0.
        LeanTween.moveX(this.videoLabels.parent.GetChild(0) as RectTransform, 444, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveX(this.videoLabels.parent.GetChild(1) as RectTransform, 3, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveX(this.videoLabels, 0, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveX(this.videoLabels.parent.GetChild(3) as RectTransform, 0, 7f).setEase(this.myType).setDelay(0.4f);
        
        // Shown only for the video view; ReturnToMainMenuFromVideo_coroutine hides it again.
        this.Level1.transform.GetChild(1).gameObject.SetActive(true);

        LeanTween.moveX(this.Level3, -1.5f, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveX(this.Level2, -10.2f, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveX(this.Level1, -19.1f, 7f).setEase(this.myType).setDelay(0.4f);
        LeanTween.moveLocalX(this.eyesController.gameObject, -14.5f, 7f).setEase(this.myType).setDelay(0.4f);
        this.ballon.GetComponent<BallonCelebrationsActions>().myBallonState = BallonStates.GoOffScreen;
        // 7.4 s is the 0.4 s delay plus the 7 s tweens.
        yield return new WaitForSeconds(7.4f);
        this.Level1.transform.GetChild(0).gameObject.SetActive(false);
        this.Level2.transform.GetChild(0).gameObject.SetActive(false);
        this.birdController.SetActive(false);
        this.eyesController.gameObject.SetActive(false);
        yield return null;
        lockAllControls = false;
    }

    /// <summary>
    /// The camera move itself is done by cameraScreenResolution. After 7.4 s the main-menu layers,
    /// drone and birds are hidden, and controls return a frame later.
    /// </summary>
    public IEnumerator GoToCelebrationsScene_coroutine()
    {
        this.myScreenState = ScreenState.celebrations;
        lockAllControls = true;
        this.CelebrationsEnviroment.gameObject.SetActive(true);
        // Unparented so the eyes stay behind when the camera moves away.
        this.eyesController.transform.parent = null;

        this.cameraScreenResolution.CameraMoveToCelebrations();

        yield return new WaitForSeconds(7.4f);
        this.Level1.transform.GetChild(0).gameObject.SetActive(false);
        this.Level2.SetActive(false);
        this.Level3.SetActive(false);
        this.drone.SetActive(false);
        this.birdController.SetActive(false);
        yield return null;
        lockAllControls = false;
    }

    /// <summary>
    /// Everything hidden for celebrations is restored before the camera starts back.
    /// </summary>
    public IEnumerator ReturnToMainMenuFromCelebrations_coroutine()
    {
        this.myScreenState = ScreenState.main;
        this.cameraScreenResolution.CameraMoveToBase();
        this.Level1.transform.GetChild(0).gameObject.SetActive(true);
        this.Level2.SetActive(true);
        this.Level3.SetActive(true);
        this.drone.SetActive(true);
        this.drone.GetComponent<DroneVideoActions>().myDroneState = DroneStates.flyToHoveringPoint;
        // The lock is released only once the camera has moved back.
        yield return new WaitForSeconds(7);
        lockAllControls = false;
        this.CelebrationsEnviroment.gameObject.SetActive(false);
        // The eyes go back under the camera, which UpdatePositions' main case assumes when it sets
        // their localPosition.
        this.eyesController.transform.parent = myCamera.transform;
    }

    /// <summary>
    /// Stops the video through videoManager, restores the menu actors and tweens the layers and
    /// eyes back to x 0. The labels move out at the same time.
    /// </summary>
    public IEnumerator ReturnToMainMenuFromVideo_coroutine()
    {
        this.myScreenState = ScreenState.main;
        this.videoManager.OnDisable();
        this.ballon.SetActive(true);
        this.ballon.GetComponent<BallonCelebrationsActions>().myBallonState = BallonStates.goingDown;
        this.Level1.transform.GetChild(1).gameObject.SetActive(true);
        this.eyesController.gameObject.SetActive(true);
        this.drone.SetActive(true);
        this.drone.GetComponent<DroneVideoActions>().myDroneState = DroneStates.flyingFromVideoToMenu;
        this.Level1.transform.GetChild(0).gameObject.SetActive(true);
        this.Level2.transform.GetChild(0).gameObject.SetActive(true);
        // 1920 pushes the labels off the right edge. The next tweens take 7.5 s with their 0.5 s
        // delay, which is why the wait below is 7.5 s.
        LeanTween.moveX(this.videoLabels, 1920, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.videoLabels.parent.GetChild(0) as RectTransform, 1920, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.videoLabels.parent.GetChild(1) as RectTransform, 1920, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.videoLabels.parent.GetChild(3) as RectTransform, 1920, 7f).setEase(this.myType).setDelay(0.5f);

        LeanTween.moveX(this.Level3, 0, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.Level2, 0, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.Level1, 0, 7f).setEase(this.myType).setDelay(0.5f);
        LeanTween.moveX(this.eyesController.gameObject, 0, 7f).setEase(this.myType).setDelay(0.5f);
        this.ballon.SetActive(true);
        LeanTween.rotateZ(this.gameObject, 0, 4f);
        yield return new WaitForSeconds(7.5f);
        // The label container is hidden only after its children have finished sliding out.
        this.videoLabels.transform.parent.gameObject.SetActive(false);
        this.Level1.transform.GetChild(1).gameObject.SetActive(false);
        lockAllControls = false;
    }
    #endregion
}
