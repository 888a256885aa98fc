/// <summary>
/// A page-change animation: it covers the screen while the next page loads and uncovers it after.
/// </summary>
public interface ITransitionAnimation
{
    void ExecuteSceneTransitionAnimationEnter();
    void ExecuteSceneTransitionAnimationExit();
    float ReturnLengthOfEnterAnimation();
}
