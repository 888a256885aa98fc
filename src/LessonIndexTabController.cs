using System;
using UnityEngine;

/// <summary>
/// The logic of a lesson index page and its tab strip: blank, but it reports LessonIndex, and the
/// page opens the tab that BookNavigation.lessonIndexOfLastTask names, so a reader coming back from
/// a task finds its lesson.
/// </summary>
public class LessonIndexTabController : BlankLogic, IInteractiveModuleLogic
{
    public enum Module { Stars, Birthday, Christmas, Easter, WhatsNext }

    public MyTabButton[] tabs;
    /// <summary>The selected tab, which BookNavigation reads to keep it across editions.</summary>
    public int newSelectedTab => Array.FindIndex(tabs, t => t.isSelected);

    public new void Start()
    {
        int tab = BookNavigation.lessonIndexOfLastTask;
        if (tab >= 0 && tab < tabs.Length) tabs[tab].TabPressed();
    }

    public new Modules ReturnModuleType()
    {
        return Modules.LessonIndex;
    }
}
