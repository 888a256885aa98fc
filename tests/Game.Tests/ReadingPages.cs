/*
 * Builds four reading pages in code for ReadingTests: a listen-and-read text with clickable
 * sections and paragraph buttons, a karaoke film strip, a Name-it page and a song page. StartOn
 * registers the four builders with Host.Start, waits for the first page, loads the requested one
 * and waits again. Each builder creates its page with Host.Page and then adds the components,
 * children and fields that the matching test reads back through Pages.Find or GameObject.Find.
 * Object names given here, such as 'Paragraph 1', 'Octopus', 'ball' and 'cat', must stay in step
 * with the tests.
 */
using System;
using System.Collections.Generic;
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Pages with the reading modules, only the tests visit them.</summary>
public static class ReadingPages
{
    public const string ListenAndRead = "Assets/Scenes/JA/Coursebook/Lesson 3 - Friends/Page 10.unity";
    public const string Karaoke = "Assets/Scenes/JA/Coursebook/Lesson 3 - Friends/Page 11.unity";
    public const string NameIt = "Assets/Scenes/JA/Coursebook/Lesson 3 - Friends/Page 12.unity";
    public const string Song = "Assets/Scenes/JA/Coursebook/Lesson 3 - Friends/Page 13.unity";

    public static GameMaster StartOn(string path)
    {
        var gm = Host.Start((ListenAndRead, ListenAndReadPage), (Karaoke, KaraokePage), (NameIt, NameItPage), (Song, SongPage));
        Host.WaitForPage(gm);
        gm.LoadSceneByPath(path);
        Host.WaitForPage(gm);
        return gm;
    }

    /// <summary>
    /// A 12 s narration: an intro, then three sections between the markers 1, 4, 7 and 10 s. The first line holds sections
    /// 0 and 1, the second, far down the text, section 2; two paragraph buttons play from just before 1 s to 4 s and from its
    /// marker 7 s to 10 s.
    /// </summary>
    static void ListenAndReadPage()
    {
        // The narration clip is 12 s long, which is the length behind the test's 11/12 seek. The
        // module's SAMaster is given this logic, and the logic is given the module's AudioSource.
        var page = Host.Page(ListenAndRead, Modules.ListenAndRead, true, Host.Clip("Friends story", 12), typeof(ListenAndReadLogic));
        var module = page.ModuleOfTask;
        var logic = module.GetComponent<ListenAndReadLogic>();
        module.GetComponent<SAMaster>().ListenAndReadLogic = logic;
        logic.audioSource = module.GetComponent<AudioSource>();
        // The window is 800 by 300 and its content 800 by 800, so the content can scroll up by as
        // much as 500. A line placed at y -400 starts outside the visible area.
        var window = Host.Add<ScrollRect>("Window", module.transform);
        ((RectTransform)window.transform).sizeDelta = new Vector2(800, 300);
        // Moving the window to the first sibling draws it behind the scroll bar and paragraph
        // buttons that are added to the module later.
        window.transform.SetAsFirstSibling();
        var content = Host.Add<Image>("Content", window.transform);
        content.rectTransform.sizeDelta = new Vector2(800, 800);
        logic.contentContainer = content.transform;
        logic.VerticalScrollBar1 = Host.Rect("Scroll bar", module.transform).gameObject;
        var lines = Host.Rect("Lines", content.transform);
        // Line creates a ClickableText whose 800 by 100 text sits at height y inside the content
        // and reports to this logic.
        ClickableText Line(string text, float y)
        {
            var line = Host.Add<ClickableText>("Line", lines);
            line.myText = Host.Text("Text", line.transform);
            line.myText.rectTransform.sizeDelta = new Vector2(800, 100);
            line.myText.text = text;
            line.listenAndReadLogic = logic;
            line.transform.localPosition = new Vector3(0, y, 0);
            return line;
        }
        // The link ids number the sentences within one line: the first line has links 00 and 01,
        // and the second line starts again at 00.
        var first = Line("<link=00>Hello, I am Tom.</link> <link=01>I live in London.</link>", -50);
        var second = Line("<link=00>I like football.</link>", -400);
        logic.NumberOfIntoSoundParts = 1;
        // With one intro part, these five markers split the clip into an intro from 0 to 1 s and
        // sections at 1 to 4, 4 to 7 and 7 to 10 s.
        logic.soundMarkers = new List<float> { 0, 1, 4, 7, 10 };
        // Section k belongs to marker interval k and names a line and a link index. Section 0 is
        // link 00 and section 1 is link 01 of the first line; section 2 is link 00 of the second
        // line.
        logic.clickableSections = new List<ClickableSection>
        {
            new ClickableSection { script = new List<ClickableText> { first }, IndexID = new List<int> { 0 } },
            new ClickableSection { script = new List<ClickableText> { first }, IndexID = new List<int> { 1 } },
            new ClickableSection { script = new List<ClickableText> { second }, IndexID = new List<int> { 0 } },
        };
        // Paragraph makes a button that plays from one second to another. Blue and Orange are the
        // idle and playing sprites the test compares against.
        ListenAndReadParagraphButton Paragraph(string name, float from, float to)
        {
            var button = Host.Make(name, module.transform, typeof(RectTransform), typeof(Image), typeof(ListenAndReadParagraphButton)).GetComponent<ListenAndReadParagraphButton>();
            button.startingSecond = from; button.endingSecond = to; button.listenAndReadLogic = logic;
            button.Blue = Host.Picture("blue"); button.Orange = Host.Picture("orange");
            return button;
        }
        // Paragraph 1 starts at 0.9 s, just before the 1 s marker, so a second after pressing it
        // the test expects a time near 1.9 s.
        Paragraph("Paragraph 1", 0.9f, 4);
        Paragraph("Paragraph 3", 7, 10).PositionHeightInPercentage = 1;
    }

    /// <summary>A film strip of four frames, each but the third (a picture only) telling its part with a clip and coloured text.</summary>
    static void KaraokePage()
    {
        // No page clip is passed; the sound comes from each frame's own clip, played through the
        // module's AudioSource that the strip shares.
        var page = Host.Page(Karaoke, Modules.ListenAndRead, true, null, typeof(StoryKaraokeLogic));
        var module = page.ModuleOfTask;
        var story = module.GetComponent<StoryKaraokeLogic>();
        story.FAKEPLAYBUTTON = Host.Add<Image>("Play all", module.transform).gameObject;
        story.play = Host.Picture("play"); story.stop = Host.Picture("stop");
        story.arrowPad = Host.Rect("Arrows", module.transform).gameObject;
        var strip = Host.Rect("Strip holder", module.transform);
        var movement = Host.Add<SceneFrameMovement>("Strip", strip);
        story.sceneFrameMovement = movement;
        movement.audioSource = module.GetComponent<AudioSource>();
        // A linear 0-to-1 curve gives the strip an evenly paced move between frames.
        movement.mycurve = AnimationCurve.Linear(0, 0, 1, 1);
        movement.scrollArea = strip;
        movement.filmFrameDetails = new FilmFrameDetails[4];
        for (int i = 0; i < 4; i++)
        {
            // Frames sit 600 units apart, so showing frame n means moving the strip to x = -600 ×
            // n. The test expects -600 for frame 1.
            var frame = movement.filmFrameDetails[i] = Host.Add<FilmFrameDetails>("Frame " + i, movement.transform);
            ((RectTransform)frame.transform).anchoredPosition = new Vector2(600 * i, 0);
            // The UIEffect on each picture carries the effectFactor the test reads: 1 for frames
            // still ahead, near 0 once a frame is reached.
            frame.Images = new[] { Host.Make("Picture", frame.transform, typeof(RectTransform), typeof(Image), typeof(UIEffect)).GetComponent<Image>() };
            var bubble = Host.Add<Image>("Bubble", frame.transform);
            var said = Host.Text("Said", bubble.transform);
            frame.SpeachBubbles = new[] { bubble };
            // Frame 2 is picture-only: it gets no play button, clip or coloured text.
            if (i != 2)
            {
                var button = Host.Make("Play frame", frame.transform, typeof(RectTransform), typeof(PlayImageSound), typeof(BeginColoringTextOnclick)).GetComponent<PlayImageSound>();
                Host.Add<Image>("Glow", button.transform);
                Host.Make("Icon", button.transform, typeof(RectTransform), typeof(Image), typeof(UIShiny));
                button.audioSource = movement.audioSource;
                // Every playing frame gets a 3 s clip. The story test counts on frame 0's clip
                // ending before 5 s so the strip moves on to frame 1.
                button.audioClip = Host.Clip("Frame " + i, 3);
                var maker = said.gameObject.AddComponent<ColoredTextMaker>();
                maker.audioSource = movement.audioSource;
                maker.originalText = said.text = "Look at me!";
                // The trigger times pair with the coloured strings by index. At 1 s the first word
                // turns red, and at 2 s the whole line does.
                maker.triggerTimes = new[] { 1f, 2f };
                maker.coloredTextStrings = new[] { "<color=red>Look</color> at me!", "<color=red>Look at me!</color>" };
                button.GetComponent<BeginColoringTextOnclick>().coloredTextMakers = new[] { maker };
                frame.SinglePlayButton = button;
            }
        }
    }

    /// <summary>A Name-it page: three objects to name under its manager's grandchildren.</summary>
    static void NameItPage()
    {
        var page = Host.Page(NameIt, Modules.NoneSelected, true);
        var manager = Host.Add<NameItManager>("Name it", page.ModuleOfTask.transform);
        manager.OSVersionText = Host.Text("OS", manager.transform);
        manager.listOfMicsText = Host.Text("Microphones", manager.transform);
        manager.MicrophoneConnected = Host.Text("Microphone", manager.transform);
        manager.ObjectTextLabel = Host.Text("Name", manager.transform);
        manager.ObjectsLeftText = Host.Text("Left", manager.transform);
        // NumberOfObjects matches the three objects below, giving the starting text 'Objects left
        // 3'.
        manager.NumberOfObjects = 3;
        var objects = Host.Make("Objects", manager.transform);
        // Each object gets a BoxCollider2D, which Unity's OnMouse messages need, and sits under
        // 'Objects' as a grandchild of the manager.
        foreach (var name in new[] { "apple", "ball", "cat" }) Host.Make(name, objects.transform, typeof(BoxCollider2D), typeof(NameableObject));
    }

    /// <summary>A song page: the pointing arrow, the octopus and oranges that glow with the song, and the toucan.</summary>
    static void SongPage()
    {
        // The page sound is a 50 s clip. The test plays it through the sound manager and waits out
        // its full length.
        var page = Host.Page(Song, Modules.NoneSelected, true, Host.Clip("Song", 50));
        var module = page.ModuleOfTask;
        var controller = module.AddComponent<ArrowPointingController>();
        // The arrow's home is (-700, -300) and the octopus target is at (200, 100). The test
        // checks the arrow returns to exactly this home when the narration ends.
        controller.ArrowC = Host.Add<ArrowCommands>("Arrow", module.transform);
        controller.ArrowC.audioSource = module.GetComponent<AudioSource>();
        ((RectTransform)controller.ArrowC.transform).anchoredPosition = new Vector2(-700, -300);
        ((RectTransform)Host.Rect("Octopus", module.transform)).anchoredPosition = new Vector2(200, 100);
        var glow = Host.Make("Song glow", module.transform, typeof(AudioSource), typeof(SpecialGlowOctapusAndOranges)).GetComponent<SpecialGlowOctapusAndOranges>();
        // The glow has its own 50 s clip, separate from the page sound, so the test can start it
        // and seek it directly.
        glow.GetComponent<AudioSource>().clip = Host.Clip("Song", 50);
        glow.glowImages = new Image[4];
        // All four glows start disabled, so the test only sees them lit when the song's timing
        // turns them on.
        for (int i = 0; i < 4; i++) { glow.glowImages[i] = Host.Add<Image>("Glow " + i, glow.transform); glow.glowImages[i].enabled = false; }
        var toucan = Host.Make("Toucan", module.transform, typeof(RectTransform), typeof(Image), typeof(AudioSource), typeof(ToucanBird)).GetComponent<ToucanBird>();
        toucan.birdNormal = Host.Picture("toucan"); toucan.birdopen = Host.Picture("toucan calling");
        // The toucan swaps between birdNormal and birdopen, and its 0.8 s call plays from its own
        // AudioSource.
        toucan.GetComponent<AudioSource>().clip = Host.Clip("Toucan call", 0.8f);
    }
}
