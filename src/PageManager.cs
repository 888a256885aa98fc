using UnityEngine;

/// <summary>
/// The root object "PageManager" of every page scene: what kind of page it is and where its parts are.
/// </summary>
public class PageManager : MonoBehaviour
{
    public bool IsTask;
    /// <summary>Carries the page's IInteractiveModuleLogic, ShowMoreGrammarReferenceVideoLinks and SAMaster.</summary>
    public GameObject ModuleOfTask;
    public bool ShowToolBars = true;
    public GameObject DrawAreaScrolable;
    public GameObject DrawAreaStatic;
    public RectTransform ScrollAreaRect;
    public GameObject GameCanvasScrollBar;
    /// <summary>The path of this page's scene, the one the other book editions mirror.</summary>
    public string TasksLessonPath;
}
