/// <summary>
/// A module that can set itself up.
/// </summary>
public interface IModules
{
    void Setup(bool isAutoCreation);
}
