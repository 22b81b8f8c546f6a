/*
 * Extension helpers that turn a pixel position into a small brush footprint clipped to the canvas,
 * plus process-wide static flags. PixelPoints picks a fixed pattern of offsets for the brush
 * length and then filters every candidate through IsValidPoint, so callers get only in-bounds
 * pixels. IsSaveRequire is the shared unsaved-changes flag: HistoryModel and the layer commands
 * set it, and successful saves clear it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace IconMaker
{
    public static class Helpers
    {
        private static bool _IsSaveRequire=false;
        public static bool IsDown = false;
        public static bool IsDragging = false; 
    
    /// <summary>
    /// Traced at p=(5,5) on 16x16: length 2 gives (5,4),(4,5) without p itself; 3 adds p; 4 is the
    /// 2x2 block (4,4)-(5,5) with p at bottom-right; 5 is a plus of (5,6),(6,5),p,(5,4),(4,5). Any
    /// other length matches no case and returns an empty list.
    /// </summary>
    public static List<Point> PixelPoints(this Point p, Size size, int length)
        {
            var result = new List<Point>(length);
            var X = p.X;
            var Y = p.Y;
            switch (length)
            {
             case 2:
                    // This branch applies only when both coordinates are greater than the size
                    // minus one, and its offsets reach back up and left.
                    if (X > size.Width - 1 && Y > size.Height - 1)
                    {
                        result.Add(new Point(p.X, p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else if (X > 1 || Y > 1)
                    {
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else
                    {
                        // Reached when both X and Y are at most 1, e.g. (1,1) or (0,0), and then
                        // only p is returned whatever the length.
                        result.Add(new Point(p.X, p.Y));
                    }
                    break;
             case 3:
                    if (X > size.Width - 1 && Y > size.Height - 1)
                    {
                        result.Add(new Point(p.X , p.Y ));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else if (X > 1 || Y > 1)
                    {
                        result.Add(new Point(p.X, p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else
                    {
                        result.Add(new Point(p.X, p.Y));
                    }
                    break;
                case 4:
                    if (X > size.Width - 1 && Y > size.Height - 1)
                    {
                        result.Add(new Point(p.X - 1, p.Y - 1));
                        result.Add(new Point(p.X, p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else if (X > 1 || Y > 1)
                    {
                        result.Add(new Point(p.X - 1, p.Y - 1));
                        result.Add(new Point(p.X, p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else
                    {
                        result.Add(new Point(p.X, p.Y));
                    }
                    break;
                case 5:
                    if (X > size.Width - 1 && Y > size.Height - 1)
                    {
                        result.Add(new Point(p.X - 1, p.Y + 1));
                        result.Add(new Point(p.X, p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else if (X > 1 || Y > 1)
                    {
                        // Down and right neighbours are added only below the size; anything still
                        // out of range is trimmed by the final filter.
                        if (Y < size.Height)
                        {
                            result.Add(new Point(p.X, p.Y + 1));
                        }
                        if (X < size.Width)
                        {
                            result.Add(new Point(p.X + 1, p.Y));
                        }
                        result.Add(new Point(p.X , p.Y));
                        result.Add(new Point(p.X, p.Y - 1));
                        result.Add(new Point(p.X - 1, p.Y));
                    }
                    else
                    {
                        result.Add(new Point(p.X , p.Y));
                    }
                    break;
            }
            // Clipping happens here, so for (0,5) with length 4 the candidates (-1,4) and (-1,5)
            // are dropped and two points remain.
            return result.Where(n=>n.IsValidPoint(size)).ToList();
        }

        public static bool IsValidPoint(this Point p, Size size)
        {
            // Half-open bounds: on 16x16, 0 through 15 are valid on each axis and 16 is not.
            return p.X >= 0 && p.Y >= 0 && p.X < size.Width && p.Y < size.Height;
        }

        public static bool IsSaveRequire
        {
            get
            {
                return _IsSaveRequire;
            }

            set
            {
                _IsSaveRequire = value;
            }
        }
    }
}
