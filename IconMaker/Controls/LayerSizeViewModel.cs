namespace IconMaker.Controls
{
    /// <summary>
    /// The size entered in LayerSizeDialog, and whether it was accepted with OK.
    /// </summary>
    public class LayerSizeViewModel : NotifyProperty
    {
        public int Width { get; set; } = 32;
        public int Height { get; set; } = 32;
        public bool IsAccepted { get; set; }
    }
}
