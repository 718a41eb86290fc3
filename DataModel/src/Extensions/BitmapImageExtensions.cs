using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace DataModel.Extensions;

public static class BitmapImageExtensions
{
    /// <summary>
    /// Saves the image as PNG data, which keeps its resolution and transparency (Mono writes BMP
    /// data without a resolution).
    /// </summary>
    public static byte[] GetBytes(this Image image)
    {
        using (var stream = new MemoryStream())
        {
            image.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// The stream stays open for the Bitmap's whole lifetime.
    /// </summary>
    public static Image CreateBitmapImage(this byte[] data)
    {
        return new Bitmap(new MemoryStream(data));
    }
}
