/// <summary>
/// The whiteboard cursors. The values are the drawType numbers of WhiteboardInteraction.DrawButtonPressed
/// and the slots of its whiteBoardButtons; 0 is the plain mouse.
/// </summary>
public enum WhiteboardCursors
{
    mouse,
    pen,
    marker,
    text,
    eraser,
    magnifier,
    hide,
    peek,
    web,
    eraseAll
}
