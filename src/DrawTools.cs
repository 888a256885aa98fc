namespace FreeDraw
{
    /// <summary>
    /// What a press on the drawing surface does.
    /// </summary>
    public enum DrawTools
    {
        None,
        Pen,
        Marker,
        TextPanel,
        Eraser,
        HidePanel,
        PeekPanel,
        WWWLink
    }
}
