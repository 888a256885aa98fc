/// <summary>
/// The kind of page a module logic runs, as ReturnModuleType reports it.
/// </summary>
public enum Modules
{
    NoneSelected,
    UNDEFINED,
    UnitIndex,
    ReviewIndex,
    LessonIndex,
    GrammarReference,
    Contents,
    Coloring,
    CrossOff,
    ListenAndRead,
    ShowLogic
}
