using UnityEngine;
using System;

/// <summary>
/// The logic of a review list page: it turns review mode on, and reports ReviewIndex, so the
/// toolbar has no Up there.
/// </summary>
public class ActivateReviewMode : MonoBehaviour, IInteractiveModuleLogic
{
    void Start()
    {
        // Sets a static flag on load. It stays set for later scenes unless reset somewhere else.
        BookNavigation.isReviewMode = true;
    }

    public Modules ReturnModuleType() { return Modules.ReviewIndex; }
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
