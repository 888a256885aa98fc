/// <summary>
/// The book edition being read. Coursebook comes first, so it is the one a new GameMaster starts with.
/// </summary>
public enum BookTypes
{
    Coursebook,
    Workbook,
    WordsAndGrammar,
    Starter
}
