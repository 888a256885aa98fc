/*
 * Exercises the reading modules built by ReadingPages, driving each one through GameMaster or its
 * own component methods. Time advances with Host.Run or Engine.Step. Listen-and-read progress is
 * checked through the blue markup that the current section gains in its line's text. The tests
 * check timings against the clip lengths and marker times set up in ReadingPages, so changing
 * those numbers there means changing the expected values here.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ReadingTests
{
    /// <summary>
    /// A section counts as current when exactly those words are wrapped in a blue color tag within
    /// the line's text.
    /// </summary>
    static bool Coloured(ClickableText line, string words) => line.myText.text.Contains("<color=blue>" + words + "</color>");

    [Fact]
    public void ListenAndReadPlaysPausesStopsPlaysParagraphsAndTappedLines()
    {
        var gm = ReadingPages.StartOn(ReadingPages.ListenAndRead);
        var logic = Pages.Find<ListenAndReadLogic>();
        var source = logic.audioSource;
        var first = logic.clickableSections[0].script[0];
        var second = logic.clickableSections[2].script[0];
        var content = (RectTransform)logic.contentContainer;

        Host.Click(gm.playButton, gm.PlayButtonPressed); // play all
        Host.Run(0.5f);
        // At 0.5 s the intro is still playing, so no line carries any colour markup.
        Assert.DoesNotContain("<color", first.myText.text); // the intro
        Host.Run(1.5f);
        Assert.True(source.isPlaying);
        Assert.True(Coloured(first, "Hello, I am Tom."));
        Host.Run(3); // 5 s: the second section
        Assert.True(Coloured(first, "I live in London."));
        Assert.False(Coloured(first, "Hello, I am Tom."));
        Host.Run(3); // 8 s: the third section, far down: the text scrolls to it
        Assert.True(Coloured(second, "I like football."));
        // A y above 300 shows that the 800-high content moved far enough up to bring the line at
        // -400 into the 300-high window.
        Assert.True(content.anchoredPosition.y > 300);

        Host.Click(gm.playButton, gm.PauseButtonPressed);
        float pausedAt = source.time;
        Host.Run(1);
        Assert.False(source.isPlaying);
        Host.Click(gm.playButton, gm.PlayButtonPressed); // resumes where it stopped
        Host.Run(0.5f);
        // Resuming continues from the paused time, so 0.5 s later the time is within 0.3 to 0.7 s
        // of pausedAt.
        Assert.InRange(source.time, pausedAt + 0.3f, pausedAt + 0.7f);
        Assert.True(Coloured(second, "I like football."));

        var bar = gm.audioProgressBar.GetComponent<AudioProgressBar>();
        bar.PointerDownOnSlider(); // a seek past the last marker finds the last section
        // 11/12 of the 12 s clip is 11 s, which lies beyond the 10 s marker.
        bar.slider.value = 11 / 12f;
        bar.PointerUpOnSlider();
        Host.Run(0.2f);
        Assert.Empty(Debug.exceptions);

        Host.Click(gm.stopButton, gm.StopButtonPressed);
        Host.Run(0.5f);
        Assert.False(source.isPlaying);
        Assert.Equal(0, source.time);
        Assert.False(second.myText.text.Contains("<color"));
        Assert.Equal(0, content.anchoredPosition.y, 1); // back to the top

        var paragraph1 = GameObject.Find("Paragraph 1").GetComponent<ListenAndReadParagraphButton>();
        var paragraph3 = GameObject.Find("Paragraph 3").GetComponent<ListenAndReadParagraphButton>();
        paragraph1.ParagraphButtonPressed();
        Host.Run(1);
        Assert.True(source.isPlaying);
        // A start at 0.9 s plus one second of play puts the time near 1.9 s, inside the first
        // section.
        Assert.InRange(source.time, 1.8f, 2.0f);
        Assert.True(Coloured(first, "Hello, I am Tom."));
        Assert.Same(paragraph1.Orange, paragraph1.GetComponent<Image>().sprite);
        paragraph3.ParagraphButtonPressed(); // another paragraph switches; it starts on its own marker
        Host.Run(1);
        // Paragraph 3 starts on its 7 s marker, so a second later the time is near 8 s, and
        // Paragraph 1 has gone back to its Blue sprite.
        Assert.InRange(source.time, 7.9f, 8.1f);
        Assert.True(Coloured(second, "I like football."));
        Assert.Same(paragraph1.Blue, paragraph1.GetComponent<Image>().sprite);
        Assert.True(content.anchoredPosition.y > 300); // its place in the text
        paragraph3.ParagraphButtonPressed(); // the same button again stops it
        Assert.False(source.isPlaying);
        Assert.Same(paragraph3.Blue, paragraph3.GetComponent<Image>().sprite);

        paragraph1.ParagraphButtonPressed();
        Host.Run(4); // it ends after its section
        Assert.False(source.isPlaying);
        // Once the paragraph's section is over, play stops and play-all mode stays off.
        Assert.False(logic.isPlayAllOn);

        // a tap on "I live in London." (characters from 17 on the first line) plays just that section
        Input.mousePosition = first.myText.transform.TransformPoint(new Vector3(-400 + 18.5f * 18, 30, 0));
        // In the text's local space x is -400 + 18.5 × 18 = -67, which is 333 units in from the
        // left edge of the 800-wide text. Taking each character as 18 units wide, that is the
        // middle of character 18, inside 'I live in London.'.
        first.CallTheLogic();
        Host.Run(0.5f);
        Assert.True(source.isPlaying);
        // The tapped section runs from 4 to 7 s. Half a second in, the time is about 4.5 s; three
        // seconds later play has stopped and the colour is gone.
        Assert.InRange(source.time, 4.4f, 4.6f);
        Assert.True(Coloured(first, "I live in London."));
        Host.Run(3);
        Assert.False(source.isPlaying);
        Assert.False(first.myText.text.Contains("<color"));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheStoryPlaysFrameByFrameWithItsColouredTextAndTheStripSteps()
    {
        var gm = ReadingPages.StartOn(ReadingPages.Karaoke);
        var story = Pages.Find<StoryKaraokeLogic>();
        var strip = story.sceneFrameMovement;
        var source = strip.audioSource;
        var said = strip.filmFrameDetails[0].SpeachBubbles[0].GetComponentInChildren<TMP_Text>();
        // An effectFactor of 1 marks a frame that has not yet been reached.
        Assert.Equal(1, strip.filmFrameDetails[1].Images[0].GetComponent<Coffee.UIEffects.UIEffect>().effectFactor); // the frames ahead are grey
        Assert.Equal(1, strip.filmFrameDetails[3].Images[0].GetComponent<Coffee.UIEffects.UIEffect>().effectFactor); // after a picture-only frame too
        // Frame 3's play button is hidden until the strip reaches it.
        Assert.False(strip.filmFrameDetails[3].SinglePlayButton.gameObject.activeSelf);

        story.PlayAllTracks();
        // Starting play-all switches the fake play button to the stop sprite and hides the arrow
        // pad, so the strip cannot be stepped by hand meanwhile.
        Assert.Same(story.stop, story.FAKEPLAYBUTTON.GetComponent<Image>().sprite);
        Assert.False(story.arrowPad.activeSelf);
        Host.Run(0.5f);
        Assert.Equal("Frame 0", source.clip.name);
        Host.Run(1);
        // 1.5 s into frame 0's clip the first trigger has passed; one second later the second
        // trigger has passed too.
        Assert.Equal("<color=red>Look</color> at me!", said.text);
        Host.Run(1);
        Assert.Equal("<color=red>Look at me!</color>", said.text);
        Host.Run(2.5f); // the clip ended: the strip moves on to frame 1 and plays it
        Assert.Equal(1, strip.position);
        Assert.Equal("Frame 1", source.clip.name);
        Assert.True(source.isPlaying);
        // At position 1 the strip sits one 600-unit frame to the left.
        Assert.Equal(-600, strip.transform.localPosition.x, 1);

        story.PlayAllTracks(); // stopped part way: back to the start
        Assert.False(source.isPlaying);
        Host.Run(1);
        Assert.Equal(0, strip.position);
        Assert.True(story.arrowPad.activeSelf);
        Assert.Same(story.play, story.FAKEPLAYBUTTON.GetComponent<Image>().sprite);

        // MoveOne(1) steps one frame. After 1.5 s the strip is at frame 1, its play button is
        // shown and its picture has lost the grey effect.
        strip.MoveOne(1); // the strip's arrows
        Host.Run(1.5f);
        Assert.Equal(1, strip.position);
        Assert.True(strip.filmFrameDetails[1].SinglePlayButton.gameObject.activeSelf);
        Assert.Equal(0, strip.filmFrameDetails[1].Images[0].GetComponent<Coffee.UIEffects.UIEffect>().effectFactor, 2);
        strip.MoveOne(1); // the picture-only frame
        strip.MoveOne(1);
        strip.MoveOne(1); // past the last frame: nothing
        Host.Run(1.5f);
        Assert.Equal(3, strip.position);
        // BackToTheStart returns true when it has somewhere to move, and false when the strip is
        // already at position 0.
        Assert.True(strip.BackToTheStart());
        Host.Run(1.5f);
        Assert.Equal(0, strip.position);
        Assert.Equal(0, strip.transform.localPosition.x, 1);
        Assert.False(strip.BackToTheStart()); // already there
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void NameItListsNoMicrophoneShowsNamesAndCountsDown()
    {
        var gm = ReadingPages.StartOn(ReadingPages.NameIt);
        var manager = Pages.Find<NameItManager>();
        // The asserts expect no microphone to be found: a red warning and an empty list of
        // microphones.
        Assert.Equal("no Microphone Connected!", manager.MicrophoneConnected.text);
        Assert.Equal(Color.red, manager.MicrophoneConnected.color);
        Assert.Equal("", manager.listOfMicsText.text);
        Assert.Equal(SystemInfo.operatingSystem, manager.OSVersionText.text);
        Assert.Equal("Objects left 3", manager.ObjectsLeftText.text);
        var ball = GameObject.Find("ball");
        // Pointer.Mouse sends the named mouse message to the object. Hovering shows the object's
        // name and leaving clears it.
        Pointer.Mouse(ball, "OnMouseOver");
        Assert.Equal("ball", manager.ObjectTextLabel.text);
        Pointer.Mouse(ball, "OnMouseExit");
        Assert.Equal("", manager.ObjectTextLabel.text);
        Pointer.Mouse(ball, "OnMouseDown");
        Pointer.Mouse(ball, "OnMouseDown"); // found once
        Assert.Equal("Objects left 2", manager.ObjectsLeftText.text);
        Pointer.Mouse(GameObject.Find("cat"), "OnMouseDown");
        // Each distinct object found lowers the count by one, from 3 down to 1 after ball and cat.
        Assert.Equal("Objects left 1", manager.ObjectsLeftText.text);
    }

    [Fact]
    public void TheArrowPointsWhileTheNarrationPlaysTheSongLightsItsObjectsAndTheToucanCalls()
    {
        var gm = ReadingPages.StartOn(ReadingPages.Song);
        var arrow = Pages.Find<ArrowPointingController>().ArrowC;
        var home = ((RectTransform)arrow.transform).anchoredPosition;
        var target = GameObject.Find("Octopus").transform;
        Pages.Find<ArrowPointingController>().PlayAllPressed(); // the page's sound plays
        Assert.True(gm.soundManager.audioSource.isPlaying);
        // GoToTarget sends the arrow to the octopus, and it arrives within one unit after about a
        // second.
        arrow.GoToTarget(target);
        Host.Run(1.05f);
        Assert.True(Vector3.Distance(target.position, arrow.transform.position) < 1);
        Host.Run(0.6f); // it bounces beside the target
        // While bouncing, the arrow stays between about 1 and 22 units to the left of the target.
        Assert.InRange(arrow.transform.position.x, target.position.x - 22.01f, target.position.x - 1);
        Host.Run(50); // the narration ends: home
        Assert.Equal(home, ((RectTransform)arrow.transform).anchoredPosition);

        var glow = Pages.Find<SpecialGlowOctapusAndOranges>();
        var song = glow.GetComponent<AudioSource>();
        song.Play();
        // Glow timing follows the glow's own AudioSource. At 32 s glow 1 lights, 1.5 s later it is
        // off, and at about 35.6 s glow 2 is on.
        song.time = 32;
        Host.Run(0.1f);
        Assert.True(glow.glowImages[1].enabled);
        Host.Run(1.5f);
        Assert.False(glow.glowImages[1].enabled);
        Host.Run(2);
        Assert.True(glow.glowImages[2].enabled);
        song.time = 41.5f;
        Host.Run(0.1f);
        // At 41.5 s glows 0 and 3 are both lit.
        Assert.True(glow.glowImages[0].enabled && glow.glowImages[3].enabled);
        song.Stop();
        song.Play(); // played again from the start: the glows show again
        Host.Run(0.1f);
        song.time = 32;
        Host.Run(0.1f);
        Assert.True(glow.glowImages[1].enabled);

        var toucan = Pages.Find<ToucanBird>();
        bool called = false;
        // Steps up to 240 single frames and stops as soon as the toucan shows its calling sprite.
        for (int i = 0; i < 8 * 30 && !called; i++) { Engine.Step(Host.Frame); called = toucan.GetComponent<Image>().sprite == toucan.birdopen; }
        Assert.True(called); // within 6 to 7 s of the last call
        Assert.True(toucan.GetComponent<AudioSource>().isPlaying);
        Host.Run(1);
        // One second after calling, the toucan is back to its normal sprite.
        Assert.Same(toucan.birdNormal, toucan.GetComponent<Image>().sprite);
        Assert.Empty(Debug.exceptions);
    }
}
