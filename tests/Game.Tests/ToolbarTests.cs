/*
 * Drives the toolbar of a task page through a test host: each test starts the game, sends clicks,
 * pointer events and direct handler calls, then advances simulated time with Host.Run so that
 * tweens and timers settle before the checks. The tests cover playback and seeking of the main
 * audio track, the timer panel and its docking into the toolbar, the tools button that slides the
 * whiteboard panel, and the hover, press, disable and shake behaviour of the toolbar's button
 * components. IsOn is the shared check for whether a button currently takes input. The first and
 * last tests also require that no exception was logged.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToolbarTests
{
    /// <summary>
    /// A button counts as on when its IInteractiveButton reports it takes input; an object without
    /// that component makes GetComponent return null and the call throw.
    /// </summary>
    static bool IsOn(GameObject button) => button.GetComponent<IInteractiveButton>().isActive();

    [Fact]
    public void PlayPauseStopAndSeekTheMainTrackWithTheProgressBarFollowing()
    {
        var gm = Pages.StartOn(Host.Page4);
        var source = gm.soundManager.audioSource;
        var bar = gm.audioProgressBar.GetComponent<AudioProgressBar>();
        // The bar must watch the same AudioSource the sound manager plays, or the slider checks
        // below would follow another clip.
        Assert.Same(source, bar.moduleAudioSource);
        Assert.False(IsOn(gm.stopButton));

        // Host.Click takes both the button and the handler the click should reach.
        Host.Click(gm.playButton, gm.PlayButtonPressed);
        Host.Run(4);
        Assert.True(source.isPlaying);
        // The 0.1 s tolerance allows for time being advanced in frame steps.
        Assert.Equal(4, source.time, 0.1);
        Assert.Equal(0.2, bar.slider.value, 0.01); // 4 s of the 20 s track
        Assert.True(IsOn(gm.stopButton));

        // The play button also takes the pause handler, so one button toggles between the two.
        Host.Click(gm.playButton, gm.PauseButtonPressed);
        Host.Run(1);
        Assert.False(source.isPlaying);
        Assert.Equal(4, source.time, 0.1); // pausing keeps the time
        Host.Click(gm.playButton, gm.PlayButtonPressed);
        Host.Run(1);
        Assert.Equal(5, source.time, 0.1);

        // The value set between pointer down and up is applied on release: 0.5 × 20 s seeks to 10
        // s, and one more second of playback gives 11 s and a slider value of 11 / 20 = 0.55.
        bar.PointerDownOnSlider(); // dragging the handle to the middle
        bar.slider.value = 0.5f;
        bar.PointerUpOnSlider();
        Host.Run(1);
        Assert.Equal(11, source.time, 0.1);
        Assert.Equal(0.55, bar.slider.value, 0.01);

        // The click is mapped from the slider's pivot, so the same local x of 100 lands a quarter
        // along (5 s) here and three quarters along (15 s) once the pivot moves to the centre,
        // which is 200 + 100 of a 400-unit track.
        Input.mousePosition = bar.slider.transform.TransformPoint(new Vector3(100, 0, 0)); // a click a quarter along the track
        // A press on the background seeks at once, without a drag, and leaves playback running.
        bar.SliderBackgroundPointerDown();
        Assert.Equal(5, source.time, 0.1);
        ((RectTransform)bar.slider.transform).pivot = new Vector2(0.5f, 0.5f); // a slider pivoted at its centre
        Input.mousePosition = bar.slider.transform.TransformPoint(new Vector3(100, 0, 0)); // three quarters along
        bar.SliderBackgroundPointerDown();
        Assert.Equal(15, source.time, 0.1);
        Host.Run(0.5f);
        Assert.True(source.isPlaying);

        // Unlike pause, stop rewinds to 0 and turns the stop button off with no time run.
        Host.Click(gm.stopButton, gm.StopButtonPressed);
        Assert.False(source.isPlaying);
        Assert.Equal(0, source.time);
        Assert.False(IsOn(gm.stopButton));

        Host.Click(gm.playButton, gm.PlayButtonPressed);
        Host.Run(21); // to the end of the track: play is ready again, stop is off
        Assert.False(source.isPlaying);
        Assert.True(IsOn(gm.playButton));
        Assert.False(IsOn(gm.stopButton));
        // Any exception logged during the whole sequence fails the test.
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheTimerShowsHidesAndDocksIntoTheToolbarWhileRunning()
    {
        var gm = Pages.StartOn(Host.Page4);
        var timer = gm.TimerCanvas.GetComponent<Timer>();
        // The timer button's parent is the socket that resizes when the running clock docks into
        // the toolbar.
        var socket = (RectTransform)gm.timerButton.transform.parent;
        Host.Click(gm.timerButton, gm.ToggleTimer);
        Assert.True(gm.TimerCanvas.enabled);
        Host.Run(1);
        Assert.True(IsOn(gm.timerButton)); // it takes input again after its bounce
        Assert.True(gm.TimerCanvas.GetComponent<CanvasGroup>().blocksRaycasts);
        // A direct call skips the click but hides the panel just the same.
        gm.ToggleTimer();
        Assert.False(gm.TimerCanvas.enabled);

        gm.ToggleTimer();
        timer.StartTimer(90); // the panel's start button
        Host.Run(1.5f);
        // 1.5 s of a 90 s countdown leaves 88.5 s, shown as 1:29; after 1.6 s more, 86.9 s shows
        // as 1:27.
        Assert.Equal("1:29", timer.panelClockText.text);
        gm.ToggleTimer(); // a running timer docks into the toolbar
        Host.Run(1.6f);
        Assert.False(gm.TimerCanvas.enabled);
        Assert.True(timer.toolbarClock.activeSelf);
        // Docking widens the socket from 202.5 to 406 and moves the timer button off centre;
        // undocking puts both back.
        Assert.Equal(new Vector2(406, 158), socket.sizeDelta);
        Assert.Equal(-106.5f, gm.timerButton.transform.localPosition.x, 2);
        Assert.Equal("1:27", timer.toolbarClockText.text);

        gm.ToggleTimer(); // and back to its panel
        Host.Run(1);
        Assert.True(gm.TimerCanvas.enabled);
        Assert.False(timer.toolbarClock.activeSelf);
        Assert.Equal(new Vector2(202.5f, 158), socket.sizeDelta);
        Assert.Equal(0, gm.timerButton.transform.localPosition.x, 2);
        // Running past the remaining time stops the timer and leaves the panel at 0:00.
        Host.Run(90);
        Assert.False(timer.isTimerOn);
        Assert.Equal("0:00", timer.panelClockText.text);
    }

    [Fact]
    public void TheToolsButtonShowsAndHidesTheWhiteboardPanelAndMovesTheToolbar()
    {
        var gm = Pages.Start();
        Host.WaitForPage(gm);
        // The setting is applied when the task page loads, so the panel is already shown on
        // arrival.
        gm.ToggleWhiteBoardPanelFromSettings(); // the setting shows the tools on the next task page
        gm.LoadSceneByPath(Host.Page4);
        Host.WaitForPage(gm);
        Assert.True(gm.isWhiteboardVisible);
        Assert.Equal(0, gm.whiteBoardPanelRect.anchoredPosition.y, 2);
        // With the panel shown the page content keeps its bottom edge at 115.5, above the panel.
        Assert.Equal(115.5f, ((RectTransform)gm.GameCanvas.transform.GetChild(0)).offsetMin.y, 3);
        var tools = gm.toggleWhiteboardSocket.transform.GetChild(0).gameObject;
        var scrollBar = (RectTransform)gm.pageManager.GameCanvasScrollBar.transform;
        var content = (RectTransform)gm.GameCanvas.transform.GetChild(0);
        var label = gm.ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>();

        // Hiding slides the panel down to −100 and lowers the interaction group, scroll bar and
        // content together, and turns the arrow by 180 degrees.
        Host.Press(tools);
        Host.Run(0.5f);
        Assert.Equal("Show Tools", label.text);
        Assert.Equal(-100, gm.whiteBoardPanelRect.anchoredPosition.y);
        Assert.Equal(-11, gm.uiInteractionGroupRect.anchoredPosition.y, 3);
        Assert.Equal(72, scrollBar.offsetMin.y, 3);
        Assert.Equal(36, content.offsetMin.y, 3);
        Assert.Equal(180, tools.GetComponent<MyUIToggleWhiteBoardButton>().myButton.transform.localEulerAngles.z, 1);

        // No time is run after this press, so showing returns every rect to its place at once.
        Host.Press(tools);
        Assert.Equal("Hide Tools", label.text);
        Assert.True(gm.isWhiteboardVisible);
        Assert.Equal(0, gm.whiteBoardPanelRect.anchoredPosition.y);
        Assert.Equal(66.65967f, gm.uiInteractionGroupRect.anchoredPosition.y, 3);
        Assert.Equal(149.5f, scrollBar.offsetMin.y, 3);
        Assert.Equal(115.5f, content.offsetMin.y, 3);
        // The shown panel takes raycasts again.
        Assert.True(gm.whiteboardCanvasGroup.blocksRaycasts);
    }

    [Fact]
    public void ToolbarButtonsAnswerHoverPressDisableAndComplain()
    {
        var gm = Pages.StartOn(Host.Page4);
        var home = gm.homeButton.GetComponent<MyUIButton>();
        // Hovering scales the button to 1.2.
        Pointer.Enter(home.gameObject);
        Host.Run(1);
        Assert.Equal(1.2f, home.myButton.transform.localScale.x, 2);
        Assert.True(home.InfoBubble.activeSelf); // after 0.7 s of hover
        Assert.Equal(1, home.InfoBubble.transform.localScale.x, 2);
        Host.Run(3.5f);
        Assert.Equal(0, home.InfoBubble.transform.localScale.x, 2); // it closes after 3 s
        Pointer.Exit(home.gameObject);
        Host.Run(0.5f);
        Assert.Equal(1, home.myButton.transform.localScale.x, 2);
        Assert.False(home.InfoBubble.activeSelf);
        // A press swaps in the selected sprite and stops the button taking input.
        Pointer.Down(home.gameObject);
        Assert.Same(home.selectedSprite, home.buttonImage.sprite);
        Assert.False(IsOn(home.gameObject));
        // Turning off greys the button; turning on restores the normal sprite and raycasts.
        home.TurnOffButton();
        Assert.Same(home.disabledGreySprite, home.buttonImage.sprite);
        home.TurnOnButton();
        Assert.Same(home.normalSprite, home.buttonImage.sprite);
        Assert.True(home.buttonImage.raycastTarget);
        // The shake moves the button off x = 0 and brings it back within 1.2 s.
        home.Complain();
        Host.Run(0.2f);
        Assert.NotEqual(0, home.myButton.transform.localPosition.x);
        Host.Run(1);
        Assert.Equal(0, home.myButton.transform.localPosition.x, 2);
        // An end position of 1 makes the shine visible, so the test can check that it returns to
        // its start.
        home.shineEndPosition = 1;
        Pointer.Enter(home.gameObject);
        home.Complain();
        Host.Run(0.45f);
        Pointer.Exit(home.gameObject); // left early: the shine and the shake still run to their ends
        Host.Run(2);
        Assert.Equal(home.shineStartPosition, home.myButton.GetComponent<Coffee.UIEffects.UIShiny>().effectFactor, 2);
        Assert.Equal(0, home.myButton.transform.localPosition.x, 2);
        home.Complain();
        Host.Run(0.2f);
        Assert.NotEqual(0, home.myButton.transform.localPosition.x); // the next shake runs

        var check = gm.checkButton.GetComponent<MyUIToggle>();
        // The toggle must be turned on before a press reaches it; the press flips it on with the
        // down sprite.
        check.TurnOnButton();
        Pointer.Down(check.gameObject);
        Host.Run(0.5f);
        Assert.True(check.isToggleOn());
        Assert.Same(check.downSprite, check.buttonImage.sprite);
        Assert.True(IsOn(check.gameObject)); // the flip ends by taking input again
        // This puts the toggle back to off and the up sprite.
        check.SillentyUntoggle();
        Assert.False(check.isToggleOn());
        Assert.Same(check.upSprite, check.buttonImage.sprite);

        var play = gm.playButton.GetComponent<MyUIAVButton>();
        // A click disables the play button and its image stops catching raycasts.
        Pointer.Click(play.gameObject);
        Assert.False(play.isActive);
        Assert.False(play.GetComponent<Image>().raycastTarget);

        var book = gm.bookTypeButton1.GetComponent<MyUIBookTypeButton>();
        Host.Run(3);
        Pointer.Click(book.gameObject);
        Host.Run(0.5f);
        // Toggled on, the book button shows the coursebook sprite and the matching bubble text.
        Assert.True(book.isToggleOn());
        Assert.Same(book.courseBook, book.buttonImage.sprite);
        Assert.Equal("Coursebook", book.InfoBubble.transform.GetChild(0).GetComponent<TMP_Text>().text);
        // Unlike the home button, which greys, this button is hidden entirely when turned off.
        book.TurnOffButton();
        Assert.False(book.gameObject.activeSelf);
        book.ActivateOrDeactivateButton(); // on again
        Assert.True(book.gameObject.activeSelf);

        // The following components are added to bare rects under the game canvas, so they run with
        // their default settings.
        var extras = Host.Rect("Extras", gm.GameCanvas.transform);
        var bubble = Host.Add<AudioPlayerInfoBubble>("Speaker", extras);
        // The bubble is shown only when this flag is set and a bubble object is assigned before
        // the hover.
        bubble.shouldShowInfo = true;
        bubble.infoBubble = Host.Rect("Bubble", bubble.transform).gameObject;
        Pointer.Enter(bubble.gameObject);
        Host.Run(0.8f);
        Assert.True(bubble.infoBubble.activeSelf);
        Pointer.Exit(bubble.gameObject);
        // No time runs before this check, so leaving hides the bubble at once.
        Assert.False(bubble.infoBubble.activeSelf);

        var bouncing = Host.Add<BasicButtonAnimation>("Bouncing", extras);
        Host.Run(1.6f);
        Assert.Equal(1.2f, bouncing.transform.localScale.x, 2); // it grows and shrinks until hovered
        Pointer.Enter(bouncing.gameObject);
        Host.Run(1);
        // Once hovered, the button holds its 1.2 scale instead of shrinking back.
        Assert.Equal(1.2f, bouncing.transform.localScale.x, 2);

        var independent = Host.Add<IndependantButton>("Independent", extras);
        Pointer.Enter(independent.gameObject);
        Host.Run(0.3f);
        // Hovering grows the button to 1.1 within 0.3 s; a click returns it to 1.
        Assert.Equal(1.1f, independent.transform.localScale.x, 2);
        Pointer.Click(independent.gameObject);
        Host.Run(0.3f);
        Assert.Equal(1, independent.transform.localScale.x, 2);

        var picture = Host.Add<ImageButtonInteraction>("Picture", extras);
        // This call sets the scale at once, 1.2 for true and 1 for false.
        picture.ImageButtonAnimation(true);
        Assert.Equal(1.2f, picture.transform.localScale.x, 2);
        picture.ImageButtonAnimation(false);
        Assert.Equal(1, picture.transform.localScale.x, 2);
        Assert.Empty(Debug.exceptions);
    }
}
