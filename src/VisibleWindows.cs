/// <summary>
/// The window the toolbar serves. ShowMore to Captions follow the pop-up panels 0 to 5, since
/// GameMaster casts (VisibleWindows)(buttonID + 1).
/// </summary>
public enum VisibleWindows
{
    Module,
    ShowMore,
    WordSearch,
    WordList,
    GrammarReference,
    Video,
    Captions,
    None,
    Painting,
    Stories
}
