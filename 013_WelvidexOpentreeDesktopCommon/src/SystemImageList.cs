using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Media.Imaging;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Encapsulates the system image list object
    /// </summary>
    [IocType]
    public partial class SystemImageList : IDisposable, ISystemImageList
    {
        #region Constructor

        /// <summary>
        /// Called when [construct].
        /// </summary>
        public SystemImageList(SystemImageListInput input)
        {
            //validate
            if (input == null)
            {
                // A null input is rejected before any native handle is created, so a failed
                // construction leaves nothing to dispose.
                throw new ArgumentNullException(nameof(input));
            }
            #region required
            // The size is kept apart from the handle because IconIndex reads it to decide whether
            // the shell is asked for small icons.
            _size = input.Size;

            //get the handle
            _hIml = new ImageListSafeHandle(input.Size);
            // The cache is keyed by the normalised "*.ext" form, so ".png", "png" and "*.png"
            // share one entry.
            LoadedIcons = new Dictionary<string, BitmapImage>();

            //seed it with blank
            GetIconForExtension("*.blank");
            #endregion
        }
        #endregion

        #region Getters
        /// <summary>
        /// Gets the loaded icons.
        /// </summary>
        /// <value>
        /// The loaded icons.
        /// </value>
        private IDictionary<string, BitmapImage> LoadedIcons { get; set; }

        /// <summary>
        /// Gets the current system ImageList Size
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        private Size Size
        {
            // Each read asks the native image list for its icon size; a zero result from the call
            // is treated as failure and throws.
            get
            {
                int cx = 0, cy = 0;
                using (DangerousHandleHandler hIml = new DangerousHandleHandler(_hIml))
                {
                    int hr = SystemImageListSafeNativeMethods.ImageList_GetIconSize(hIml.DangerousHandle, ref cx, ref cy);
                    if (hr == 0)
                    {
                        throw new InvalidOperationException();
                    }
                }
                return new Size(cx, cy);
            }
        }
        #endregion

        #region Properties
        #endregion

        #region ISystemImageList Methods
        /// <summary>
        /// Example <see cref="BitmapImage">BitmapImage</see> source:
        /// <para>.png as the default.</para>
        /// </summary>
        /// <param name="extension">The extension</param>
        /// <returns><see cref="BitmapImage">BitmapImage</see></returns>
        [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
        public BitmapImage GetIconForExtension(string extension)
        {
            // A null extension falls back to the blank entry that the constructor seeds, so
            // callers always get an image back.
            if (extension == null)
            {
                extension = "*.blank";
            }

            // Normalisation runs in two steps: ".png" first becomes "*.png", and any value still
            // lacking "*." gets it prepended, so "png" becomes "*.png".
            if (extension.StartsWith(".", StringComparison.CurrentCulture))
            {
                extension = "*" + extension;
            }
            extension = extension.StartsWith("*.", StringComparison.CurrentCulture) ? extension : "*." + extension;

            // Only a cache miss reaches the shell; later calls for the same extension return the
            // same BitmapImage instance.
            if (!LoadedIcons.ContainsKey(extension))
            {
                // If the shell call fails, IconIndex returns 0, so an unknown extension is cached
                // with whatever icon sits at index 0.
                int iconIndex = IconIndex(extension);
                using (var icon = Icon(iconIndex))
                {
                    using (MemoryStream iconMemoryStream = new MemoryStream())
                    {
                        using (var iconBmp = icon.ToBitmap())
                        {
                            iconBmp.Save(iconMemoryStream, System.Drawing.Imaging.ImageFormat.Png);
                        }

                        BitmapImage iconBitmap = new BitmapImage();
                        iconBitmap.BeginInit();
                        // The PNG bytes are copied into a fresh stream, so the image does not
                        // depend on the stream the using block disposes.
                        iconBitmap.StreamSource = new MemoryStream(iconMemoryStream.ToArray()); // need to new here, else first icon gets duplicated
                        // OnLoad decodes the whole image during EndInit, so the source stream is
                        // not read after this method returns.
                        iconBitmap.CacheOption = BitmapCacheOption.OnLoad;
                        iconBitmap.EndInit();

                        // Add throws on a duplicate key, so two threads missing on the same
                        // extension at once can collide; the dictionary has no lock.
                        LoadedIcons.Add(extension, iconBitmap);
                    }
                }
            }

            return LoadedIcons[extension];
        }

        /// <summary>
        /// Gets the icon for extension if initialized.
        /// <para>Note: This will use the default "blank" icon as fallback</para>
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <returns>BitmapImage.</returns>
        /// <exception cref="ArgumentNullException">extension</exception>
        public BitmapImage GetIconForExtensionIfInitialized(string extension)
        {
            // Unlike GetIconForExtension, this method rejects null and whitespace instead of
            // falling back to the blank icon.
            if (string.IsNullOrWhiteSpace(extension))
            {
                throw new ArgumentNullException(nameof(extension));
            }

            if (extension.StartsWith(".", StringComparison.CurrentCulture))
            {
                extension = "*" + extension;
            }
            extension = extension.StartsWith("*.", StringComparison.CurrentCulture) ? extension : "*." + extension;

            // This method only reads the cache and never calls the shell, so it cannot create new
            // entries.
            if (LoadedIcons.ContainsKey(extension))
            {
                return LoadedIcons[extension];
            }

            // Returns null only if the blank entry is gone, which happens once Dispose has cleared
            // the cache.
            return LoadedIcons.ContainsKey("*.blank") ? LoadedIcons["*.blank"] : null;
        }
        #endregion

        #region ISystemImageList Shell Methods

        /// <summary>
        /// Returns the index for a given icon
        /// </summary>
        /// <param name="name">A file path</param>
        /// <returns></returns>
        private int IconIndex(string name)
        {
            return IconIndex(name, false);
        }

        /// <summary>
        /// Returns the index for a given icon, flagging for a file access.
        /// </summary>
        /// <param name="name">An object to get the icon of</param>
        /// <param name="forceLoadFromDisk">Forces the shell to contact the disk directly to retrieve the icon. If this is false, which is the default, the shell will return a generic icon based on the extension only.
        /// </param>
        /// <returns></returns>
        private int IconIndex(string name, bool forceLoadFromDisk)
        {
            return IconIndex(name, forceLoadFromDisk, ShellIconStateConstants.None);
        }

        /// <summary>
        /// Gets the index of the icon for the given file/object
        /// </summary>
        /// <param name="name">An object to get the icon of</param>
        /// <param name="forceLoadFromDisk">
        /// Forces the shell to contact the disk directly to retrieve the icon. 
        /// If this is false, which is the default, the shell will return a generic icon based on the extension only.</param>
        /// <param name="iconState">Returns either the SelectedIcon, OverlayIndex (6 bits), or StateIndex (remain bits).</param>
        /// <returns></returns>
        private int IconIndex(string name, bool forceLoadFromDisk, ShellIconStateConstants iconState)
        {
            GetFileInfoConstants flags =
                GetFileInfoConstants.SysIconIndex; //Gets the index of the icon within the system image list
            int attr = 0;
            // Large icons are the default; SmallIcon is added only when the list was built for
            // small icons.
            if (_size == SystemImageListSize.SmallIcons)
            {
                flags |= GetFileInfoConstants.SmallIcon; // Modifies flags to specify small icons.
            }
            if (!forceLoadFromDisk)
            {
                flags |=
                    GetFileInfoConstants
                        .UseFileAttr; // Indicates that the function should not attempt to access the file specified by pszPath. Rather, it should act as if the file specified by pszPath exists with the file attributes passed in dwFileAttributes. This flag cannot be combined with the SHGFI_ATTRIBUTES, SHGFI_EXETYPE, or SHGFI_PIDL flags.
                // Passing Normal attributes together with UseFileAttr lets the shell pick the icon
                // by extension alone, so "*.png" never has to exist on disk.
                attr = Convert.ToInt32(FileAttributes.Normal, CultureInfo.InvariantCulture); // Normal file. 
            }
            else
            {
                attr = 0;
            }
            ShFileInfo shellFileInfo = new ShFileInfo();
            // The shell needs the exact size of the marshalled structure to know how much it may
            // write.
            uint shellFileInfoSize = Convert.ToUInt32(Marshal.SizeOf(shellFileInfo.GetType()));
            IntPtr result = SystemImageListSafeNativeMethods.SHGetFileInfo(name, attr, ref shellFileInfo, shellFileInfoSize,
                Convert.ToUInt32(flags, CultureInfo.InvariantCulture) | Convert.ToUInt32(iconState, CultureInfo.InvariantCulture));
            // A zero return means the shell found no entry; 0 is returned as the index instead of
            // throwing.
            if (result.Equals(IntPtr.Zero))
            {
                return 0;
            }

            return shellFileInfo.iIcon;
        }

        /// <summary>
        /// Draws an image using the specified index, at point 0,0 (top left of graphics object you are painting onto)
        /// uses the ImageListDrawItemConstants.Transparent flag
        /// </summary>
        /// <param name="hdc">HDCof destination device. To retrieve this value from a System.Drawing.Graphics instance, call the Graphics.GetHdc method.</param>
        /// <param name="index">Index of image. The index is zero based.</param>
        /// <param name="x">The position in pixels along the x-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="y">The position in pixels along the y-axis of the graphics object you are writing the image onto. Use to offset.</param>
        private void DrawImage(IntPtr hdc, int index, int x, int y)
        {
            DrawImage(hdc, index, x, y, ImageListDrawItemConstants.Transparent, 0, 0, Color.Empty, Color.Empty);
        }
        /// <summary>
        ///  Draws an image using the specified index, at point 0,0 (top left of graphics object you are painting onto).
        /// <para>Allows you to specify flags.</para>
        /// </summary>
        /// <param name="hdc">HDCof destination device. To retrieve this value from a System.Drawing.Graphics instance, call the Graphics.GetHdc method.</param>
        /// <param name="index">Index of image. The index is zero based.</param>
        /// <param name="x">The position in pixels along the x-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="y">The position in pixels along the y-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="flags">Drawing flags, use to indicate if the image should be transparent, etc.</param>
        private void DrawImage(IntPtr hdc, int index, int x, int y, ImageListDrawItemConstants flags)
        {
            DrawImage(hdc, index, x, y, flags, 0, 0, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Draws an image using the specified index, at point 0,0 (top left of graphics object you are painting onto).
        /// <para>Allows you to specify flags and the height and width of the image to draw.</para>
        /// </summary>
        /// <param name="hdc">HDCof destination device. To retrieve this value from a System.Drawing.Graphics instance, call the Graphics.GetHdc method.</param>
        /// <param name="index">Index of image. The index is zero based.</param>
        /// <param name="x">The position in pixels along the x-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="y">The position in pixels along the y-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="flags">Drawing flags, use to indicate if the image should be transparent, etc.</param>
        /// <param name="width">The width of the image in pixels.</param>
        /// <param name="height">The height of the image in pixels.</param>
        private void DrawImage(IntPtr hdc, int index, int x, int y, ImageListDrawItemConstants flags, int width, int height)
        {
            DrawImage(hdc, index, x, y, flags, width, height, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Draws an image using the specified index/settings, at point 0,0 (top left of graphics object you are painting onto)..
        /// </summary>
        /// <param name="hdc">HDCof destination device. To retrieve this value from a System.Drawing.Graphics instance, call the Graphics.GetHdc method.</param>
        /// <param name="index">Index of image. The index is zero based.</param>
        /// <param name="x">The position in pixels along the x-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="y">The position in pixels along the y-axis of the graphics object you are writing the image onto. Use to offset.</param>
        /// <param name="flags">Drawing flags, use to indicate if the image should be transparent, etc.</param>
        /// <param name="width">The width of the image in pixels.</param>
        /// <param name="height">The height of the image in pixels.</param>
        /// <param name="foreColor">Color to neturally blend the image with. Set to Color.Empty to prevent.</param>
        /// <param name="glowOrShadowColor">Color to use for the shadow/glow effect. Set to Color.Empty so its ignored. Set alpha (A) to 0 to use Glow effect.</param>
        private void DrawImage(IntPtr hdc, int index, int x, int y, ImageListDrawItemConstants flags, int width, int height, Color foreColor, Color glowOrShadowColor)
        {
            ImageListDrawParams param = new ImageListDrawParams
            {
                hdcDst = hdc,
                i = index,
                x = x,
                y = y,
                cx = width,
                cy = height,
                cbSize = Marshal.SizeOf(typeof(ImageListDrawParams)),
                fStyle = Convert.ToInt32(flags, CultureInfo.InvariantCulture)
            };
            if (foreColor != Color.Empty)
            {
                // Alpha is forced to 0 so only the RGB channels reach the native colour field.
                param.rgbFg = Color.FromArgb(0, foreColor.R, foreColor.G, foreColor.B).ToArgb();
            }

            if (glowOrShadowColor != Color.Empty)
            {
                glowOrShadowColor = Color.FromArgb(0, glowOrShadowColor.R, glowOrShadowColor.G, glowOrShadowColor.B); // effect colors cannot have an alpha channel.
                param.crEffect = glowOrShadowColor.ToArgb();
            }
            // The raw handle is read inside the using block but used after it ends, so the draw
            // call runs after that scope has closed.
            using (DangerousHandleHandler hIml = new DangerousHandleHandler(_hIml))
            {
                param.himl = hIml.DangerousHandle;
            }
            // Do the native call to ImageList_DrawIndirect
            int res = SystemImageListSafeNativeMethods.ImageList_DrawIndirect(ref param);
            // ImageList_DrawIndirect returns zero on failure; Win32Exception picks up the last
            // native error code.
            if (res == 0)
            {
                throw new Win32Exception();
            }
        }
        #endregion

        private ImageListSafeHandle _hIml;
        private readonly SystemImageListSize _size;
        #region Implement IDisposable

        /// <summary>
        /// In re to CA1063: "A derived type has declared an explicit IDisposable interface implementation, 
        /// and also overrides Dispose(Boolean). To fix a violation of this rule, 
        /// ensure that all implementations of Dispose(Boolean) are protected 
        /// rather than public, and that Dispose(Boolean) is not virtual."
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed path releases the cache and the handle; there is no finalizer, so
            // with disposing false nothing is released.
            if (disposing)
            {
                LoadedIcons?.Clear();
                LoadedIcons = null;
                _hIml?.Dispose();
                _hIml = null;
            }
        }
        #endregion
    }
}
