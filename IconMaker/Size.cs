/*
 * Integer width and height for layer sizes and canvas bounds checks.
 */
namespace IconMaker
{
   public struct Size
    {
        public int Height { get; set; }
        public int Width { get; set; }
    }
}
