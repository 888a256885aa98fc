/*
 * Checks page navigation through GameMaster and the static BookNavigation state. Covered are the
 * load transition and its progress count, the toolbar for each kind of page, home, up, next and
 * previous, switches between book editions, review mode, link components, reset, and the index
 * lookups BookNavigation computes. Pages are opened with Pages.Start, StartOn or LoadSceneByPath,
 * and Host.WaitForPage blocks until the load is done. BookNavigation.LoadedModulePath names the
 * loaded page, and most asserts compare it with the expected path.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NavigationTests
{
    /// <summary>
    /// Reads the toolbar button's active state through its IInteractiveButton component; a button
    /// without one throws a NullReferenceException.
    /// </summary>
    static bool IsOn(GameObject button) => ((IInteractiveButton)button.GetComponent<IInteractiveButton>()).isActive();

    [Fact]
    public void APageLinkPlaysTheTransitionSwapsThePagesAndSetsTheToolbarForTheTask()
    {
        var gm = Pages.Start();
        Host.WaitForPage(gm);
        var lessonIndex = gm.pageManager;
        Assert.Null(lessonIndex); // the main menu has no page manager
        Assert.Equal(0, gm.navigationCanvasGroup.alpha); // the toolbar is hidden and takes no clicks
        // Home is pressed while the toolbar is hidden on the main menu, and the main menu stays
        // loaded.
        Host.Click(gm.homeButton, gm.NavigateHome);
        Assert.Equal(Host.MainMenu, BookNavigation.LoadedModulePath);
        Host.OpenLesson1();
        Host.WaitForPage(gm);
        var oldPage = gm.pageManager;
        Assert.Equal(Host.LessonIndex, oldPage.gameObject.scene.path);

        // Three-second loads leave time for the transition, spinner and percentage to be seen
        // frame by frame.
        SceneManager.loadSeconds = 3; // a slow load: the loading sign shows and counts up
        Pointer.Down(GameObject.Find("Page 4 link")); // BasicButtonScr.Goto
        Assert.False(gm.LoadingPageComplete);
        var transitions = gm.sceneTransition.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        var seen = new List<string>();
        bool transitionShown = false, spinnerShown = false;
        // Runs at most 600 frames, and stops when the load completes.
        for (int frame = 0; frame < 600 && !gm.LoadingPageComplete; frame++)
        {
            Engine.Step(Host.Frame);
            transitionShown |= transitions.Any(t => t.activeSelf);
            spinnerShown |= gm.loadingAnimationIndicator.spinner.activeSelf;
            string shown = gm.loadingAnimationIndicator.percentageText.text;
            // Only changes are recorded, so seen holds the distinct percentage texts in the order
            // shown.
            if (seen.LastOrDefault() != shown) seen.Add(shown);
        }
        Assert.True(transitionShown);
        Assert.True(spinnerShown);
        // Leading "100%" or empty texts left over from the previous load are dropped; for example
        // "100%", "12%", "40%", "71%", "100%" becomes 12, 40, 71, 100.
        var counted = seen.SkipWhile(s => s == "100%" || s == "").Select(s => int.Parse(s.TrimEnd('%'))).ToList(); // from the start of this load
        Assert.True(counted.Count > 3);
        // Equality with the sorted copy means the count never went down.
        Assert.Equal(counted.OrderBy(n => n), counted); // it only counts up
        Assert.Equal(100, counted.Last());
        Assert.False(gm.loadingAnimationIndicator.spinner.activeSelf);
        // Uses == null because Unity reports a destroyed object as equal to null.
        Assert.True(oldPage == null); // the lesson index was unloaded
        Assert.Equal(Host.Page4, BookNavigation.LoadedModulePath);
        Assert.Equal(Host.Page4, gm.pageManager.gameObject.scene.path);
        Assert.Equal("Game_canvas", gm.GameCanvas.name);
        Assert.True(gm.isSceneATask);
        Assert.Same(gm, gm.soundManager.gameMaster);
        Host.Run(1.5f);
        Assert.All(transitions, t => Assert.False(t.activeSelf)); // the exit animation turned itself off

        // On a task page the toolbar, whiteboard socket and every interaction socket are shown,
        // with the labels of a task.
        Assert.True(gm.isUIVisible);
        Assert.True(gm.toggleWhiteboardSocket.activeSelf);
        Assert.Equal("Back to" + System.Environment.NewLine + "Lesson", gm.UpwardsInfo.text);
        Assert.Equal("Lesson Menu", gm.homeInfo.text);
        Assert.False(IsOn(gm.checkButton));
        Assert.False(IsOn(gm.showAllButton)); // BlankLogic has no Show All
        Assert.True(IsOn(gm.nextButton));
        Assert.False(IsOn(gm.backButton)); // the first page of its lesson
        Assert.True(IsOn(gm.bookTypeButton1) || gm.bookTypeButton1.GetComponent<MyUIBookTypeButton>().buttonImage.sprite == gm.bookTypeButton1.GetComponent<MyUIBookTypeButton>().courseBook);
        Assert.All(gm.InteractionSockets, s => Assert.True(s.activeSelf));

        gm.LoadSceneByPath(Host.LessonIndex);
        // The second request arrives while the first load runs and is dropped, so the lesson index
        // is what loads.
        gm.LoadSceneByPath(Host.Page5); // a second request during a load is dropped
        Host.WaitForPage(gm);
        Assert.Equal(Host.LessonIndex, BookNavigation.LoadedModulePath);
        // On a lesson index the labels change, the whiteboard socket is hidden, the painting
        // blocker is shown and the interaction sockets are off.
        Assert.Equal("Main Menu", gm.homeInfo.text);
        Assert.Equal("Lesson Menu", gm.UpwardsInfo.text);
        Assert.False(gm.toggleWhiteboardSocket.activeSelf);
        Assert.True(gm.PaintingPanelBlocker.activeSelf);
        Assert.All(gm.InteractionSockets, s => Assert.False(s.activeSelf));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void HomeUpNextPreviousAndTheOtherBookFollowTheBookRules()
    {
        var gm = Pages.StartOn(Host.Page4);
        // Page 5 is the last page of its lesson, so next turns off and back turns on.
        Host.Press(GameObject.Find("Next task")); // NextTaskSoloButton
        Host.WaitForPage(gm);
        Assert.Equal(Host.Page5, BookNavigation.LoadedModulePath);
        Assert.False(IsOn(gm.nextButton)); // the last page of its lesson
        Assert.True(IsOn(gm.backButton));
        gm.LoadPreviousScene();
        Host.WaitForPage(gm);
        Assert.Equal(Host.Page4, BookNavigation.LoadedModulePath);

        gm.GoUp(); // to the lesson index, on the tab of lesson 1
        Host.WaitForPage(gm);
        Assert.Equal(Host.LessonIndex, BookNavigation.LoadedModulePath);
        var tabs = Pages.Find<LessonIndexTabController>();
        // Going up from a Birthday task selects the Birthday tab, which is tab 1 here.
        Assert.Equal((int)LessonIndexTabController.Module.Birthday, tabs.newSelectedTab);
        Assert.True(tabs.tabs[1].isSelected);
        Pointer.Down(tabs.tabs[4].gameObject); // the WhatsNext tab is kept in the Workbook edition
        gm.LoadTheOtherBookTypeScene(true);
        Host.WaitForPage(gm);
        Assert.Equal(Pages.WorkbookIndex, BookNavigation.LoadedModulePath);
        Assert.True(Pages.Find<LessonIndexTabController>().tabs[4].isSelected);
        // Switching back to the Coursebook index and going up from it lands on the main menu.
        gm.LoadTheOtherBookTypeScene(true);
        Host.WaitForPage(gm);
        gm.GoUp(); // from a lesson index to the main menu
        Host.WaitForPage(gm);
        Assert.Equal(Host.MainMenu, BookNavigation.LoadedModulePath);

        gm.LoadSceneByPath(Host.Page4);
        Host.WaitForPage(gm);
        var bookType = gm.bookTypeButton1;
        // One frame after the switch, the book-switch animation is showing.
        Pointer.Click(bookType); // the Workbook edition of the same page, with the book-switch transition
        gm.LoadTheOtherBookTypeScene(true);
        Engine.Step(Host.Frame);
        Assert.True(gm.sceneTransition.bookTypeSwitchAnimation.activeSelf);
        Host.WaitForPage(gm);
        Assert.Equal(Pages.WorkbookPage4, BookNavigation.LoadedModulePath);
        Assert.Equal(BookTypes.Workbook, gm.currentBookType);
        // The button for the edition just left starts off and comes on after 2.5 s.
        Assert.False(IsOn(gm.bookTypeButton2));
        Host.Run(2.5f); // a book-type button takes input again a while after it is turned on
        Assert.True(IsOn(gm.bookTypeButton1));
        gm.LoadTheOtherBookTypeScene(true);
        Host.WaitForPage(gm);
        Assert.Equal(Host.Page4, BookNavigation.LoadedModulePath);
        Assert.Equal(BookTypes.Coursebook, gm.currentBookType);
        // Passing false picks the W&G edition of the page; true switches between Coursebook and
        // Workbook.
        gm.LoadTheOtherBookTypeScene(false);
        Host.WaitForPage(gm);
        Assert.Equal(Pages.WGPage4, BookNavigation.LoadedModulePath);
        Assert.Equal(BookTypes.WordsAndGrammar, gm.currentBookType);

        // Home depends on the edition of the current page: W&G and Starter tasks go to their own
        // menus, and Coursebook pages go to the main menu.
        gm.NavigateHome(); // a W&G task goes home to the W&G menu
        Host.WaitForPage(gm);
        Assert.Equal("Assets/Scenes/JA/W&G.unity", BookNavigation.LoadedModulePath);
        Assert.False(gm.isUIVisible);
        gm.LoadSceneByPath(Pages.StarterPage);
        Host.WaitForPage(gm);
        gm.NavigateHome(); // a Starter task goes home to the Starter menu
        Host.WaitForPage(gm);
        Assert.Equal("Assets/Scenes/JA/Starter.unity", BookNavigation.LoadedModulePath);
        gm.LoadSceneByPath(Host.Page4);
        Host.WaitForPage(gm);
        gm.NavigateHome(); // a Coursebook page goes to the main menu
        Host.WaitForPage(gm);
        Assert.Equal(Host.MainMenu, BookNavigation.LoadedModulePath);
        Assert.Equal(BookTypes.Coursebook, gm.currentBookType);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void ReviewModeTakesUpToTheReviewListAndHomeEndsIt()
    {
        var gm = Pages.StartOn(Host.Reviews);
        // Opening the review list turns review mode on, and its up button is off.
        Assert.True(BookNavigation.isReviewMode); // ActivateReviewMode on the review list
        Assert.False(IsOn(gm.goUpButton)); // nothing above it
        gm.LoadSceneByPath(Pages.Review1);
        Host.WaitForPage(gm);
        // Going up from a review page returns to the review list.
        gm.GoUp();
        Host.WaitForPage(gm);
        Assert.Equal(Host.Reviews, BookNavigation.LoadedModulePath);
        gm.LoadSceneByPath(Host.LessonIndex);
        Host.WaitForPage(gm);
        // Loading the lesson index turns review mode off.
        Assert.False(BookNavigation.isReviewMode); // DeactivateReviewMode on the lesson index
    }

    [Fact]
    public void TheOtherLinksLoadTheirPages()
    {
        var gm = Pages.Start();
        Host.WaitForPage(gm);
        // The link is built at runtime and its private fields are set through Host.Set; pressing
        // it loads the lesson index with tab 3 selected.
        var link = new GameObject("Tab link", typeof(SetLessonindexTab));
        Host.Set(link.GetComponent<SetLessonindexTab>(), "tabIndexToSet", 3);
        Host.Set(link.GetComponent<SetLessonindexTab>(), "linkedScenePath", Host.LessonIndex);
        Pointer.Mouse(link, "OnMouseDown");
        Host.WaitForPage(gm);
        Assert.Equal(Host.LessonIndex, BookNavigation.LoadedModulePath);
        Assert.True(Pages.Find<LessonIndexTabController>().tabs[3].isSelected);
        gm.NavigateHome();
        Host.WaitForPage(gm);
        Host.MouseDown("Starter sign");
        Host.WaitForPage(gm);
        Assert.Equal("Assets/Scenes/JA/Starter.unity", BookNavigation.LoadedModulePath);
    }

    [Fact]
    public void ResetReloadsTheSamePage()
    {
        var gm = Pages.StartOn(Host.Page4);
        var before = gm.pageManager;
        // Right after the press the button's first child is hidden; once the page has reloaded and
        // 1.5 s have passed, the button is back on, with its image shown at scale 1.
        Host.Click(gm.resetButton, gm.Reset);
        Assert.False(gm.resetButton.transform.GetChild(0).gameObject.activeSelf);
        Host.WaitForPage(gm);
        Host.Run(1.5f);
        Assert.True(before == null);
        Assert.Equal(Host.Page4, gm.pageManager.gameObject.scene.path);
        Assert.True(IsOn(gm.resetButton));
        Assert.True(gm.resetButton.GetComponent<MyUIButton>().myButton.activeSelf); // its image is still there
        Assert.Equal(1, gm.resetButton.GetComponent<MyUIButton>().myButton.transform.localScale.x);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void BookNavigationFindsSiblingsParentsAndOtherEditions()
    {
        var gm = Pages.StartOn(Host.Page4);
        int page4 = SceneUtility.GetBuildIndexByScenePath(Host.Page4);
        // The next page is the one after Page 4 in build order; there is no previous sibling, so
        // -1 is returned.
        Assert.Equal(page4 + 1, BookNavigation.GetNextScene());
        Assert.Equal(-1, BookNavigation.GetPreviousScene()); // the lesson index is not a sibling
        // Going up from a task returns the lesson index's build index and records the lesson's
        // tab.
        Assert.Equal(SceneUtility.GetBuildIndexByScenePath(Host.LessonIndex), BookNavigation.LoadGoUpSceneFromTask(gm.pageManager));
        Assert.Equal((int)LessonIndexTabController.Module.Birthday, BookNavigation.lessonIndexOfLastTask);
        Assert.Equal(SceneUtility.GetBuildIndexByScenePath(Pages.WorkbookPage4), BookNavigation.GetTheOtherBookTypeScene(gm.pageManager, false, true));
        Assert.Equal(SceneUtility.GetBuildIndexByScenePath(Pages.WGPage4), BookNavigation.GetTheOtherBookTypeScene(gm.pageManager, false, false));
        // The lesson tab is taken from the loaded path, so a Christmas lesson path records the
        // Christmas tab.
        BookNavigation.LoadedModulePath = "Assets/Scenes/JA/Coursebook/Lesson Christmas - Party/Page 2.unity";
        BookNavigation.GetTheOtherBookTypeScene(gm.pageManager, false, true); // a named lesson's tab is kept too
        Assert.Equal((int)LessonIndexTabController.Module.Christmas, BookNavigation.lessonIndexOfLastTask);
        BookNavigation.LoadedModulePath = Pages.Review1;
        BookNavigation.LoadGoUpSceneFromTask(gm.pageManager);
        // Going up from a review records tab 5.
        Assert.Equal(5, BookNavigation.lessonIndexOfLastTask); // reviews go to the tent
        gm.pageManager.TasksLessonPath = null;
        // With no lesson path on the page there is no other edition to find, and -1 is returned.
        Assert.Equal(-1, BookNavigation.GetTheOtherBookTypeScene(gm.pageManager, false, true));
        // Counts each '/' in the string: "a/b/c/d" has three.
        Assert.Equal(3, MyGameUtilities.CountCharsInPath("a/b/c/d", '/'));
    }
}
