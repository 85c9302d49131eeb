/*
 * Stamps one image onto another. Both WPF images become GDI+ bitmaps and are drawn onto a gray
 * canvas the size of the main image. The result goes back through a GDI bitmap handle and JPEG
 * encoding into a new BitmapImage. The conversion helper rebuilds each bitmap from the image's
 * source URI, not from its in-memory pixels.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using Graphics = System.Drawing.Graphics;
using System.Windows;
using System.Runtime.InteropServices;

namespace AlveRo.Gui
{
    public class ImageHelper
    {
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        public static BitmapImage CombineImages(BitmapImage mainImage, BitmapImage stampImage)
        {

            // convert the images to bitmaps so we can work with them
            Bitmap mainBitmap = BitmapImageToBitmap(mainImage);
            Bitmap stampBitmap = BitmapImageToBitmap(stampImage);
            Bitmap result = new Bitmap(mainBitmap.Width, mainBitmap.Height);
            Graphics gfx = Graphics.FromImage(result);
            gfx.Clear(System.Drawing.Color.Gray);
            // draw images on the background
            gfx.DrawImage(mainBitmap, new System.Drawing.Point(0, 0));
            // The stamp is aligned to the bottom-left corner: with a 600-pixel-high main image and
            // a 100-pixel stamp, it is drawn at y = 500.
            gfx.DrawImage(stampBitmap, new System.Drawing.Point(0, mainBitmap.Height - stampBitmap.Height));
            gfx.Dispose();
            mainBitmap.Dispose();
            stampBitmap.Dispose();
            var bitmap = result.GetHbitmap();
            var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                 bitmap,
                 IntPtr.Zero,
                 Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());
            // GetHbitmap creates a GDI object that must be released with DeleteObject.
            DeleteObject(bitmap);
            result.Dispose();
            JpegBitmapEncoder jpgEncoder = new JpegBitmapEncoder();

            MemoryStream stream = new MemoryStream();

            BitmapImage bimg = new BitmapImage();
            //encode the image as jpeg
            jpgEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapSource));
            jpgEncoder.Save(stream);
            //read the image and convert it to bitmapImage
            bimg.BeginInit();
            // ToArray copies the encoded bytes, so the image keeps its own stream after the
            // encoding stream is closed.
            bimg.StreamSource = new System.IO.MemoryStream(stream.ToArray());
            bimg.EndInit();
            // make sure we close the stream
            stream.Close();
            //return the comined image
            return bimg;
        }

        public static Bitmap BitmapImageToBitmap(BitmapImage bitmapImage)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                // Reads the file behind UriSource, so the image must have been loaded from a URI.
                enc.Frames.Add(BitmapFrame.Create(bitmapImage.UriSource));
                enc.Save(outStream);
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream);

                // Copying detaches the result from outStream, which GDI+ needs kept open for a
                // bitmap built from a stream.
                return new System.Drawing.Bitmap(bitmap);
            }
        }
    }
}
