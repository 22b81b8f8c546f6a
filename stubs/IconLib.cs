// Stand-in for the IconLib library (System.Drawing.IconLib), which NuGet here does not serve: only
// the members that the icon maker calls. Save writes a real .ico file of the selected icon, each
// image stored PNG-compressed at its own size.
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace System.Drawing.IconLib
{
    public enum MultiIconFormat
    {
        ICO,
    }

    /// <summary>
    /// One icon: its images, one for each size.
    /// </summary>
    public class SingleIcon : List<Bitmap>
    {
    }

    public class MultiIcon : List<SingleIcon>
    {
        public int SelectedIndex { get; set; }

        public SingleIcon Add(string name)
        {
            var icon = new SingleIcon();
            Add(icon);
            return icon;
        }

        public void Save(string fileName, MultiIconFormat format)
        {
            var icon = this[SelectedIndex];
            var images = new List<byte[]>();
            foreach (var bitmap in icon)
            {
                using (var ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    images.Add(ms.ToArray());
                }
            }
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)images.Count);
                int offset = 6 + 16 * images.Count;
                for (int i = 0; i < images.Count; i++)
                {
                    // A width or height of 256 is written as 0, as the format says.
                    writer.Write((byte)(icon[i].Width % 256));
                    writer.Write((byte)(icon[i].Height % 256));
                    writer.Write((short)0);
                    writer.Write((short)1);
                    writer.Write((short)32);
                    writer.Write(images[i].Length);
                    writer.Write(offset);
                    offset += images[i].Length;
                }
                foreach (var image in images)
                    writer.Write(image);
            }
        }
    }
}
