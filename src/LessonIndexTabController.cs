using System;
using UnityEngine;

/// <summary>
/// The logic of a lesson index page and its tab strip: the page opens the tab that
/// BookNavigation.lessonIndexOfLastTask names, so a reader coming back from a task finds its lesson.
/// </summary>
public class LessonIndexTabController : MonoBehaviour, IInteractiveModuleLogic
{
    public enum Module { Stars, Birthday, Christmas, Easter, WhatsNext }

    public MyTabButton[] tabs;
    /// <summary>The selected tab, which BookNavigation reads to keep it across editions.</summary>
    public int newSelectedTab => Array.FindIndex(tabs, t => t.isSelected);

    public void Start()
    {
        int tab = BookNavigation.lessonIndexOfLastTask;
        if (tab >= 0 && tab < tabs.Length) tabs[tab].TabPressed();
    }

    public Modules ReturnModuleType()
    {
        return Modules.LessonIndex;
    }

    public void PassGameMaster(GameMaster theGameMaster) { }
    public bool Check(bool isCheckPressed, bool playSound) { return false; }
    public bool hasShowAll() { return false; }
    public void ShowAll(bool isShowAllPressed) { }
    public void ReInstatePlayerSelections() { }
    public bool ShouldCheckReActivate() { return false; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration() { }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action fff) { }
}
