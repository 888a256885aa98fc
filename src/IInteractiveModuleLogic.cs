/// <summary>
/// The logic of a page's module, as GameMaster drives it after a page loads and from the toolbar.
/// </summary>
public interface IInteractiveModuleLogic
{
    void PassGameMaster(GameMaster theGameMaster);
    bool Check(bool isCheckPressed, bool playSound);
    bool hasShowAll();
    void ShowAll(bool isShowAllPressed);
    void ReInstatePlayerSelections();
    bool ShouldCheckReActivate();
    Modules ReturnModuleType();
    void TasksToStopWhenSceneUnloads();
    void StartCelebration();
    void SecondarySoundWantsMainTrackToPause();
    void RegisterAnAction(int index, System.Action action);
}
