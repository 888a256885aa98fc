/// <summary>
/// A main-menu icon's answers to the pointer.
/// </summary>
public interface IActionIcons
{
    void Entered();
    void Exit();
    void Pressed();
}
