/*
 * Exercises the main menu scene: book signs, the demo notice on guarded items, the tent, the video
 * and celebrations views, the day and night sky, layouts for other window sizes, and how its
 * actors answer the pointer. Each test starts the app with Pages.Start and waits for the first
 * page before it finds the MainMenuManager. Time passes only through Host.Run or Engine.Step, so
 * each wait length is set to outlast the animation it follows. Screen size is static and shared by
 * all tests, so a test that changes it restores 1920 by 1080 in a finally block.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Returns the GameMaster together with the menu manager found after the first page finishes
    /// loading.
    /// </summary>
    static (GameMaster, MainMenuManager) OnMainMenu()
    {
        var gm = Pages.Start();
        Host.WaitForPage(gm);
        return (gm, Pages.Find<MainMenuManager>());
    }

    [Fact]
    public void AGlowsEndlessAlphaLoopEndsWithItAndStartsAgainWhenShown()
    {
        var (gm, menu) = OnMainMenu();
        // Builds a new glow object under the menu; a loop count of -1 gives the endless fade the
        // test is about.
        var glow = Host.Make("Glow", menu.transform, typeof(SpriteRenderer), typeof(ChangeRendererAlpha));
        glow.GetComponent<ChangeRendererAlpha>().numberOfLoops = -1;
        var renderer = glow.GetComponent<SpriteRenderer>();
        Host.Run(1);
        glow.SetActive(false);
        // The colour is reset while the object is hidden; if a fade loop were still running, the
        // alpha would move away from 1 within the next half second.
        renderer.color = Color.white;
        Host.Run(0.5f);
        Assert.Equal(1, renderer.color.a); // no loop left running while hidden
        glow.SetActive(true);
        Host.Run(0.3f);
        // The range leaves out both ends, so the alpha must be caught partway through a fade.
        Assert.InRange(renderer.color.a, 0.05f, 0.95f); // shown again, it fades in and out
    }

    [Fact]
    public void TheBookSignsSetTheBookAndLoadItAndASecondPressIsIgnored()
    {
        var (gm, menu) = OnMainMenu();
        // The press sets the book type and toggles the second book button at once, and the
        // controls stay locked while the scene changes.
        Host.MouseDown("Words and grammar sign");
        Assert.Equal(BookTypes.WordsAndGrammar, gm.currentBookType);
        Assert.True(gm.bookTypeButton2.GetComponent<MyUIBookTypeButton>().isToggleOn());
        Assert.True(menu.lockAllControls);
        Host.MouseDown("Starter sign"); // during the move: ignored
        Assert.Equal(BookTypes.WordsAndGrammar, gm.currentBookType);
        Host.WaitForPage(gm);
        Assert.Equal("Assets/Scenes/JA/W&G.unity", BookNavigation.LoadedModulePath);

        // Returning to the main menu is needed before the second sign, since a press during the
        // first move is ignored.
        gm.LoadSceneByPath(Host.MainMenu);
        Host.WaitForPage(gm);
        Host.MouseDown("Starter sign");
        Assert.Equal(BookTypes.Starter, gm.currentBookType);
        Host.WaitForPage(gm);
        Assert.Equal("Assets/Scenes/JA/Starter.unity", BookNavigation.LoadedModulePath);
    }

    [Fact]
    public void EveryGuardedItemShowsTheDemoNoticeAndOpensNothing()
    {
        var (gm, menu) = OnMainMenu();
        // Ten items, each expected to raise the demo notice instead of opening anything.
        string[] guarded = { "Drone", "Carousel", "Small tent", "Cart", "Box", "Balloon", "Neon sign", "Grammar games sign", "Worksheets sign", "Songs sign" };
        foreach (string item in guarded)
        {
            Host.MouseDown(item);
            Assert.True(menu.DemoWarningCanvas.activeSelf, item);
            Assert.True(menu.lockAllControls);
            Host.MouseDown("Tent"); // the controls are held while the notice shows
            // Three seconds is long enough that a tent press that had got through would have
            // opened the tent or started a load.
            Host.Run(3);
            Assert.False(menu.insideTent.activeSelf);
            Assert.True(gm.LoadingPageComplete);
            Assert.Equal(ScreenState.main, menu.myScreenState);
            // Hiding the notice releases the lock; without this step the next item's press would
            // be ignored.
            menu.HideDemoWarning();
            Assert.False(menu.DemoWarningCanvas.activeSelf);
            Assert.False(menu.lockAllControls);
        }
        // After all ten presses the loaded page is still the main menu.
        Assert.Equal(Host.MainMenu, BookNavigation.LoadedModulePath);
    }

    [Fact]
    public void TheTentOpensClosesAndOpensAtOnceWhenComingBackFromATask()
    {
        var (gm, menu) = OnMainMenu();
        Host.MouseDown("Tent");
        // After 2.2 s the drone, balloon and eyes are hidden; a further second brings up the
        // inside of the tent.
        Host.Run(2.2f);
        Assert.False(menu.drone.activeSelf);
        Assert.False(menu.ballon.activeSelf);
        Assert.False(menu.eyesController.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(menu.insideTent.activeSelf);
        Assert.False(menu.Level1.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(menu.StaticEnviroment.activeSelf);
        Assert.Equal(ScreenState.insideTent, menu.myScreenState);

        // Walking out restores the actors and unlocks the controls within 2.5 s.
        menu.GoOutsideOfTent();
        Host.Run(2.5f);
        Assert.False(menu.insideTent.activeSelf);
        Assert.True(menu.ballon.activeSelf && menu.drone.activeSelf && menu.eyesController.gameObject.activeSelf);
        Assert.False(menu.lockAllControls);
        Assert.True(menu.insideTentButtonsAnimator.enabled);
        Assert.Equal(ScreenState.main, menu.myScreenState);
        // The sign's position is kept as the reference for the exit after the quick entry below.
        var walkedOut = GameObject.Find("Starter sign").transform.position;

        gm.LoadSceneByPath(Host.Page4); // a task sets goStraightToTent
        Host.WaitForPage(gm);
        Assert.True(BookNavigation.goStraightToTent);
        // NavigateHome reloads the main menu, so the manager is looked up again because the old
        // instance went with its scene.
        gm.NavigateHome();
        Host.WaitForPage(gm);
        menu = Pages.Find<MainMenuManager>();
        Host.Run(1);
        // The flag is consumed once the menu opens the tent straight away.
        Assert.False(BookNavigation.goStraightToTent);
        Assert.True(menu.insideTent.activeSelf);
        // The quick entry sets the environment straight to the zoomed scale of 20 instead of
        // animating to it.
        Assert.Equal(Vector3.one * 20, menu.MainMenuEnviroment.transform.localScale);
        var grid = menu.insideTentButtonsAnimator.transform;
        // The nine buttons form a three by three grid: child 0 top left at (-5.3, 1.36), child 4
        // in the middle at (0, -0.44), child 8 bottom right at (5.3, -2.44).
        Assert.Equal(9, grid.childCount);
        Assert.Equal(new Vector3(-5.3f, 1.36f, 0), grid.GetChild(0).localPosition);
        Assert.Equal(new Vector3(0, -0.44f, 0), grid.GetChild(4).localPosition);
        Assert.Equal(new Vector3(5.3f, -2.44f, 0), grid.GetChild(8).localPosition);
        menu.GoOutsideOfTent(); // the same view as after walking out
        Host.Run(2.5f);
        // Leaving after a quick entry must land on exactly the view left by the normal walk out:
        // same sign position, unit scale, and the environment at (0, -4.37).
        Assert.Equal(walkedOut, GameObject.Find("Starter sign").transform.position);
        Assert.Equal(Vector3.one, GameObject.Find("Starter sign").transform.lossyScale);
        Assert.Equal(Vector3.one, menu.MainMenuEnviroment.transform.localScale);
        Assert.Equal(new Vector3(0, -4.37f), menu.MainMenuEnviroment.transform.position);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheVideoAndCelebrationsViewsComeAndGoAndTheSkyTurns()
    {
        var (gm, menu) = OnMainMenu();
        var labels = menu.videoLabels.parent;
        // StartCoroutine runs the coroutine up to its first yield at once, so the lock is already
        // set on the next line.
        menu.StartCoroutine(menu.GoToVideoScene_coroutine());
        Assert.True(menu.lockAllControls);
        Host.Run(7.6f);
        Assert.Equal(ScreenState.video, menu.myScreenState);
        // After 7.6 s the first label sits at x 444, the label strip at x 0, and Level1 is shifted
        // to x -19.1.
        Assert.Equal(444, ((RectTransform)labels.GetChild(0)).anchoredPosition.x, 2);
        Assert.Equal(0, menu.videoLabels.anchoredPosition.x, 2);
        Assert.Equal(-19.1f, menu.Level1.transform.position.x, 2);
        Assert.False(menu.eyesController.gameObject.activeSelf);
        Assert.False(menu.lockAllControls);
        Screen.height = 1081; Host.Run(0.1f); Screen.height = 1080; Host.Run(3); // a resize keeps the drone out of the view
        // At a height of 1080 the drone sits at x 14 and y 10.8 × 1.4 = 15.12, where 10.8 is the
        // screen height divided by 100.
        Assert.Equal(new Vector3(14, 10.8f * 1.4f, 0), menu.drone.transform.localPosition);

        menu.videoManager.PlayVideo(UnityEngine.Video.VideoClip.Create("Song", 300, 30));
        var speeds = labels.GetComponentInChildren<ManagerForSpeedButtons>();
        // Speed button 4 sets 1.5× playback and turns cyan, while button 2 turns brown; after one
        // second the clip time is 1.5.
        speeds.ButtonPressed(4);
        Assert.Equal(1.5f, menu.videoManager.videoPlayer.playbackSpeed);
        Assert.Equal(speeds.cyanColor, speeds.transform.GetChild(4).GetComponent<Image>().color);
        Assert.Equal(speeds.brownColor, speeds.transform.GetChild(2).GetComponent<Image>().color);
        Host.Run(1);
        Assert.Equal(1.5, menu.videoManager.videoPlayer.time, 1);

        // Playback stops as soon as the return coroutine starts, before its first yield.
        menu.StartCoroutine(menu.ReturnToMainMenuFromVideo_coroutine());
        Assert.False(menu.videoManager.videoPlayer.isPlaying);
        Host.Run(7.7f);
        Assert.False(labels.gameObject.activeSelf);
        Assert.Equal(0, menu.Level1.transform.position.x, 2);
        Assert.Equal(ScreenState.main, menu.myScreenState);

        var camera = menu.myCamera.transform;
        // Height is the screen height in world units, 10.8 at 1080, and the celebrations view is
        // one screen above the ground view.
        float ground = camera.position.y, height = Screen.height / 100f;
        menu.StartCoroutine(menu.GoToCelebrationsScene_coroutine());
        Host.Run(7.6f);
        Assert.Equal(ground + height, camera.position.y, 2);
        Assert.True(menu.CelebrationsEnviroment.gameObject.activeSelf);
        Assert.False(menu.Level2.activeSelf);
        menu.StartCoroutine(menu.ReturnToMainMenuFromCelebrations_coroutine());
        Host.Run(7.2f);
        Assert.Equal(ground, camera.position.y, 2);
        Assert.False(menu.CelebrationsEnviroment.gameObject.activeSelf);
        // After the return the eyes are back under the camera.
        Assert.Same(camera, menu.eyesController.transform.parent);
        float droneY = menu.drone.transform.position.y;
        Host.Run(1);
        Assert.NotEqual(droneY, menu.drone.transform.position.y); // the drone flies again

        menu.StartCoroutine(menu.TurnDayToNight());
        Host.Run(1.5f);
        // Night leaves the sky a dark red of (0.56, 0, 0) and hides the first cloud.
        Assert.Equal(new Color(0.56f, 0, 0), menu.sky.GetComponent<SpriteRenderer>().color);
        Assert.False(menu.cloud1.activeSelf);
        menu.StartCoroutine(menu.TurnNightToDay());
        Host.Run(1.5f);
        // Day brings back white sky and city line, and the cloud at full alpha.
        Assert.True(menu.skyIsBlue);
        Assert.Equal(Color.white, menu.sky.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, menu.cityLine.GetComponent<SpriteRenderer>().color);
        Assert.True(menu.cloud1.activeSelf);
        Assert.Equal(1, menu.cloud1.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void AResizedWindowPlacesTheActorsForTheView()
    {
        var (gm, menu) = OnMainMenu();
        // Screen size is static, so the finally block restores it for the tests that follow.
        Screen.width = 1280; Screen.height = 720;
        try
        {
            Host.Run(8);
            var camera = menu.myCamera.GetComponent<Camera>();
            // At 720 pixels high the orthographic size is 3.6 and the eyes sit 3.6 up; the
            // balloon's low band tops out at 7.2 × 0.296 ≈ 2.13, and the celebrations view is 7.2
            // up.
            Assert.Equal(3.6f, camera.orthographicSize, 3);
            Assert.Equal(new Vector3(0, 3.6f, 20), menu.eyesController.transform.localPosition);
            Assert.InRange(menu.ballon.transform.position.y, 7.2f * 0.296f - 1, 7.2f * 0.296f + 0.01f); // bobbing in its low band
            Assert.Equal(7.2f, menu.CelebrationsEnviroment.localPosition.y, 3);

            Host.MouseDown("Tent");
            Host.Run(3);
            Screen.width = 1920; Screen.height = 1080;
            Host.Run(0.2f);
            // A resize while inside the tent keeps the eyes out of sight.
            Assert.Equal(new Vector3(0, 11.8f, 20), menu.eyesController.transform.position); // parked above the screen
        }
        finally { Screen.width = 1920; Screen.height = 1080; }
    }

    [Fact]
    public void TheMenusActorsMoveAndAnswerThePointer()
    {
        var (gm, menu) = OnMainMenu();
        Host.Run(8); // the balloon and drone settle into their bobbing
        var balloon = menu.ballon.GetComponent<BallonCelebrationsActions>();
        // After eight seconds the balloon is drifting down inside its band.
        Assert.Equal(BallonStates.HoveringDown, balloon.myBallonState);
        menu.HideDemoWarning();
        var item = menu.ballon;
        Pointer.Mouse(item, "OnMouseEnter"); // hovering stops it
        Host.Run(0.1f);
        Vector3 held = item.transform.position;
        Host.Run(1);
        Assert.Equal(held, item.transform.position);
        Pointer.Mouse(item, "OnMouseExit");
        Host.Run(1);
        Assert.NotEqual(held, item.transform.position);
        Pointer.Mouse(item, "OnMouseDown"); // a press sends it up
        // The notice is hidden after the press so the locked controls do not block the hover
        // checks that follow.
        menu.HideDemoWarning();
        Host.Run(1);
        held = item.transform.position;
        Pointer.Mouse(item, "OnMouseEnter"); // hovering does not stop a climb
        Host.Run(0.5f);
        Assert.True(item.transform.position.y > held.y);
        Pointer.Mouse(item, "OnMouseExit");
        Host.Run(6);
        Assert.True(balloon.isHigh);
        Assert.Equal(BallonStates.HoveringUp, balloon.myBallonState);
        // At 1080 the high band tops out at 1.35 × 10.8 = 14.58, and the balloon is expected
        // within one unit below that.
        float high = 1.35f * Screen.height / 100f;
        Assert.InRange(item.transform.position.y, high - 1, high + 0.01f); // bobbing in its high band

        var drone = menu.drone.GetComponent<DroneVideoActions>();
        Assert.Equal(DroneStates.hovering, drone.myDroneState);
        // The hovering drone sits at x 7.45.
        Assert.Equal(7.45f, menu.drone.transform.position.x, 2);

        var rotator = menu.eyesController.eyes[0].transform.GetChild(0);
        // Moving the pointer from the bottom-left corner to the top-right corner must turn the
        // eye's pupil holder.
        Input.mousePosition = new Vector3(0, 0, 0);
        Host.Run(0.2f);
        float lookingDown = rotator.localEulerAngles.z;
        Input.mousePosition = new Vector3(1920, 1080, 0);
        Host.Run(0.2f);
        Assert.NotEqual(lookingDown, rotator.localEulerAngles.z);
        var topLid = menu.eyesController.eyes[0].transform.GetChild(1).GetChild(0);
        Host.Run(10); // no movement: sleepy eyes
        // Ten idle seconds lower the top lid to a local y of 0.63.
        Assert.Equal(0.63f, topLid.localPosition.y, 2);

        var zeppelin = GameObject.Find("Zeppelin");
        float before = zeppelin.transform.position.x;
        Host.Run(1);
        Assert.NotEqual(before, zeppelin.transform.position.x);
        // Hovering freezes the zeppelin and lights its glow; leaving lets it move again.
        Pointer.Mouse(zeppelin, "OnMouseEnter");
        before = zeppelin.transform.position.x;
        Host.Run(1);
        Assert.Equal(before, zeppelin.transform.position.x);
        Assert.True(zeppelin.GetComponent<ZeppelinMovement>().glow.enabled);
        Pointer.Mouse(zeppelin, "OnMouseExit");
        Host.Run(1);
        Assert.NotEqual(before, zeppelin.transform.position.x);

        var fox = GameObject.Find("Fox").GetComponent<Animator>();
        // Hovering the grammar games sign sets the fox's MouseOver animator flag, and leaving
        // clears it.
        Pointer.Mouse(GameObject.Find("Grammar games sign"), "OnMouseEnter");
        Host.Run(1);
        Assert.True(fox.GetBool("MouseOver"));
        Pointer.Mouse(GameObject.Find("Grammar games sign"), "OnMouseExit");
        Host.Run(0.1f);
        Assert.False(fox.GetBool("MouseOver"));

        var cog = GameObject.Find("Settings icon").transform.GetChild(1);
        Host.MouseDown("Settings icon");
        Host.Run(0.5f);
        // Halfway through its spin the cog is turned; after a further 0.6 s it rests at a whole
        // number of turns.
        Assert.NotEqual(0, cog.localEulerAngles.y, 1);
        Host.Run(0.6f);
        Assert.Equal(0, cog.localEulerAngles.y % 360, 1);

        var music = GameObject.Find("Music").GetComponent<MusicButton>();
        // The first press starts the music and shows the enabled sprite; the controller's press
        // stops it again.
        Host.Press(music.gameObject);
        Assert.True(music.musicAudiosource.isPlaying);
        Assert.Same(music.musicButtonEnabled, music.GetComponent<Image>().sprite);
        music.GetComponent<MusicController>().MusicButtonPressed();
        Assert.False(music.musicAudiosource.isPlaying);

        var star = Pages.Find<MainMenuStarMovement>().Star;
        bool starFlew = false;
        // Steps one frame at a time so the loop stops on the first frame the star shows, capped at
        // 125 × 30 = 3750 frames.
        for (int i = 0; i < 125 * 30 && !starFlew; i++) { Engine.Step(Host.Frame); starFlew = star.activeSelf; }
        Assert.True(starFlew); // it flies every 30 to 60 s
        Host.Run(3);
        // Three seconds later the star is hidden again.
        Assert.False(star.activeSelf);
        Assert.Empty(Debug.exceptions);
    }
}
