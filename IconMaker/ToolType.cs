/*
 * Names the three selectable tools: Pen, Eraser and Picker.
 */
namespace IconMaker
{
    public enum ToolType
    {
        Pen,
        Eraser,
        Picker,
    }
}
