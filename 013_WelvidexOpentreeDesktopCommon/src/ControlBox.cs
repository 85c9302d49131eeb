/*
 * Lets XAML hide or show a Window's maximize, minimize, close and help title-bar buttons through
 * four attached bool properties that are written into the native window style bits. The first
 * change to any of them on a Window registers one ControlBox in a static list. That instance
 * applies the styles on Loaded, or on SourceInitialized when no native handle exists yet, and it
 * leaves the list when the window closes. The attached values are read only at those two points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace Welvidex.Opentree.Desktop.Common
{
    public class ControlBox
    {
        #region private fields...

        /// <summary>
        /// Windows are removed from this list when they close, so the window and its ControlBox can
        /// be collected.
        /// </summary>
        private static readonly List<ControlBox> _controlBoxs = new List<ControlBox>();
        /// <summary>
        /// These are the indices passed to GetWindowLong and SetWindowLong: -16 selects the window
        /// style and -20 the extended style, matching the Win32 GWL_STYLE and GWL_EXSTYLE values.
        /// </summary>
        private const int Style = -16;
        private const int ExtStyle = -20;
        private const int MaximizeBox = 0x10000;
        private const int MinimizeBox = 0x20000;
        /// <summary>
        /// 0x80000 is the Win32 system-menu style bit, which also carries the title-bar close
        /// button.
        /// </summary>
        private const int CloseBox = 0x80000; // 524288
        private const int ContextHelp = 0x0400; // 1024
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private EventHandler _sourceInitialized;
        private Window SelectedWindow;

        #endregion

        #region public properties...

        /// <summary>
        /// HasHelpButton defaults to false and the other three to true. The callback runs only when
        /// a value actually changes, so setting a property to its default never registers the
        /// window.
        /// </summary>
        public static readonly DependencyProperty HasHelpButtonProperty =
            DependencyProperty.RegisterAttached(
            "HasHelpButton",
            typeof(bool),
            typeof(ControlBox),
            new UIPropertyMetadata(false, OnControlBoxChanged));

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static bool GetHasCloseButton(DependencyObject obj) =>
            (bool)obj.GetValue(HasCloseButtonProperty);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static void SetHasCloseButton(DependencyObject obj, bool value) =>
            obj.SetValue(HasCloseButtonProperty, value);

        public static readonly DependencyProperty HasMaximizeButtonProperty =
            DependencyProperty.RegisterAttached(
            "HasMaximizeButton",
            typeof(bool),
            typeof(ControlBox),
            new UIPropertyMetadata(true, OnControlBoxChanged));

        public static readonly DependencyProperty HasMinimizeButtonProperty =
            DependencyProperty.RegisterAttached(
            "HasMinimizeButton",
            typeof(bool),
            typeof(ControlBox),
            new UIPropertyMetadata(true, OnControlBoxChanged));

        public static readonly DependencyProperty HasCloseButtonProperty =
            DependencyProperty.RegisterAttached(
            "HasCloseButton",
            typeof(bool),
            typeof(ControlBox),
            new UIPropertyMetadata(true, OnControlBoxChanged));

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static bool GetHasHelpButton(Window element) =>
            (bool)element.GetValue(HasHelpButtonProperty);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static void SetHasHelpButton(Window element, bool value) =>
            element.SetValue(HasHelpButtonProperty, value);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static bool GetHasMaximizeButton(Window element) =>
            (bool)element.GetValue(HasMaximizeButtonProperty);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static void SetHasMaximizeButton(Window element, bool value) =>
            element.SetValue(HasMaximizeButtonProperty, value);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static bool GetHasMinimizeButton(Window element) =>
            (bool)element.GetValue(HasMinimizeButtonProperty);

        [System.Windows.AttachedPropertyBrowsableForTypeAttribute(typeof(System.Windows.Window))]
        public static void SetHasMinimizeButton(Window element, bool value) =>
            element.SetValue(HasMinimizeButtonProperty, value);

        #endregion

        #region private properties...
        #endregion

        #region public methods...

        //Update attached and dependent property
        private static void OnControlBoxChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

            // The linear search keeps at most one ControlBox per window; senders that are not
            // Windows are ignored.
            if (sender is Window window && !_controlBoxs.Any(v => v.SelectedWindow.Equals(sender)))
            {
                _controlBoxs.Add(new ControlBox(window));
            }
        }

        #endregion

        #region private methods...
        #endregion
        public ControlBox(Window window)
        {
            SelectedWindow = window;
            _sourceInitialized = new EventHandler(OnWindowSourceInitialized);
            // Added with handledEventsToo, so the styles are applied even when other handlers mark
            // Loaded or Unloaded handled.
            window.AddHandler(FrameworkElement.LoadedEvent, _loaded = new RoutedEventHandler(OnLoaded), true);
            window.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = new RoutedEventHandler(OnUnloaded), true);
            window.Closed += (s, e) => _controlBoxs.Remove(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is Window window))
            {
                return;
            }

            // The handle stays zero until the native window exists. In that case the work waits
            // for OnWindowSourceInitialized.
            var hWnd = new WindowInteropHelper(window).Handle;

            if (hWnd == IntPtr.Zero)
            {
                window.SourceInitialized += _sourceInitialized;
                return;
            }

            UpdateStyle(window, hWnd);
            UpdateExtendedStyle(window, hWnd);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is Window window)
            {
                // After Unloaded the Loaded handler is gone, so a later reload does not apply the
                // styles again; the instance stays listed until Closed.
                window.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                window.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);

                if (_sourceInitialized != null)
                {
                    window.SourceInitialized -= _sourceInitialized;
                    _sourceInitialized = null;
                }
            }
        }

        private void OnWindowSourceInitialized(object sender, EventArgs e)
        {
            if (sender is Window window)
            {
                var hWnd = new WindowInteropHelper(window).Handle;

                UpdateStyle(window, hWnd);
                UpdateExtendedStyle(window, hWnd);

                // Unsubscribes after the first run and clears the field, so OnUnloaded skips its
                // own removal.
                if (_sourceInitialized != null)
                {
                    window.SourceInitialized -= _sourceInitialized;
                    _sourceInitialized = null;
                }
            }
        }

        //Update the window Style
        private void UpdateStyle(Window window, IntPtr hWnd)
        {
            var style = ControlBoxSafeNativeMethods.GetWindowLong(hWnd, Style);
            // Each attached value either ORs its bit in or clears it with AND NOT, and all other
            // style bits keep what was read. Example: a style with 0x10000 set and
            // HasMaximizeButton false loses only that bit.
            style = GetHasMaximizeButton(window) ? style | MaximizeBox : style & ~MaximizeBox;
            style = GetHasMinimizeButton(window) ? style | MinimizeBox : style & ~MinimizeBox;
            style = GetHasCloseButton(window) ? style | CloseBox : style & ~CloseBox;
            ControlBoxSafeNativeMethods.SetWindowLong(hWnd, Style, style);
        }

        //Update the window ExtendedStyle
        private void UpdateExtendedStyle(Window window, IntPtr hWnd)
        {
            var extStyle = ControlBoxSafeNativeMethods.GetWindowLong(hWnd, ExtStyle);
            // The extended style gets the same read-modify-write, touching only the 0x0400 bit.
            extStyle = GetHasHelpButton(window) ? extStyle | ContextHelp : extStyle & ~ContextHelp;
            ControlBoxSafeNativeMethods.SetWindowLong(hWnd, ExtStyle, extStyle);
        }
    }
}
