/*
 * Drives the pop-up windows through GameMaster the way the toolbar would, and checks the visible
 * window, canvases and toolbar buttons after each step. Toggle opens or closes a pop-up by id. The
 * assertions show ids 0, 2, 3, 4 and 5 as Show More, word list, grammar, video and captions, and
 * the inline notes treat 1 as the word search. Tests start on a page built in Pages and advance
 * time with Host.Run or Engine.Step. All five tests end by asserting that Debug.exceptions is
 * empty, so a logged exception fails a test even when its other asserts pass.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PopUpTests
{
    /// <summary>
    /// The pop-up buttons come after the first eight interaction buttons, so id 0 uses
    /// InteractionButtons[8] and id 5 uses InteractionButtons[13]. The button press is paired with
    /// the matching ShowAndHidePopUpPanels call.
    /// </summary>
    static void Toggle(GameMaster gm, int id) => Host.Click(gm.InteractionButtons[8 + id], () => gm.ShowAndHidePopUpPanels(id));

    [Fact]
    public void EachPopUpOpensAloneClosesAndBuildsItsContentOncePerPage()
    {
        var gm = Pages.StartOn(Pages.LinksPage);
        var sound = gm.soundManager;
        // Playing for one second first moves the page audio past 0.9 s. The word-list step later
        // checks that this position was kept when the audio paused.
        Host.Click(gm.playButton, gm.PlayButtonPressed);
        Host.Run(1);

        Toggle(gm, 0);
        Assert.Equal(VisibleWindows.ShowMore, gm.VisibleWindow);
        // Show More covers the page: its canvas is enabled and the game canvas is disabled.
        Assert.True(gm.PopUpCanvases[0].enabled);
        Assert.False(gm.GameCanvas.enabled);
        // The two children are the pictures the Links setup added to showMore. The first is kept
        // so the test can show later that reopening reuses it.
        var pictures = gm.PopUpCanvases[0].GetComponent<ShowMoreManager>().contentContainer;
        Assert.Equal(2, pictures.childCount);
        var firstPicture = pictures.GetChild(0);

        Toggle(gm, 2); // the word list: the page audio pauses, play and stop are off
        Assert.Equal(VisibleWindows.WordList, gm.VisibleWindow);
        // Opening a second pop-up closes the first: Show More's canvas, its isCanvasOpen entry and
        // its toolbar toggle all turn off.
        Assert.False(gm.PopUpCanvases[0].enabled);
        Assert.False(gm.isCanvasOpen[0]);
        Assert.False(gm.showMoreButton.GetComponent<MyUIToggle>().isToggleOn());
        Assert.False(sound.audioSource.isPlaying);
        // The audio is paused, not stopped, so its time stays past the second of play.
        Assert.True(sound.audioSource.time > 0.9f);
        Assert.False(gm.playButton.GetComponent<IInteractiveButton>().isActive());

        Toggle(gm, 3);
        var grammar = gm.PopUpCanvases[3].GetComponent<GrammarReferenceManager>();
        // Grammar opens on the English picture. After SwitchLanguage, one frame step is needed
        // before the Greek picture replaces it.
        Assert.Equal("grammar in English", grammar.contentContainer.GetChild(0).GetComponent<Image>().sprite.name);
        grammar.SwitchLanguage();
        Engine.Step(Host.Frame);
        Assert.Equal("grammar in Greek", grammar.contentContainer.GetChild(0).GetComponent<Image>().sprite.name);

        Toggle(gm, 5); // the listening script, fitted to its scroll area, over the page
        Assert.Equal(VisibleWindows.Captions, gm.VisibleWindow);
        // Unlike Show More, the captions window leaves the game canvas enabled. Its script image
        // is sized to 1000 by 1000 to fit its scroll area.
        Assert.True(gm.GameCanvas.enabled);
        var script = gm.PopUpCanvases[5].GetComponent<CaptionsManager>().scriptImage;
        Assert.Equal("listening script", script.sprite.name);
        Assert.Equal(new Vector2(1000, 1000), script.rectTransform.sizeDelta);
        Toggle(gm, 5);
        // Toggling the open pop-up again closes it, returns the view to Module, and turns the play
        // button back on.
        Assert.Equal(VisibleWindows.Module, gm.VisibleWindow);
        Assert.False(gm.PopUpCanvases[5].enabled);
        Assert.True(gm.playButton.GetComponent<IInteractiveButton>().isActive());

        Toggle(gm, 0); // opened again on the same page: the same content
        // The first child is the same Transform as before, which shows the Show More content was
        // not rebuilt on the second open.
        Assert.Same(firstPicture, pictures.GetChild(0));
        gm.LoadSceneByPath(Host.Page4); // left open: the new page starts with every pop-up closed
        Host.WaitForPage(gm);
        // Loading a new page while Show More is open still leaves all isCanvasLoaded and
        // isCanvasOpen entries false and the Show More toggle off.
        Assert.All(gm.isCanvasLoaded, loaded => Assert.False(loaded));
        Assert.All(gm.isCanvasOpen, open => Assert.False(open));
        Assert.False(gm.showMoreButton.GetComponent<MyUIToggle>().isToggleOn());
        // Page4 has no Show More, grammar or video content, so those three buttons are inactive.
        // The word search button stays active.
        foreach (var nothingHere in new[] { gm.showMoreButton, gm.grammarReferenceButton, gm.showVideoButton }) // this page has none
            Assert.False(nothingHere.GetComponent<IInteractiveButton>().isActive());
        Assert.True(gm.wordSearchButton.GetComponent<IInteractiveButton>().isActive());
        gm.LoadSceneByPath(Pages.WGPage4); // its page turns the word list off
        Host.WaitForPage(gm);
        // The disableWordList flag set in the WG page setup shows up here as an inactive word
        // search button.
        Assert.False(gm.wordSearchButton.GetComponent<IInteractiveButton>().isActive());
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void APageWithoutSoundOrLinksOpensAndClosesItsPopUpsAndUpStaysOnIt()
    {
        // These two pages are built here rather than in Pages. The poster gets Show More content
        // but no sound, and the sticker gets neither links nor sound.
        const string quiet = "Assets/Scenes/JA/Coursebook/Lesson 1 - Hello/Extras/Poster.unity";
        const string bare = "Assets/Scenes/JA/Coursebook/Lesson 1 - Hello/Extras/Sticker.unity";
        PageManager Silent(string path, params System.Type[] parts) // its module has no SAMaster
        {
            // Silent replaces the page's module with a new one that holds only the listed
            // component types.
            var page = Host.Page(path, Modules.NoneSelected, false);
            Object.Destroy(page.ModuleOfTask);
            // This reads the parent from the module that was just passed to Destroy, which relies
            // on Object.Destroy taking effect later rather than immediately.
            page.ModuleOfTask = Host.Make("Module", page.ModuleOfTask.transform.parent, parts);
            return page;
        }
        void Poster()
        {
            var page = Silent(quiet, typeof(RectTransform), typeof(BlankLogic), typeof(ShowMoreGrammarReferenceVideoLinks));
            var links = page.ModuleOfTask.GetComponent<ShowMoreGrammarReferenceVideoLinks>();
            // The poster's links component is given the page's own scroll bar and scroll area from
            // the PageManager.
            links.GameCanvasScrollBar = page.GameCanvasScrollBar; links.ScrollAreaRect = page.ScrollAreaRect;
            links.showMore.Add(Host.Picture("poster"));
        }
        // Starts with only these two setups passed in, waits for the first page, and then loads
        // the poster page explicitly.
        var gm = Host.Start((quiet, Poster), (bare, () => Silent(bare, typeof(RectTransform), typeof(BlankLogic))));
        Host.WaitForPage(gm);
        gm.LoadSceneByPath(quiet);
        Host.WaitForPage(gm);
        // The cast to object makes this check test for a true null rather than going through
        // UnityEngine.Object's overloaded equality.
        Assert.Null((object)gm.soundManager);
        Toggle(gm, 0); // Show More on a page with no sound
        Assert.Equal(VisibleWindows.ShowMore, gm.VisibleWindow);
        // With no sound manager on the page, the play button stays inactive while Show More is
        // open.
        Assert.False(gm.playButton.GetComponent<IInteractiveButton>().isActive());
        Toggle(gm, 0);
        Assert.Equal(VisibleWindows.Module, gm.VisibleWindow);
        gm.GoUp(); // no page above this one: it stays, and the toolbar still navigates
        Host.Run(1);
        // One second after GoUp, loading reports complete and the loaded module path is still the
        // poster's.
        Assert.True(gm.LoadingPageComplete);
        Assert.Equal(quiet, BookNavigation.LoadedModulePath);

        gm.LoadSceneByPath(bare);
        Host.WaitForPage(gm);
        // The sticker's module has no links component, so moduleLinks is null. The same object
        // cast avoids Unity's equality overload.
        Assert.Null((object)gm.moduleLinks);
        Toggle(gm, 1); // the word search opens and closes on a page without links
        Toggle(gm, 1);
        Assert.Equal(VisibleWindows.Module, gm.VisibleWindow);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheWordListPlaysWordsShowsPicturesAndShowsAndHidesEachLanguage()
    {
        // The lesson index loads the word list asset named after the lesson. That list gives six
        // entries, with apple second.
        var gm = Pages.StartOn(Host.LessonIndex);
        var manager = gm.PopUpCanvases[2].GetComponent<WordListManager>();
        Assert.Equal("Lesson 1 - Hello", manager.LoadedTextAsset.name);
        Assert.True(gm.wordListButton.GetComponent<IInteractiveButton>().isActive());
        Toggle(gm, 2);
        var words = manager.contentContainer.Cast<Transform>().Select(t => t.GetComponent<WordListComponent>()).ToList();
        Assert.Equal(6, words.Count);
        var apple = words[1];
        Assert.Equal("apple", apple.EnglishText.text);
        Assert.Equal("μήλο", apple.GreekText.text);
        // The Greek word starts hidden by a fully transparent colour rather than by disabling its
        // object.
        Assert.Equal(Color.clear, apple.GreekText.color);

        // Pressing the Speaker child plays that word's 0.8 s clip through the manager's
        // AudioSource.
        Host.Press(apple.transform.Find("Speaker").gameObject);
        Assert.True(manager.audioSource.isPlaying);
        Assert.Equal("apple", manager.audioSource.clip.name);
        Assert.Equal(0.8f, manager.audioSource.clip.length, 3);
        Host.Press(apple.pictureButton);
        Assert.True(manager.picture.gameObject.activeSelf);
        Assert.Equal("apple", manager.picture.sprite.name);
        // The picture opens at its button's position with the word's glow on. A second press on
        // the same button hides it and sets lastPhotoUsed back to -1.
        Assert.Equal(apple.pictureButton.transform.position, manager.picture.transform.position);
        Assert.True(apple.PictureGlow.enabled);
        Host.Press(apple.pictureButton);
        Assert.False(manager.picture.gameObject.activeSelf);
        Assert.Equal(-1, manager.lastPhotoUsed);

        // ButtonClick(true) flips the English text's alpha between 0 and 1. ButtonClick(false)
        // turns the Greek text black and leaves the word's own sound playing.
        apple.ButtonClick(true);
        Assert.Equal(0, apple.EnglishText.alpha);
        apple.ButtonClick(true);
        Assert.Equal(1, apple.EnglishText.alpha);
        apple.ButtonClick(false);
        Assert.Equal(Color.black, apple.GreekText.color);
        Assert.True(manager.audioSource.isPlaying); // its own sound plays on

        // A picture is shown and a sound is playing here, so the next step can check that another
        // word's button clears both.
        Host.Press(apple.pictureButton);
        words[3].ButtonClick(false); // another word's button hides the picture and stops the sound
        Assert.False(manager.picture.gameObject.activeSelf);
        Assert.False(manager.audioSource.isPlaying);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheWordSearchListsALetterSelectsAndSpeaksAWordScrollsAndResets()
    {
        // Page4's word search opens on the tab listing 'ant' and 'apple', and its first child
        // shows the OrangeFrame sprite.
        var gm = Pages.StartOn(Host.Page4);
        Toggle(gm, 1);
        var search = gm.wordSearchManager;
        string[] Listed() => search.listContainer.Cast<Transform>().Select(t => t.GetComponent<WordSearchComponent>().myTextBlock.text).ToArray();
        Assert.Equal(new[] { "ant", "apple" }, Listed());
        Assert.Same(search.OrangeFrame, search.transform.GetChild(0).GetComponent<Image>().sprite);

        // The B letter is reached from the reset tab through child 0 of child 0 and is then found
        // by name. Pressing it replaces the list with the B words.
        Host.Press(search.TheTabthatWeResetTo.transform.GetChild(0).GetChild(0).Find("B").gameObject);
        Assert.Equal(new[] { "bag", "boy" }, Listed());
        var boy = search.listContainer.GetChild(1).gameObject;
        var text = boy.GetComponent<WordSearchComponent>().myTextBlock;
        Pointer.Enter(boy);
        Assert.Equal(FontStyles.Underline, text.fontStyle);
        Pointer.Exit(boy);
        Assert.Equal(FontStyles.Normal, text.fontStyle);
        // No word has been selected yet, so there is no audio path.
        Assert.Null(search.ReturnAudioPath());
        Pointer.Down(boy);
        Assert.Equal("αγόρι", search.translationText.text);
        // Pressing a word shows its translation and colours its text with selectedColour.
        Assert.Equal(search.selectedColour, text.color);

        var speaker = search.GetComponentInChildren<WordSearchSpeaker>();
        speaker.SpeakerClicked();
        // The speaker plays the selected word. One second later it has stopped, because the clip
        // is shorter than that.
        Assert.True(speaker.audioSource.isPlaying);
        Host.Run(1);
        Assert.False(speaker.audioSource.isPlaying); // the word is 0.8 s long

        var list = search.GetComponentInChildren<WordSearchVerticalScroll>().gameObject;
        Pointer.Scroll(list, Vector2.down);
        Pointer.Scroll(list, Vector2.down);
        // Each scroll step moves the scrollbar 0.01 from the top value of 1. Two steps down give
        // 0.98 and one step back up gives 0.99, checked to three decimal places.
        Assert.Equal(0.98f, search.listScrollbar.value, 3);
        Pointer.Scroll(list, Vector2.up);
        Assert.Equal(0.99f, search.listScrollbar.value, 3);

        // Another tab is selected first so the reset has something to undo. One frame is stepped
        // before the checks.
        search.TheTabthatWeResetTo.TheOtherTabs[0].TabPressed();
        gm.ResetWordSearch();
        Engine.Step(Host.Frame);
        Assert.True(search.TheTabthatWeResetTo.isSelected);
        Assert.Equal(new[] { "ant", "apple" }, Listed());
        Assert.Equal("", search.translationText.text);
        Assert.Equal(Vector3.one, search.listContainer.GetChild(0).localScale); // shown at once, without growing in
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheVideoWindowPlaysPausesSeeksStopsAndFollowsItsCaptions()
    {
        var gm = Pages.StartOn(Pages.LinksPage);
        var video = gm.showVideoManager;
        var player = video.videoPlayer;
        Toggle(gm, 4);
        Assert.Equal(VisibleWindows.Video, gm.VisibleWindow);
        // Opening the video sets CaptionsInfo to 'Subtitles' and splits captionsTXT into its three
        // lines.
        Assert.Equal("Subtitles", gm.CaptionsInfo.text);
        Assert.Equal(3, video.AllLines.Length);
        Host.Run(1);
        Assert.True(player.isPlaying);
        Assert.Equal("Hello" + System.Environment.NewLine + "everyone", video.captions.text);
        Host.Run(5.5f);
        Assert.Equal("Red and blue", video.captions.text);
        // About 6.5 s in, the clock shows 06, and the slider shows 6.5 / 30 ≈ 0.22, which is 0.2
        // at one decimal place.
        Assert.Equal("06", video.displaySeconds.text);
        Assert.Equal(0.2f, video.slider.value, 1);

        video.ScreenClicked(); // a click on the screen pauses
        double paused = player.time;
        Host.Run(1);
        Assert.False(player.isPlaying);
        // While paused, a further second passes without the time moving, checked to three places.
        Assert.Equal(paused, player.time, 3);
        video.ScreenClicked(); // and plays again
        // Seven more seconds take the video to about 13.5 s, past the 0:12 caption.
        Host.Run(7);
        Assert.Equal("Goodbye", video.captions.text); // the last caption shows

        video.PointerDownOnSlider(); // dragging the handle back
        // Dragging to 0.25 of the 30 s video lands on 7.5 s. That lies between the 0:05 and 0:12
        // captions, so 'Red and blue' shows again.
        video.slider.value = 0.25f;
        video.SliderDragged();
        video.PointerUpOnSlider();
        Host.Run(0.5f);
        Assert.Equal(7.5, player.time, 0);
        Assert.Equal("Red and blue", video.captions.text);

        Input.mousePosition = video.slider.transform.TransformPoint(new Vector3(450, 0, 0)); // a click three quarters along the track
        video.SliderBackgroundPointerDown();
        Host.Run(0.5f);
        Assert.Equal(23, player.time, 0);

        // Stop resets the time to zero, clears the caption and sets the clock back to 00.
        Host.Click(gm.stopButton, gm.StopButtonPressed);
        Assert.False(player.isPlaying);
        Assert.Equal(0, player.time);
        Assert.Equal("", video.captions.text);
        Assert.Equal("00", video.displayMinutes.text);

        Host.Click(gm.playButton, gm.PlayButtonPressed);
        Host.Run(31); // to the end: stopped once, the slider back at the start
        // After 31 s of play the 30 s video has run out. The slider is back at 0 and play is
        // available again.
        Assert.False(player.isPlaying);
        Assert.Equal(0, video.slider.value);
        Assert.True(gm.playButton.GetComponent<IInteractiveButton>().isActive());

        ((RectTransform)video.transform.parent).sizeDelta = new Vector2(1060, 900); // the window is resized
        // Resizing the parent to 1060 by 900 refits the screen to 1000 wide and about 556 high,
        // checked to one decimal place.
        Assert.Equal(1000, video.videoScreen.sizeDelta.x, 1);
        Assert.Equal(556, video.videoScreen.sizeDelta.y, 1);
        Assert.Empty(Debug.exceptions);
    }
}
