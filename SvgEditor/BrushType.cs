namespace SvgEditor
{
    /// <summary>
    /// Which brush of a vector BrushEditor changes: its fill, or its outline pen's.
    /// </summary>
    public enum BrushType
    {
        Fill,
        Stroke,
    }
}
