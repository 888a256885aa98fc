/*
 * Builds the test-only task pages of one coursebook lesson and starts the game on any of them.
 * Each builder makes a module through Host.Page with a logic component, adds named children such
 * as pots, tiles, dots and tick buttons, and wires their fields to that logic, the clips and the
 * sprites. StartOn hands every page path, paired with its builder, to Host.Start, then loads the
 * page asked for. The object names chosen here are the ones TaskTests looks up, so renaming a
 * child here means changing its lookups there.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Task pages that only the tests visit.</summary>
public static class TaskPages
{
    /// <summary>
    /// Every page path shares this prefix, so each constant below is one compile-time string of
    /// folder plus file name.
    /// </summary>
    const string Folder = "Assets/Scenes/JA/Coursebook/Lesson 4 - Toys/";
    public const string Colouring = Folder + "Page 14.unity", CrossOff = Folder + "Page 15.unity", Tiles = Folder + "Page 16.unity",
        Matching = Folder + "Page 17.unity", Lines = Folder + "Page 18.unity", TickOne = Folder + "Page 19.unity", TickMany = Folder + "Page 20.unity",
        TrueOrFalse = Folder + "Page 21.unity", Writing = Folder + "Page 22.unity", Reveal = Folder + "Page 23.unity",
        FreeColouring = Folder + "Page 24.unity", SpecialColouring = Folder + "Page 25.unity";

    /// <summary>
    /// Waits for the first page before loading the requested one, and again after loading it, so
    /// the caller gets a GameMaster whose requested page is already in place.
    /// </summary>
    public static GameMaster StartOn(string path)
    {
        // The three colouring paths share one builder: Colouring checks colour by colour,
        // FreeColouring checks nothing, and SpecialColouring checks through SpecialColorCheck.
        var gm = Host.Start((Colouring, ColouringPage(Colouring, true, false)), (FreeColouring, ColouringPage(FreeColouring, false, false)),
            (SpecialColouring, ColouringPage(SpecialColouring, false, true)), (CrossOff, CrossOffPage), (Tiles, TilesPage), (Matching, MatchingPage), (Lines, LinesPage),
            (TickOne, TickOnePage), (TickMany, TickManyPage), (TrueOrFalse, TrueOrFalsePage), (Writing, WritingPage), (Reveal, RevealPage));
        Host.WaitForPage(gm);
        gm.LoadSceneByPath(path);
        Host.WaitForPage(gm);
        return gm;
    }

    /// <summary>
    /// Makes a page for the path with the given logic type and returns its ModuleOfTask object,
    /// where each builder hangs its children and finds its logic component.
    /// </summary>
    static GameObject Module(string path, Type logic) => Host.Page(path, Modules.NoneSelected, true, null, logic).ModuleOfTask;
    static Image Image(string name, Transform parent, Color colour) { var image = Host.Add<Image>(name, parent); image.color = colour; return image; }
    /// <summary>
    /// Each item gets a RectTransform, an Image and the behaviour T on one object, so it can be
    /// drawn, pressed and looked up by name, and callers can reach either the behaviour or the
    /// Image.
    /// </summary>
    static T Item<T>(string name, Transform parent) where T : Component => Host.Make(name, parent, typeof(RectTransform), typeof(Image), typeof(T)).GetComponent<T>();
    /// <summary>
    /// Passes a "right" and a "wrong" clip to the setter, each made with 1 as its second Host.Clip
    /// argument; MatchingPage skips this helper to give its wrong clip 3.
    /// </summary>
    static void Sounds(Action<AudioClip, AudioClip> set) => set(Host.Clip("right", 1), Host.Clip("wrong", 1));
    /// <summary>
    /// The confetti starts inactive, so the tests take a "Confetti" object that is active as the
    /// sign that the task celebrated.
    /// </summary>
    static void Celebration(GameObject module)
    {
        var celebration = module.AddComponent<TaskCelebrationManager>();
        celebration.celebration = Host.Rect("Confetti", module.transform).gameObject;
        celebration.celebration.SetActive(false);
        celebration.cheer = Host.Clip("cheer", 2);
    }

    /// <summary>
    /// Three areas to paint red, green and blue, a pot of each colour, a picture that is not for colouring, and the pointer and brush
    /// buttons; checked colour by colour, by a SpecialColorCheck with a mark per area, or not at all.
    /// </summary>
    static Action ColouringPage(string path, bool checkColor, bool special) => () =>
    {
        // The logic comes from the module, so pots and areas added below refer to the same
        // ColorInLogic that the tests find through Pages.
        var module = Module(path, typeof(ColorInLogic));
        var logic = module.GetComponent<ColorInLogic>();
        logic.CheckColor = checkColor;
        // Without the special check the marks stay null, and every later use of them is guarded by
        // the same flag.
        var marks = special ? module.AddComponent<SpecialColorCheck>() : null;
        Sounds((right, wrong) => { logic.Correct = right; logic.Wrong = wrong; if (special) { marks.Correct = right; marks.Wrong = wrong; } });
        Color[] colours = { Color.red, Color.green, Color.blue };
        // Index i ties the pieces together: Pot i paints colours[i] and Answer i holds colours[i]
        // as the correct colour of Area i. For i = 2, Pot 2 is blue and Area 2 should be blue.
        for (int i = 0; i < 3; i++)
        {
            // The area object carries ColoredObjectUI, but it is its Image that goes into
            // coloringObjects, so the tests read and compare painted colours through Image.color.
            logic.coloringObjects.Add(Item<ColoredObjectUI>("Area " + i, module.transform).GetComponent<Image>());
            logic.correctColorImages.Add(Image("Answer " + i, module.transform, colours[i]));
            var pot = Item<PaintPot>("Pot " + i, module.transform);
            pot.colorInLogic = logic; pot.GetComponent<Image>().color = colours[i];
            // With the special check each area gets a white Mark image and its right colour, kept
            // at the same index as the area.
            if (special) { marks.areas.Add(logic.coloringObjects[i]); marks.rightColours.Add(colours[i]); marks.marks.Add(Image("Mark " + i, module.transform, Color.white)); }
        }
        if (special) { marks.tick = Host.Picture("tick"); marks.cross = Host.Picture("cross"); }
        // This Image is not a colouring area; being in ImagesToDissableWhileColouring lets the
        // tests watch its raycastTarget change as the brush is taken up and put down.
        logic.ImagesToDissableWhileColouring.Add(Image("Picture", module.transform, Color.white));
        var buttons = module.AddComponent<InTaskCursorController>();
        buttons.pointerButton = Item<Button>("Pointer button", module.transform).GetComponent<Image>();
        buttons.brushButton = Item<Button>("Brush button", module.transform).GetComponent<Image>();
        // The listeners are added by hand, so a Pointer click on a button reaches the cursor
        // controller's handler.
        buttons.pointerButton.GetComponent<Button>().onClick.AddListener(buttons.PointerButtonPressed);
        buttons.brushButton.GetComponent<Button>().onClick.AddListener(buttons.BrushButtonPressed);
        buttons.selectedSprite = Host.Picture("selected"); buttons.normalSprite = Host.Picture("normal");
        logic.inTaskCursorController = buttons;
        Celebration(module);
    };

    /// <summary>
    /// Three words, each with an inactive Cross as its first child; only word 1 must stay
    /// uncrossed.
    /// </summary>
    static void CrossOffPage()
    {
        var logic = Module(CrossOff, typeof(CrossOffLogic)).GetComponent<CrossOffLogic>();
        for (int i = 0; i < 3; i++)
        {
            var word = Item<CrossOffComponent>("Word " + i, logic.transform);
            Host.Rect("Cross", word.transform).gameObject.SetActive(false);
            word.shouldBeCrossedOff = i != 1;
            logic.CrossOffComponents.Add(word);
        }
    }

    /// <summary>Three tiles to press in order, each showing its item, and a pen that shows the last item alone.</summary>
    static void TilesPage()
    {
        // Tile numbers and stepIndex run 1 to 3, while ItemsToShow runs 0 to 2, so Tile n stands
        // for ItemsToShow[n - 1].
        var module = Module(Tiles, typeof(ShowLogic));
        var logic = module.GetComponent<ShowLogic>();
        Sounds((right, wrong) => { logic.Correct = right; logic.Wrong = wrong; });
        logic.ImagesToDisableWithCelebration = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            var item = Host.Rect("Item " + i, module.transform).gameObject;
            item.SetActive(false);
            logic.ItemsToShow.Add(item);
            var tile = Item<ShowTile>("Tile " + (i + 1), module.transform);
            tile.showLogic = logic; tile.stepIndex = i + 1;
            // Frame is added first and Face second, which is why the tests read a tile's
            // GetChild(1) to see its flash colour and its raycastTarget.
            Host.Rect("Frame", tile.transform);
            logic.ImagesToDisableWithCelebration[i] = Image("Face", tile.transform, Color.white);
        }
        var pen = Item<ShowItButton>("Pen", module.transform);
        // ID is 2, and the test expects a press on the pen to show ItemsToShow[2] alone.
        pen.showLogic = logic; pen.ID = 2; pen.BluePen = Host.Picture("blue pen"); pen.OrangePen = Host.Picture("orange pen");
        logic.showButtons.Add(pen);
        Celebration(module);
    }

    /// <summary>Two senders and two receivers (sender i matches receiver i), each sender with its solo check.</summary>
    static void MatchingPage()
    {
        var module = Module(Matching, typeof(MatchLogic));
        var logic = module.GetComponent<MatchLogic>();
        // The wrong clip is longer than the right one, so after two seconds of running a playing
        // source still means the wrong sound.
        logic.Correct = Host.Clip("right", 1); logic.Wrong = Host.Clip("wrong", 3);
        logic.linePrefab = Host.Add<Image>("Line", Host.Rect("Prefabs", module.transform)).gameObject;
        // The line prefab sits under an inactive Prefabs parent, so the prefab itself is never
        // drawn; the lines made from it go into linesContainer.
        logic.linePrefab.transform.parent.gameObject.SetActive(false);
        logic.linesContainer = Host.Rect("Lines", module.transform);
        for (int i = 0; i < 2; i++)
        {
            var sender = Item<MatchDot>("Sender " + i, module.transform);
            sender.ID = i; sender.matchLogic = logic;
            // Senders sit at x -300 and receivers at x 300, on rows y 100 and y -100; sender i
            // matches receiver i through their shared ID.
            sender.transform.localPosition = new Vector3(-300, 100 - 200 * i, 0);
            sender.soloCheckButton = Item<SoloCheckButton>("Check " + i, module.transform);
            sender.soloCheckButton.dot = sender;
            sender.soloCheckButton.checkBlue = Host.Picture("check blue"); sender.soloCheckButton.checkCorrect = Host.Picture("check green"); sender.soloCheckButton.checkWrong = Host.Picture("check red");
            // The solo check buttons start hidden.
            sender.soloCheckButton.gameObject.SetActive(false);
            logic.Senders.Add(sender);
            var receiver = Item<MatchDot>("Receiver " + i, module.transform);
            receiver.ID = i; receiver.isReceiver = true; receiver.matchLogic = logic;
            receiver.transform.localPosition = new Vector3(300, 100 - 200 * i, 0);
            logic.Receivers.Add(receiver);
        }
        Celebration(module);
    }

    static void LinesPage()
    {
        // The same prefab and container pattern as the matching page. A dots sit at x -200 and B
        // dots at x 200, on rows y 0 and y -100; only the B dots have isGroupA cleared.
        var module = Module(Lines, typeof(SimpleLineJoiner));
        var joiner = module.GetComponent<SimpleLineJoiner>();
        Sounds((right, wrong) => { joiner.Correct = right; joiner.Wrong = wrong; });
        joiner.linePrefab = Host.Add<Image>("Line", Host.Rect("Prefabs", module.transform)).gameObject;
        joiner.linePrefab.transform.parent.gameObject.SetActive(false);
        joiner.linesContainer = Host.Rect("Lines", module.transform);
        for (int i = 0; i < 2; i++)
        {
            var a = Item<SimpleDotLink>("A " + i, module.transform); a.master = joiner; a.transform.localPosition = new Vector3(-200, -100 * i, 0);
            var b = Item<SimpleDotLink>("B " + i, module.transform); b.master = joiner; b.isGroupA = false; b.transform.localPosition = new Vector3(200, -100 * i, 0);
            joiner.groupA.Add(a); joiner.groupB.Add(b);
        }
    }

    /// <summary>
    /// The state sprites, ID and myRenderer are set by field name through Host.Set. Each state
    /// sprite is a Picture named after the button and the field, and myRenderer is the
    /// CanvasRenderer that the Image brings with it.
    /// </summary>
    static T Tick<T>(string name, Transform parent, int id) where T : Component
    {
        var button = Host.Make(name, parent, typeof(RectTransform), typeof(Image), typeof(T)).GetComponent<T>();
        foreach (var field in new[] { "defaultIcon", "selected", "correct", "wrong" }) Host.Set(button, field, Host.Picture(name + " " + field));
        Host.Set(button, "ID", id);
        Host.Set(button, "myRenderer", button.GetComponent<CanvasRenderer>());
        return button;
    }

    static void TickOnePage()
    {
        var module = Module(TickOne, typeof(TickTheTrueSentenceLogic));
        var logic = module.GetComponent<TickTheTrueSentenceLogic>();
        Sounds((right, wrong) => { logic.Correct = right; logic.Wrong = wrong; });
        // With IDs 0 to 2, sentence 2 is the only true one.
        logic.trueSentenceID = 2;
        for (int i = 0; i < 3; i++) { var tick = Tick<FourStateTickButtonScr>("Sentence " + i, module.transform, i); tick.ModuleLogic = logic; logic.buttons.Add(tick); }
    }

    static void TickManyPage()
    {
        var module = Module(TickMany, typeof(TickMultipleSentenceLogic));
        var logic = module.GetComponent<TickMultipleSentenceLogic>();
        Sounds((right, wrong) => { logic.Correct = right; logic.Wrong = wrong; });
        var group = Host.Add<TickMultipleSentencesComponent>("Group", module.transform);
        // Sentences 0 and 2 are true and sentence 1 is not; the buttons hang under the group
        // object.
        group.ModuleLogic = logic; group.trueSentenceIDs = new List<int> { 0, 2 };
        logic.groups.Add(group);
        for (int i = 0; i < 3; i++)
        {
            var tick = Tick<FourStateTickButtonMultipleTickSentences>("Sentence " + i, group.transform, i);
            tick.ModuleLogic = logic; tick.tickMultipleSentencesComponent = group;
            group.buttons.Add(tick);
        }
    }

    static void TrueOrFalsePage()
    {
        var module = Module(TrueOrFalse, typeof(TrueOrFalseComponent));
        var logic = module.GetComponent<TrueOrFalseComponent>();
        Sounds((right, wrong) => { logic.Correct = right; logic.Wrong = wrong; });
        for (int i = 0; i < 2; i++)
        {
            // Row i has a True and a False button that share ID i; sentenceIsTrue marks row 0 as
            // true and row 1 as false.
            var t = Tick<FourStateTrueOrFalseButton>("True " + i, module.transform, i); t.trueOrFalseComponent = logic;
            var f = Tick<FourStateTrueOrFalseButton>("False " + i, module.transform, i); f.trueOrFalseComponent = logic;
            logic.trueButtons.Add(t); logic.falseButtons.Add(f); logic.sentenceIsTrue.Add(i == 0);
        }
    }

    static void WritingPage()
    {
        // The page carries a ShowLogic module, while the writing behaviour lives on a child
        // WriteComponent holding two answer papers that both start hidden.
        var module = Module(Writing, typeof(ShowLogic));
        var write = Host.Add<WriteComponent>("Writing", module.transform);
        write.answer1 = Host.Rect("Word paper", write.transform).gameObject; write.answer1.SetActive(false);
        write.answer2 = Host.Rect("Sentence paper", write.transform).gameObject; write.answer2.SetActive(false);
        for (int i = 1; i <= 2; i++)
        {
            // These names have no space before the number, and the tests look up "Write_button1"
            // and "Write_button2" exactly.
            var button = Item<WriteButton>("Write_button" + i, write.transform);
            button.ID = i; button.writeComponent = write; button.Blue = Host.Picture("blue"); button.Orange = Host.Picture("orange");
        }
    }

    /// <summary>The ways a page reveals its answers, side by side.</summary>
    static void RevealPage()
    {
        // The BlankLogic module is what the reset test relies on to send the menu to the tent.
        var module = Module(Reveal, typeof(BlankLogic));
        var eyes = new ShowAndHideMyFirstChild[2];
        for (int i = 0; i < 2; i++)
        {
            eyes[i] = Item<ShowAndHideMyFirstChild>("Eye " + i, module.transform);
            // The answer text is each eye's first child, the child that the tests read through
            // GetChild(0).
            Host.Text("Answer", eyes[i].transform);
            eyes[i].EyeOpen = Host.Picture("eye open"); eyes[i].EyeClosed = Host.Picture("eye closed");
        }
        var mass = Host.Add<MassShow>("Show all answers", module.transform);
        // Label is the first child, so the tests read the button's "Show All" and "Hide" text
        // through GetChild(0).
        Host.Text("Label", mass.transform); Host.Add<Image>("Eyes", mass.transform);
        mass.allSoloShowButtons = eyes; mass.EyesOpen = Host.Picture("eyes open"); mass.EyesClosed = Host.Picture("eyes closed");
        var show = Host.Add<ShowButton>("Show button", module.transform);
        // The hidden text starts fully transparent, and the tests compare against Color.clear to
        // see whether it is shown.
        show.hiddenText = Host.Text("Hidden", show.transform); show.hiddenText.color = Color.clear;
        show.showButtonIcon = Host.Add<Image>("Icon", show.transform);
        var picture = Item<ShowOnClick>("Covered picture", module.transform);
        picture.targetImage = Host.Add<Image>("Picture", module.transform); picture.targetImage.enabled = false;
        // The covered picture plays through the module's own AudioSource.
        picture.audioSource = module.GetComponent<AudioSource>(); picture.audioClip = Host.Clip("picture word", 1);
        var grammar = Host.Rect("Grammar", module.transform);
        // The rule starts inactive, and its cover is a sibling under the same Grammar parent.
        Host.Rect("Rule", grammar).gameObject.SetActive(false);
        Item<GrammarTextReveal>("Rule cover", grammar);
        var tab = Host.Add<AnswerTab>("Answer tab", module.transform);
        tab.MovingPage = Host.Rect("Answer page", module.transform); tab.Arrow1 = Host.Rect("Arrow 1", tab.transform); tab.Arrow2 = Host.Rect("Arrow 2", tab.transform);
        tab.startPosition = new Vector2(0, -800); tab.endPosition = Vector2.zero; tab.Animationtime = 1;
        // The page is placed at startPosition by hand, so the tab's first move slides it from (0,
        // -800) to zero over Animationtime 1.
        tab.MovingPage.anchoredPosition = tab.startPosition;
        var missing = Item<ShowMissingImage>("Puzzle gap", module.transform);
        // The missing piece starts hidden and the explosion's Image starts disabled; pressing the
        // gap plays the three-frame explosion, and the tests then look for the piece.
        missing.MissingPiece = Host.Rect("Missing piece", module.transform).gameObject; missing.MissingPiece.SetActive(false);
        var boom = Item<SequenceImages>("Explosion", module.transform);
        boom.frames = new[] { Host.Picture("boom 1"), Host.Picture("boom 2"), Host.Picture("boom 3") };
        boom.GetComponent<Image>().enabled = false;
        missing.explosions = new[] { boom };
        var line = Host.Add<AddCircleWhenLineComplete>("Line", module.transform);
        line.Circles = new[] { Host.Add<Image>("Circle 1", line.transform), Host.Add<Image>("Circle 2", line.transform) };
        // Both circles start disabled.
        foreach (var circle in line.Circles) circle.enabled = false;
        var press = Host.Add<MakeImageSmallerOnClick>("Press me", module.transform);
        press.messageText = Host.Text("Message", module.transform);
    }
}
