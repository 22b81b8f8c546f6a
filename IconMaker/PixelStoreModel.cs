using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace IconMaker
{
    /// <summary>
    /// One undo or redo entry: the colours that an edit overwrote.
    /// </summary>
    public interface IPixelStoreModel
    {
    }

    public class SinglePixelStore : IPixelStoreModel
    {
        public SinglePixelStore(Color color, Point point)
        {
            Color = color;
            Point = point;
        }

        public Color Color { get; set; }
        public Point Point { get; set; }
    }

    public class MultiplePixelStore : IPixelStoreModel
    {
        public List<SinglePixelStore> Items { get; set; }
    }
}
