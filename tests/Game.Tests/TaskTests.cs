/*
 * Drives each page that TaskPages builds the way a pupil would, by presses, pointer clicks, Check
 * and Show All toggles, page loads and runs of time, and asserts the resulting sprites, colours,
 * links and active states. Check and Show All act as toggles: a second click undoes the first, and
 * the tests check that released answers give back the pupil's own work. Several tests move through
 * more than one page with LoadSceneByPath and WaitForPage, and most end by asserting that
 * Debug.exceptions stayed empty.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// The lookup is by name only, so these names must match the ones TaskPages gives its objects.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    [Fact]
    public void ColouringPaintsChecksCelebratesOnceAndShowsTheAnswers()
    {
        var gm = TaskPages.StartOn(TaskPages.Colouring);
        var logic = Pages.Find<ColorInLogic>();
        Image Area(int i) => logic.coloringObjects[i];
        // Nothing is painted yet, so Check starts inactive.
        Assert.False(gm.checkButton.GetComponent<IInteractiveButton>().isActive());

        // Pressing a pot both takes its colour and puts the brush in the hand, and the Brush
        // button shows the selected sprite.
        Host.Press(Find("Pot 0")); // red: the brush takes it
        Assert.True(CursorControllerStatic.isCursorBrush);
        Assert.Equal(Color.red, Find("Tip").GetComponent<Image>().color);
        Assert.Same(Find("Brush button").GetComponent<Image>().sprite, logic.inTaskCursorController.selectedSprite);
        // The pot is released before the area is pressed, as a pointer release would come between
        // the two presses.
        Pointer.Up(Find("Pot 0"));
        Host.Press(Area(0).gameObject);
        Assert.Equal(Color.red, Area(0).color);
        Assert.True(gm.checkButton.GetComponent<IInteractiveButton>().isActive());
        Assert.False(Find("Picture").GetComponent<Image>().raycastTarget); // not for colouring while the brush is held
        Pointer.Click(Find("Pointer button")); // the pointer back in the hand: the picture takes clicks again
        Assert.False(CursorControllerStatic.isCursorBrush);
        Assert.True(Find("Picture").GetComponent<Image>().raycastTarget);
        Pointer.Click(Find("Brush button"));
        Assert.True(CursorControllerStatic.isCursorBrush);
        Assert.False(Find("Picture").GetComponent<Image>().raycastTarget);
        // Pot 1 is green, so Area 1 is right while Area 2, whose answer is blue, is now wrong.
        Host.Press(Find("Pot 1"));
        Host.Press(Area(1).gameObject);
        Host.Press(Area(2).gameObject); // green where blue belongs
        // 1.5 seconds pass first so that the blob found below can only come from this movement;
        // two mouse positions 0.1 s apart move the brush.
        Host.Run(1.5f); // earlier blobs have dried away
        Input.mousePosition = new Vector3(50, 40); Host.Run(0.1f);
        Input.mousePosition = new Vector3(100, 60); Host.Run(0.1f); // the moving brush throws a blob of its colour
        Assert.Contains(Find("Blobs").transform.Cast<Transform>(), blob => blob.GetComponent<Image>().color.g > 0.99f && blob.GetComponent<Image>().color.r < 0.01f);

        var sound = logic.GetComponent<AudioSource>();
        // One wrong area: the check plays a sound and does not celebrate.
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.True(sound.isPlaying);
        Assert.False(logic.haveWeCelebrated);
        // The second click releases the check so painting can go on; 1.5 s then pass before the
        // repaint.
        Host.Click(gm.checkButton, () => gm.Check());
        Host.Run(1.5f);
        Host.Press(Find("Pot 2"));
        Host.Press(Area(2).gameObject);
        Host.Click(gm.checkButton, () => gm.Check()); // all right: it celebrates
        Assert.True(logic.haveWeCelebrated);
        Assert.True(Find("Confetti").activeSelf);

        // Red goes on Area 2 after the celebration, so the restore below must give back this red
        // rather than the answer's blue.
        Host.Press(Find("Pot 0"));
        Host.Press(Area(2).gameObject); // red on the blue area
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Equal(Color.blue, Area(2).color);
        // The first click showed the answers; this second click gives the pupil's colours back to
        // every area.
        Host.Click(gm.showAllButton, gm.ShowAll); // released: the child's colours come back
        Assert.Equal(Color.red, Area(2).color);
        Assert.Equal(Color.green, Area(1).color);

        gm.LoadSceneByPath(TaskPages.FreeColouring);
        Host.WaitForPage(gm);
        // Each loaded page has its own ColorInLogic, so the logic is looked up again after every
        // load.
        logic = Pages.Find<ColorInLogic>();
        Host.Press(Find("Pot 2"));
        Host.Press(Area(0).gameObject); // free colouring: any colour anywhere
        Assert.Equal(Color.blue, Area(0).color);

        gm.LoadSceneByPath(TaskPages.SpecialColouring);
        Host.WaitForPage(gm);
        logic = Pages.Find<ColorInLogic>();
        // Pot i on Area i paints every area its right colour.
        for (int i = 0; i < 3; i++) { Host.Press(Find("Pot " + i)); Host.Press(Area(i).gameObject); }
        Host.Click(gm.checkButton, () => gm.Check()); // a tick on every area, and the celebration
        // Mark 2 belongs to Area 2, so a tick there shows the special check marked the last area
        // right.
        Assert.Same(logic.specialColorCheck.tick, Find("Mark 2").GetComponent<Image>().sprite);
        Assert.True(logic.haveWeCelebrated);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void CrossOffTilesMatchingAndLinesCheckShowAndRestore()
    {
        var gm = TaskPages.StartOn(TaskPages.CrossOff);
        // A word counts as crossed when its first child, the Cross, is active.
        bool Crossed(int i) => Find("Word " + i).transform.GetChild(0).gameObject.activeSelf;
        Host.Press(Find("Word 0"));
        Assert.True(Crossed(0));
        Host.Click(gm.showAllButton, gm.ShowAll);
        // Show All crosses exactly the words flagged shouldBeCrossedOff, 0 and 2, and leaves word
        // 1.
        Assert.True(Crossed(0) && !Crossed(1) && Crossed(2));
        Host.Click(gm.showAllButton, gm.ShowAll);
        // Released, word 0 stays crossed because the pupil crossed it, and word 2 goes back to
        // uncrossed.
        Assert.True(Crossed(0) && !Crossed(2));

        gm.LoadSceneByPath(TaskPages.Tiles);
        Host.WaitForPage(gm);
        var tiles = Pages.Find<ShowLogic>();
        // Tile 2 before Tile 1 is out of order: the face's green falls below 0.5 and item 1 stays
        // hidden.
        Host.Press(Find("Tile 2")); // out of order: it flashes red
        Assert.True(Find("Tile 2").transform.GetChild(1).GetComponent<Image>().color.g < 0.5f);
        Assert.False(tiles.ItemsToShow[1].activeSelf);
        // After one second the face is white again.
        Host.Run(1);
        Assert.Equal(Color.white, Find("Tile 2").transform.GetChild(1).GetComponent<Image>().color);
        Host.Press(Find("Tile 1"));
        Host.Click(gm.showAllButton, gm.ShowAll);
        Host.Click(gm.showAllButton, gm.ShowAll); // released: the pupil's first stage stays
        Assert.True(tiles.ItemsToShow[0].activeSelf);
        Assert.False(tiles.ItemsToShow[2].activeSelf);
        Host.Press(Find("Tile 2"));
        Assert.True(tiles.ItemsToShow[0].activeSelf && tiles.ItemsToShow[1].activeSelf);
        // Tile 3 finishes the order: the task celebrates and the faces stop taking raycasts.
        Host.Press(Find("Tile 3"));
        Assert.True(Find("Confetti").activeSelf);
        Assert.False(Find("Tile 1").transform.GetChild(1).GetComponent<Image>().raycastTarget);
        // While Show All is held the pen shows its orange sprite, and releasing it brings the blue
        // one back.
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(Find("Pen").GetComponent<ShowItButton>().OrangePen, Find("Pen").GetComponent<Image>().sprite);
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(Find("Pen").GetComponent<ShowItButton>().BluePen, Find("Pen").GetComponent<Image>().sprite);
        Host.Press(Find("Pen")); // the pen shows its item alone
        Assert.True(tiles.ItemsToShow[2].activeSelf);

        gm.LoadSceneByPath(TaskPages.Matching);
        Host.WaitForPage(gm);
        var match = Pages.Find<MatchLogic>();
        // One right link out of two, so the check is wrong.
        Host.Press(Find("Sender 0")); Host.Press(Find("Receiver 0"));
        Host.Click(gm.checkButton, () => gm.Check()); // one right link of two: not done
        Host.Run(2);
        Assert.True(match.GetComponent<AudioSource>().isPlaying); // the wrong sound, the longer one
        Host.Click(gm.checkButton, () => gm.Check());
        Host.Run(0.4f);
        // The second link is started from a receiver, and linkedID still ends up on the sender:
        // sender 0 holds 1 and sender 1 holds 0.
        Host.Press(Find("Sender 0")); Host.Press(Find("Receiver 1"));
        Host.Run(0.4f);
        Host.Press(Find("Receiver 0")); Host.Press(Find("Sender 1"));
        Assert.Equal(1, match.Senders[0].linkedID);
        Assert.Equal(0, match.Senders[1].linkedID);
        // A solo check on a wrong link turns its line red, and a second press turns it black
        // again.
        Host.Press(Find("Check 0")); // the solo check of a wrong link
        Assert.Equal(Color.red, match.Senders[0].lineConnected.GetComponent<Image>().color);
        Host.Press(Find("Check 0"));
        Assert.Equal(Color.black, match.Senders[0].lineConnected.GetComponent<Image>().color);
        // Show All links every sender to its own receiver, and releasing it gives back the pupil's
        // crossed links.
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Equal(0, match.Senders[0].linkedID);
        Assert.Equal(1, match.Senders[1].linkedID);
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Equal(1, match.Senders[0].linkedID);
        // A check while links are crossed marks sender 1's line red, and that red survives a Show
        // All press and release.
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Equal(Color.red, match.Senders[1].lineConnected.GetComponent<Image>().color);
        Host.Click(gm.showAllButton, gm.ShowAll);
        Host.Click(gm.showAllButton, gm.ShowAll); // released while checked: the links come back with their marks
        Assert.Equal(Color.red, match.Senders[1].lineConnected.GetComponent<Image>().color);
        Host.Click(gm.checkButton, () => gm.Check());
        Host.Run(0.4f);
        // Both links are made right and each is solo-checked; a right line is coloured (0, 0.8,
        // 0).
        Host.Press(Find("Sender 0")); Host.Press(Find("Receiver 0"));
        Host.Run(0.4f);
        Host.Press(Find("Sender 1")); Host.Press(Find("Receiver 1"));
        Host.Press(Find("Check 0")); Host.Press(Find("Check 1")); // both green: the task celebrates
        Assert.Equal(new Color(0, 0.8f, 0), match.Senders[1].lineConnected.GetComponent<Image>().color);
        Assert.True(Find("Confetti").activeSelf);

        gm.LoadSceneByPath(TaskPages.Lines);
        Host.WaitForPage(gm);
        var lines = Pages.Find<SimpleLineJoiner>();
        // A 0 joins B 1, a wrong link, and B 0 joins A 1, a link started from group B.
        Host.Press(Find("A 0")); Host.Press(Find("B 1"));
        Assert.True(gm.checkButton.GetComponent<IInteractiveButton>().isActive()); // the first join turns Check on
        Host.Press(Find("B 0")); Host.Press(Find("A 1"));
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Equal(Color.red, Find("A 0").GetComponent<SimpleDotLink>().lineConnected.GetComponent<Image>().color);
        Host.Click(gm.checkButton, () => gm.Check());
        Host.Click(gm.showAllButton, gm.ShowAll);
        Host.Run(0.1f);
        // Show All joins A 0 to B 0 through one shared line object, and releasing it joins A 0
        // back to B 1.
        Assert.Same(Find("A 0").GetComponent<SimpleDotLink>().lineConnected, Find("B 0").GetComponent<SimpleDotLink>().lineConnected);
        Host.Click(gm.showAllButton, gm.ShowAll);
        Host.Run(0.1f);
        Assert.Same(Find("A 0").GetComponent<SimpleDotLink>().lineConnected, Find("B 1").GetComponent<SimpleDotLink>().lineConnected);
        // Exactly two lines remain after the show and the restore.
        Assert.Equal(2, lines.linesContainer.childCount);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TicksAndTrueOrFalseSelectCheckShowAndRefuseWhileChecked()
    {
        var gm = TaskPages.StartOn(TaskPages.TickOne);
        Sprite Shown(string name) => Find(name).GetComponent<Image>().sprite;
        var one = Pages.Find<TickTheTrueSentenceLogic>();
        // ButtonClicked is called directly rather than through a press.
        Find("Sentence 0").GetComponent<FourStateTickButtonScr>().ButtonClicked();
        Find("Sentence 1").GetComponent<FourStateTickButtonScr>().ButtonClicked(); // one tick at a time
        Assert.False(one.buttons[0].isSelected);
        Assert.Same(one.buttons[1].selected, Shown("Sentence 1"));
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Same(one.buttons[1].wrong, Shown("Sentence 1"));
        // While checked the click is refused: sentence 2 stays unselected, and after 0.1 s the
        // check button's image holder has moved off x = 0.
        one.buttons[2].ButtonClicked(); // refused while checked: the check button shakes
        Host.Run(0.1f);
        Assert.False(one.buttons[2].isSelected);
        Assert.NotEqual(0, gm.checkButton.GetComponent<MyUIToggle>().myButtonImageHolder.transform.localPosition.x);
        // Releasing the check turns the wrong sprite back into selected.
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Same(one.buttons[1].selected, Shown("Sentence 1"));
        // Show All puts the correct sprite on the true sentence and the default one on the pupil's
        // pick; releasing it brings the pupil's selection back.
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(one.buttons[2].correct, Shown("Sentence 2"));
        Assert.Same(one.buttons[1].defaultIcon, Shown("Sentence 1"));
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(one.buttons[1].selected, Shown("Sentence 1"));

        gm.LoadSceneByPath(TaskPages.TickMany);
        Host.WaitForPage(gm);
        var many = Pages.Find<TickMultipleSentencesComponent>();
        // With nothing ticked, a Show All press and release leaves Check inactive.
        Host.Click(gm.showAllButton, gm.ShowAll);
        Host.Click(gm.showAllButton, gm.ShowAll); // nothing ticked: Check stays off
        Assert.False(gm.checkButton.GetComponent<IInteractiveButton>().isActive());
        // Sentence 0 is true and sentence 1 is not, so one tick is correct and one is wrong.
        many.buttons[0].ButtonClicked(); many.buttons[1].ButtonClicked();
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Same(many.buttons[0].correct, Shown("Sentence 0"));
        Assert.Same(many.buttons[1].wrong, Shown("Sentence 1"));
        many.buttons[2].ButtonClicked(); // refused while checked
        Assert.False(many.buttons[2].isSelected);
        Host.Click(gm.checkButton, () => gm.Check());
        // With the check released, Show All shows the true sentence 2 and clears the pupil's wrong
        // tick on sentence 1.
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(many.buttons[2].correct, Shown("Sentence 2"));
        Assert.Same(many.buttons[1].defaultIcon, Shown("Sentence 1"));
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(many.buttons[1].selected, Shown("Sentence 1"));

        gm.LoadSceneByPath(TaskPages.TrueOrFalse);
        Host.WaitForPage(gm);
        var tf = Pages.Find<TrueOrFalseComponent>();
        // True and False of a row exclude each other, so the later press wins.
        Host.Press(Find("False 0")); Host.Press(Find("True 0")); // choosing True takes False back
        Assert.True(tf.trueButtons[0].isSelected);
        Assert.False(tf.falseButtons[0].isSelected);
        // Row 1 is false, so True 1 checks as wrong.
        Host.Press(Find("True 1"));
        Host.Click(gm.checkButton, () => gm.Check());
        Assert.Same(tf.trueButtons[0].correct, Shown("True 0"));
        Assert.Same(tf.trueButtons[1].wrong, Shown("True 1"));
        Host.Press(Find("False 1")); // held while checked
        Assert.False(tf.falseButtons[1].isSelected);
        // Released, Show All marks False 1 as correct, and releasing Show All brings back the
        // pupil's True 1.
        Host.Click(gm.checkButton, () => gm.Check());
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(tf.falseButtons[1].correct, Shown("False 1"));
        Host.Click(gm.showAllButton, gm.ShowAll);
        Assert.Same(tf.trueButtons[1].selected, Shown("True 1"));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void WritingPapersOpenAndCloseAndShowAllShowsBoth()
    {
        var gm = TaskPages.StartOn(TaskPages.Writing);
        var write = Pages.Find<WriteComponent>();
        // A press opens paper 1 and turns its button orange; a second press closes it.
        Host.Press(Find("Write_button1"));
        Assert.True(write.answer1.activeSelf);
        Assert.Same(Find("Write_button1").GetComponent<WriteButton>().Orange, Find("Write_button1").GetComponent<Image>().sprite);
        Host.Press(Find("Write_button1"));
        Assert.False(write.answer1.activeSelf);
        Host.Press(Find("Write_button2"));
        Host.Click(gm.showAllButton, () => { gm.ShowAll(); write.Show(); }); // the scene wires the toggle to the papers
        Assert.True(write.answer1.activeSelf && write.answer2.activeSelf);
        Assert.False(Find("Write_button1").GetComponent<Image>().raycastTarget);
        // Paper 1 closes again because the pupil had closed it, paper 2 stays open because the
        // pupil had opened it, and the buttons take raycasts again.
        Host.Click(gm.showAllButton, () => { gm.ShowAll(); write.HideIfWasNotSelected(); });
        Assert.False(write.answer1.activeSelf);
        Assert.True(write.answer2.activeSelf);
        Assert.True(Find("Write_button1").GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void AnswersAreRevealedInTheirOwnWays()
    {
        var gm = TaskPages.StartOn(TaskPages.Reveal);
        var eye = Find("Eye 0").GetComponent<ShowAndHideMyFirstChild>();
        // The eye shows its first child and switches to the open-eye sprite.
        Host.Press(eye.gameObject);
        Assert.True(eye.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(eye.EyeOpen, eye.GetComponent<Image>().sprite);
        var mass = Find("Show all answers");
        // The mass button shows every eye's answer and its label reads "Hide".
        Host.Press(mass);
        Assert.True(Find("Eye 1").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Hide", mass.transform.GetChild(0).GetComponent<TMP_Text>().text);
        Host.Press(mass); // hides what it showed, not what the child opened
        Assert.False(Find("Eye 1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(eye.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Show All", mass.transform.GetChild(0).GetComponent<TMP_Text>().text);

        var show = Find("Show button").GetComponent<ShowButton>();
        // The show button makes the hidden text visible, and a second press makes it clear again.
        Host.Press(show.gameObject);
        Assert.NotEqual(Color.clear, show.hiddenText.color);
        Host.Press(show.gameObject);
        Assert.Equal(Color.clear, show.hiddenText.color);

        // Pressing the cover enables the picture and plays its word on the module's AudioSource.
        Host.Press(Find("Covered picture"));
        Assert.True(Find("Picture").GetComponent<Image>().enabled);
        Assert.Equal("picture word", Pages.Find<ShowOnClick>().audioSource.clip.name);
        Assert.True(Pages.Find<ShowOnClick>().audioSource.isPlaying);

        // Pressing the cover reveals the rule, after which no object named "Rule cover" is found.
        Host.Press(Find("Rule cover"));
        Assert.True(Find("Rule").activeSelf);
        Assert.Null(Find("Rule cover"));

        var tab = Pages.Find<AnswerTab>();
        // Each MovePage is followed by 1.1 s, longer than the Animationtime of 1, so the page has
        // reached its end point; the arrow is then at 180 degrees to one decimal.
        tab.MovePage();
        Host.Run(1.1f);
        Assert.Equal(Vector2.zero, tab.MovingPage.anchoredPosition);
        Assert.Equal(180, tab.Arrow1.eulerAngles.z, 1);
        tab.MovePage();
        Host.Run(1.1f);
        Assert.Equal(new Vector2(0, -800), tab.MovingPage.anchoredPosition);

        var boom = Find("Explosion").GetComponent<Image>();
        // The press starts the explosion; at 0.2 s the piece is shown and the gap is gone, and at
        // 0.4 s the explosion's Image is disabled again.
        Host.Press(Find("Puzzle gap"));
        Assert.True(boom.enabled);
        Host.Run(0.2f);
        Assert.True(Find("Missing piece").activeSelf);
        Assert.Null(Find("Puzzle gap"));
        Host.Run(0.2f);
        Assert.False(boom.enabled); // the explosion played out

        var line = Pages.Find<AddCircleWhenLineComplete>();
        // One press enables only the first circle, and two more presses enable the second.
        Host.Press(line.gameObject);
        Assert.True(line.Circles[0].enabled && !line.Circles[1].enabled);
        Host.Press(line.gameObject); Host.Press(line.gameObject);
        Assert.True(line.Circles[1].enabled);

        var press = Pages.Find<MakeImageSmallerOnClick>();
        // While held down the button is at scale 0.95 with the message fully opaque; on release
        // the scale is back to 1, and after 3.1 s the message's renderer alpha is close to zero.
        Pointer.Down(press.gameObject);
        Assert.Equal(0.95f, press.transform.localScale.x, 3);
        Assert.Equal(1, press.messageText.alpha);
        Pointer.Up(press.gameObject);
        Assert.Equal(1, press.transform.localScale.x, 3);
        Host.Run(3.1f);
        Assert.Equal(0, press.messageText.canvasRenderer.GetAlpha(), 2); // the message fades
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void ResetBringsTheTaskBackAndABlankPageSendsTheMenuToTheTent()
    {
        var gm = TaskPages.StartOn(TaskPages.Colouring);
        // Area 0 is painted red, so a white area after Reset shows the page was built afresh.
        Host.Press(Find("Pot 0"));
        Host.Press(Pages.Find<ColorInLogic>().coloringObjects[0].gameObject);
        gm.Reset();
        Host.WaitForPage(gm);
        Assert.Equal(Color.white, Pages.Find<ColorInLogic>().coloringObjects[0].color);

        gm.LoadSceneByPath(TaskPages.Reveal); // BlankLogic
        Host.WaitForPage(gm);
        // Loading a page with BlankLogic sets goStraightToTent, and going home then opens the menu
        // with the tent inside showing.
        Assert.True(BookNavigation.goStraightToTent);
        gm.NavigateHome();
        Host.WaitForPage(gm);
        Assert.True(Pages.Find<MainMenuManager>().insideTent.activeSelf);
    }
}
