// Stand-in for the SharpVectors SVG library, which NuGet here does not serve. It is no SVG
// renderer: it reads only the <g> and <path> elements of a file (d, fill, stroke, stroke-width)
// into a tree of unfrozen drawings: a root group whose first child is the group of <svg>.
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using SharpVectors.Renderers.Wpf;

namespace SharpVectors.Renderers.Wpf
{
    public class WpfDrawingSettings
    {
    }
}

namespace SharpVectors.Converters
{
    public class FileSvgReader
    {
        public FileSvgReader(WpfDrawingSettings settings)
        {
        }

        /// <summary>
        /// Throws when the file is missing, is not XML or has no svg root element.
        /// </summary>
        public DrawingGroup Read(string fileName)
        {
            var svg = XDocument.Load(fileName).Root;
            if (svg.Name.LocalName != "svg")
                throw new System.FormatException(fileName + " is not an SVG file.");
            var root = new DrawingGroup();
            root.Children.Add(ReadGroup(svg));
            return root;
        }

        static DrawingGroup ReadGroup(XElement element)
        {
            var group = new DrawingGroup();
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "g")
                    group.Children.Add(ReadGroup(child));
                else if (child.Name.LocalName == "path")
                    group.Children.Add(ReadPath(child));
            }
            return group;
        }

        /// <summary>
        /// As in SVG, a missing fill is black and a missing stroke is none.
        /// </summary>
        static GeometryDrawing ReadPath(XElement path)
        {
            var fill = ReadBrush((string)path.Attribute("fill") ?? "black");
            var stroke = ReadBrush((string)path.Attribute("stroke") ?? "none");
            var pen = stroke == null ? null : new Pen(stroke, double.Parse((string)path.Attribute("stroke-width") ?? "1", System.Globalization.CultureInfo.InvariantCulture));
            return new GeometryDrawing(fill, pen, Geometry.Parse((string)path.Attribute("d")));
        }

        static Brush ReadBrush(string paint)
        {
            if (paint == "none")
                return null;
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(paint));
        }
    }
}
