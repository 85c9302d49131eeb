using System;
using System.Windows.Media.Imaging;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The shell's icons for file extensions, loaded once each.
    /// </summary>
    public interface ISystemImageList : IDisposable
    {
        BitmapImage GetIconForExtension(string extension);

        BitmapImage GetIconForExtensionIfInitialized(string extension);
    }
}
