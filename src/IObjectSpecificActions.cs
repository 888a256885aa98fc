using System.Collections;

/// <summary>
/// What a main-menu object does itself when it is pressed, entered or left; each runs as a coroutine.
/// </summary>
public interface IObjectSpecificActions
{
    IEnumerator ActionsToPerformOnMouseDown();
    IEnumerator ActionsToPerformOnMouseEnter();
    IEnumerator ActionsToPerformOnMouseExit();
}
