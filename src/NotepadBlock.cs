/// <summary>
/// The undo history of one notepad page.
/// </summary>
public class NotepadBlock
{
    public int undoCounter;
    public int stepsTaken;
}
