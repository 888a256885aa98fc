using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The undo history of one notepad page: its pixel states, the first one blank.
/// </summary>
public class NotepadBlock
{
    public int undoCounter;
    public int stepsTaken;
    public List<Color32[]> steps = new List<Color32[]>();
}
