/// <summary>
/// The main menu's objects that a press can open.
/// </summary>
public enum SelectableItems
{
    LargeTentLesson,
    DroneVideos,
    CarouselPhonics,
    SmallTentGames,
    CartFlashCards,
    BoxPosters,
    BallonCelebrations,
    Sign_Starter,
    Sign_WordGrammar,
    NeonWordSearch,
    Sign_GrammarGames,
    PavementSignExtraWorksheet,
    PavementSignSongs
}
