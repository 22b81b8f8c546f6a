/*
 * Pins down the pixel helpers on a 16×16 size: which pixels PixelPoints returns for each brush
 * length, how it clips them at the edges, and the bounds IsValidPoint accepts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IconMaker;
using Xunit;

public class HelpersTests
{
    static readonly IconMaker.Size size = new IconMaker.Size { Width = 16, Height = 16 };

    /// <summary>
    /// Turns a flat x,y list into points, so { 5, 4, 4, 5 } gives (5,4) and (4,5).
    /// </summary>
    static List<Point> Points(double[] xy)
    {
        return Enumerable.Range(0, xy.Length / 2).Select(i => new Point(xy[2 * i], xy[2 * i + 1])).ToList();
    }

    [Theory]
    [InlineData(2, new double[] { 5, 4, 4, 5 })]
    [InlineData(3, new double[] { 5, 5, 5, 4, 4, 5 })]
    [InlineData(4, new double[] { 4, 4, 5, 5, 5, 4, 4, 5 })]
    [InlineData(5, new double[] { 5, 6, 6, 5, 5, 5, 5, 4, 4, 5 })]
    public void PixelPointsGivesEachBrushLengthItsPixels(int length, double[] expected)
    {
        Assert.Equal(Points(expected), new Point(5, 5).PixelPoints(size, length));
    }

    [Theory]
    [InlineData(2, new double[0])]
    [InlineData(3, new double[0])]
    [InlineData(4, new double[] { 15, 15 })]
    [InlineData(5, new double[0])]
    public void PixelPointsPastTheFarEdgeKeepsOnlyPixelsInside(int length, double[] expected)
    {
        // (16,16) lies just outside the size, and only length 4 reaches back to (15,15), the last
        // valid pixel.
        Assert.Equal(Points(expected), new Point(16, 16).PixelPoints(size, length));
    }

    [Fact]
    public void PixelPointsOfLengthFiveOnTheLastPixelDropsThoseBeyondIt()
    {
        Assert.Equal(Points(new double[] { 15, 15, 15, 14, 14, 15 }), new Point(15, 15).PixelPoints(size, 5));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void PixelPointsNearTheOriginGivesThePointAlone(int length)
    {
        // At (1,1) every tested length returns just the point itself, with no neighbours.
        Assert.Equal(new[] { new Point(1, 1) }, new Point(1, 1).PixelPoints(size, length));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    public void PixelPointsOfOtherLengthsIsEmpty(int length)
    {
        // MainWindow paints a one-pixel brush without calling PixelPoints, so this empty result is
        // not reached from there.
        Assert.Empty(new Point(5, 5).PixelPoints(size, length));
    }

    [Fact]
    public void IsValidPointHasHalfOpenBounds()
    {
        // Valid means 0 ≤ coordinate < size on both axes, so 15 is in while 16 and -1 are out.
        Assert.True(new Point(0, 0).IsValidPoint(size));
        Assert.True(new Point(15, 15).IsValidPoint(size));
        Assert.False(new Point(16, 0).IsValidPoint(size));
        Assert.False(new Point(0, 16).IsValidPoint(size));
        Assert.False(new Point(-1, 0).IsValidPoint(size));
    }
}
