/*
 * Registers the test-only pages with Host.Start by pairing each scene path with a delegate that
 * builds that page's content. It also offers a way to start the game and move to one page. StartOn
 * waits for the first page to finish loading, calls LoadSceneByPath, and then waits again. Callers
 * therefore get a GameMaster that has already settled on the requested page.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Pages only the tests visit, appended to the example's build list.</summary>
public static class Pages
{
    public const string WorkbookIndex = "Assets/Scenes/JA/Workbook/Lesson 1 - Hello.unity";
    public const string WorkbookPage4 = "Assets/Scenes/JA/Workbook/Lesson 1 - Hello/Page 4.unity";
    public const string WGPage4 = "Assets/Scenes/JA/W&G/Lesson 1 - Hello/Page 4.unity";
    public const string StarterPage = "Assets/Scenes/JA/Starter/Lesson 1 - Hello/Page 4.unity";
    public const string Review1 = "Assets/Scenes/Prejunior/Reviews/Coursebook/Review 1/Review 1.unity";
    public const string LinksPage = "Assets/Scenes/JA/Coursebook/Lesson 2 - Colours/Page 8.unity";

    /// <summary>
    /// Only the Links page gets its own clip here, and its links component is filled in by Links.
    /// PopUpTests expects the WG page, whose setup sets disableWordList, to leave the word search
    /// button inactive.
    /// </summary>
    public static GameMaster Start() => Host.Start(
        (WorkbookIndex, () => Host.Page(WorkbookIndex, Modules.LessonIndex, false)),
        (WorkbookPage4, () => Host.Page(WorkbookPage4, Modules.NoneSelected, true)),
        (WGPage4, () => Host.Page(WGPage4, Modules.NoneSelected, true).ModuleOfTask.GetComponent<ShowMoreGrammarReferenceVideoLinks>().disableWordList = true),
        (StarterPage, () => Host.Page(StarterPage, Modules.NoneSelected, true)),
        (Review1, () => Host.Page(Review1, Modules.NoneSelected, true)),
        (LinksPage, () => Links(Host.Page(LinksPage, Modules.NoneSelected, true, Host.Clip("Page 8 track", 30)))));

    /// <summary>A page's Show More and grammar pictures, video with its caption text, and listening script.</summary>
    static void Links(PageManager page)
    {
        var links = page.ModuleOfTask.GetComponent<ShowMoreGrammarReferenceVideoLinks>();
        // Show More gets two pictures. PopUpTests expects its window to hold two children, in this
        // order.
        links.showMore.Add(Host.Picture("more 1")); links.showMore.Add(Host.Picture("more 2"));
        links.grammarReferenceEnglish.Add(Host.Picture("grammar in English"));
        links.grammarReferenceGreek.Add(Host.Picture("grammar in Greek"));
        // The video test treats this clip as 30 s long: a slider value of 0.25 seeks it to 7.5 s.
        links.video = UnityEngine.Video.VideoClip.Create("Colours song", 900, 30);
        // Each caption line is a start time, then '#', then its text. The video test expects '@'
        // to appear as a line break, and expects 'Red and blue' to replace the first caption once
        // 0:05 has passed.
        links.captionsTXT = new TextAsset("0:00#Hello@everyone\n0:05#Red and blue\n0:12#Goodbye\n");
        links.captionsImage = Host.Picture("listening script");
    }

    /// <summary>From the start, the page at that path, loaded as a page link does it.</summary>
    public static GameMaster StartOn(string path)
    {
        var gameMaster = Start();
        Host.WaitForPage(gameMaster);
        gameMaster.LoadSceneByPath(path);
        Host.WaitForPage(gameMaster);
        return gameMaster;
    }

    /// <summary>
    /// Returns the first loaded object of type T, or null if there is none. Tests use it to reach
    /// components the page setups created without keeping references to them.
    /// </summary>
    public static T Find<T>() where T : class => Object.FindObjectOfType<T>();
}
