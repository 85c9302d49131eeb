/*
 * Implements the abstract mediator with WPF windows. Every view must be a Window whose DataContext
 * is an IViewModel. Each shown window is recorded in _openWindows under its view model until its
 * Closed handler or CloseView removes it. Each show path checks the view, chooses an owner, and
 * calls SetupViewAndViewModel to attach Closing, Closed and Loaded handlers. It then calls the
 * private ShowWindow or ShowDialog, which registers the pair, tells an IWindowViewModel its owner
 * and shows the window. The class also wraps the WinForms file and folder dialogs, and converts
 * screen rectangles into 96-dpi units using the system DPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Autofac.Extras.Bootstrap;
using Serilog;
using Screen = System.Windows.Forms.Screen;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc />
    [IocType(InstanceScope.InstancePerUi)]
    internal class ViewMediator : AbstractViewMediator
    {
        private readonly IViewMediatorAggregateService _ioc;
        /// <summary>
        /// Only the private ShowWindow and ShowDialog add to this map. It is a plain Dictionary, so
        /// it relies on callers staying on the dispatcher thread that the base entry points assert.
        /// </summary>
        private readonly IDictionary<IViewModel, IView> _openWindows;

        /// <summary>
        /// Create new instance of <see cref="ViewMediator"/>.
        /// </summary>
        /// <param name="ioc"></param>
        public ViewMediator(IViewMediatorAggregateService ioc)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException(nameof(ioc));
            }

            _ioc = ioc;
            _openWindows = new Dictionary<IViewModel, IView>();
        }

        /// <summary>
        /// All the windows that have been opened.
        /// </summary>
        public override IReadOnlyDictionary<IViewModel, IView> OpenWindows => new System.Collections.ObjectModel.ReadOnlyDictionary<IViewModel, IView>(_openWindows);

        /// <summary>
        /// Windows are only touched from a thread that runs a dispatcher.
        /// </summary>
        protected override void AssertUiDependency()
        {
            // Dispatcher.FromThread returns null for a thread that never created a dispatcher, so
            // a worker thread is rejected before any Window is touched.
            if (System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread) == null)
            {
                throw new InvalidOperationException("The view mediator was called from a thread without a UI dispatcher.");
            }
        }

        protected override bool IsViewOpenImpl<TViewType>()
        {
            // OfType also matches subclasses and interfaces, so IsViewOpen<IViewModel>() is true
            // whenever any window is open.
            return _openWindows.Keys.OfType<TViewType>().Any();
        }

        protected override TViewType BringToFrontImpl<TViewType>()
        {
            // When several open view models match, the first in dictionary enumeration order is
            // chosen.
            var existingWindow = _openWindows.Keys.OfType<TViewType>().FirstOrDefault();
            if (existingWindow == null)
            {
                // For reference types default is null, which is what callers receive when nothing
                // matching is open.
                return default(TViewType);
            }

            // get window
            var window = (Window)_openWindows[existingWindow];

            // bring to front
            window.Topmost = true;
            // Switching Topmost on and then off lifts the window above the others without leaving
            // it pinned on top.
            window.Topmost = false;
            window.Focus();

            // Returns the window's DataContext, which at show time was the same object used as the
            // dictionary key.
            return (TViewType)window.DataContext;
        }

        /// <summary>
        /// Show the new window with a parent window.
        /// </summary>
        /// <param name="ownerIntPtr"></param>
        /// <param name="newView"></param>
        /// <exception cref="InvalidOperationException"></exception>
        protected override void ShowWindowImpl(IntPtr ownerIntPtr, IView newView)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (!(newView is Window window))
            {
                throw new InvalidOperationException("IView must be a Window");
            }

            // WindowInteropHelper.Owner sets a native Win32 owner, so a window that is not WPF can
            // own this one. CenterOwner then centres on that owner.
            var helper = new WindowInteropHelper(window) {Owner = ownerIntPtr};
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // No owning view model is passed, so no WPF Owner is set and Loaded receives null.
            var newViewModel = SetupViewAndViewModel(null, newView);

            try
            {
                // Creates the HWND ahead of Show. A failure is only logged at Verbose level, and
                // the window is still shown.
                helper.EnsureHandle();
            }
            catch (Exception exception)
            {
                Log.Verbose($"{this}: failed to get handle");
                Log.Verbose(exception.ToString());
            }

            ShowWindow(newView, newViewModel, null);
        }

        /// <summary>
        /// Show the new dialog with a parent window handle.
        /// </summary>
        protected override bool? ShowDialogImpl(IntPtr ownerIntPtr, IView newView)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (!(newView is Window window))
            {
                throw new InvalidOperationException("IView must be a Window");
            }

            // As in ShowWindowImpl(IntPtr, IView): the native owner is set through
            // WindowInteropHelper, and no WPF Owner is set over it.
            new WindowInteropHelper(window) { Owner = ownerIntPtr };
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Same native-owner setup as ShowWindowImpl(IntPtr, IView). The call blocks until the
            // dialog closes and returns its DialogResult.
            var newViewModel = SetupViewAndViewModel(null, newView);

            return ShowDialog(newView, newViewModel, null);
        }

        /// <summary>
        /// Show the new window.
        /// </summary>
        /// <param name="newView"></param>
        /// <exception cref="InvalidOperationException"></exception>
        protected override void ShowWindowImpl(IView newView)
        {
            if (newView == null)
                throw new ArgumentNullException(nameof(newView));

            // The first window is shown unowned. Later windows take the first entry of
            // _openWindows as their owner, in enumeration order rather than by age.
            // SetupViewAndViewModel only sets Window.Owner if that entry shares the new view
            // model's dispatcher.
            if (!(newView is Window window))
                throw new InvalidOperationException("IView must be a Window");

            // If no view is open then (Lets create and open a view!)
            if (!_openWindows.Any())
            {
                // Create
                var viewModel = SetupViewAndViewModel(null, newView);

                // Show
                ShowWindow(newView, viewModel, null);

                return;
            }

            // Get the first available window and set as the owner.
            var element = _openWindows.FirstOrDefault();

            // Create + prepare the new view model.
            var newViewModel = SetupViewAndViewModel(element.Key, newView);

            // Show
            ShowWindow(newView, newViewModel, element.Key);
        }

        /// <inheritdoc />
        protected override bool? ShowDialogImpl(IView newView, StartupLocation startupLocation)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (!(newView is Window window))
            {
                throw new InvalidOperationException("IView must be a Window");
            }

            // Other StartupLocation values skip straight to the plain dialog path and keep the
            // window's own position settings.
            if (startupLocation == StartupLocation.CenterScreen || startupLocation == StartupLocation.CenterScreenTopmost)
            {
                // Unset Left and Top are NaN in WPF and are treated as 0 inside GetCenterLocation.
                // An unset Width or Height leaves the centring to WPF.
                if (double.IsNaN(window.Width) || double.IsNaN(window.Height))
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                else
                {
                    // Left and Top only select the screen. For example, an 800x600 window on a
                    // 1920x1080 screen at 96 dpi gets Left 560 and Top 240. Sizes are truncated to
                    // whole units.
                    var location = GetCenterLocation(window.Left, window.Top, window.Width, window.Height);
                    window.Left = location.Left;
                    window.Top = location.Top;
                    window.Width = location.Width;
                    window.Height = location.Height;
                }
                // CenterScreen explicitly clears Topmost, and CenterScreenTopmost sets it.
                window.Topmost = startupLocation == StartupLocation.CenterScreenTopmost;
            }

            // Owner selection and registration happen in the overload without a location.
            return ShowDialogImpl(newView);
        }

        /// <inheritdoc />
        protected override bool? ShowDialogImpl(IView newView)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (!(newView is Window window))
            {
                throw new InvalidOperationException("IView must be a Window");
            }

            IViewModel newViewModel = null;
            if (_openWindows.Count > 0)
            {
                // The DataContext is cast here before SetupViewAndViewModel validates it. So the
                // checks with clear messages only apply when no window is open.
                newViewModel = (IViewModel)newView.DataContext;
                // The owner must share the new view model's DispatcherProvider, meaning the same
                // UI thread. WPF does not accept an Owner from another thread.
                var model = _openWindows.Where(kp => kp.Key.DispatcherProvider.Equals(newViewModel.DispatcherProvider)).FirstOrDefault();
                // FirstOrDefault yields a pair with null key and value when nothing matches, and
                // this comparison detects that case.
                if (!model.Equals(default(KeyValuePair<IViewModel, IView>)))
                {
                    window.Owner = (Window)model.Value;
                    newViewModel = SetupViewAndViewModel(model.Key, newView);
                    return ShowDialog(newView, newViewModel, model.Key);
                }
            }
            // Reached when no window is open or none shares the dispatcher, so the dialog is shown
            // unowned.
            newViewModel = SetupViewAndViewModel(null, newView);
            return ShowDialog(newView, newViewModel, null);
        }

        protected override void ShowWindowImpl(IViewModel owningViewModel, IView newView)
        {
            if (newView == null)
                throw new ArgumentNullException(nameof(newView));

            // The requested owner is only applied as Window.Owner if it is open and on the same
            // dispatcher. Loaded still receives owningViewModel either way.
            if (!(newView is Window window))
                throw new InvalidOperationException("IView must be a Window");

            // Create + prepare the new view model.
            var newViewModel = SetupViewAndViewModel(owningViewModel, newView);

            // Show
            ShowWindow(newView, newViewModel, owningViewModel);
        }

        /// <inheritdoc />
        protected override bool? ShowDialogImpl(IViewModel owningViewModel, IView newView)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (!(newView is Window window))
            {
                throw new InvalidOperationException("IView must be a Window");
            }

            // Create + prepare the new view model.
            var newViewModel = SetupViewAndViewModel(owningViewModel, newView);

            // Show
            return ShowDialog(newView, newViewModel, owningViewModel);
        }

        /// <summary>
        /// Setup the view model to be tied to the window events.
        /// </summary>
        /// <param name="owningViewModel"></param>
        /// <param name="newView"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private IViewModel SetupViewAndViewModel(IViewModel owningViewModel, IView newView)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (newView.DataContext == null)
                throw new InvalidOperationException("IView data context must be set");

            // A null DataContext and a DataContext of the wrong type fail with different messages,
            // and both fail before any handler is attached.
            if (!(newView.DataContext is IViewModel))
                throw new InvalidOperationException("IView data context must be an IViewModel");

            var newViewModel = (IViewModel)newView.DataContext;
            var window = (Window)newView;

            // Both conditions guard the Owner assignment. An owner that is not registered has no
            // window to look up, and WPF rejects an owner on another thread.
            if (owningViewModel != null && (_openWindows.ContainsKey(owningViewModel) && owningViewModel.DispatcherProvider.Equals(newViewModel.DispatcherProvider)))
            {
                window.Owner = (Window)_openWindows[owningViewModel];
            }

            // The handler passes WPF's CancelEventArgs through, so the view model can cancel the
            // close. It only fires while the view model is still registered.
            if (newViewModel is IClosingNotify)
            {
                // Hook into the closing event to allow
                // the view model to cancel the close event
                window.Closing += (o, s) =>
                {
                    if (_openWindows.ContainsKey(newViewModel))
                    {
                        var vm = (IClosingNotify)newViewModel;
                        vm.Closing(s);
                    }
                };
            }

            // Hook into the close event to allow the view
            // model to know it's been closed.
            window.Closed += (o, s) =>
            {
                if (_openWindows.ContainsKey(newViewModel))
                {
                    // ICollection<KeyValuePair>.Remove removes the entry only when both the key
                    // and this window match. A view model re-registered with another window keeps
                    // its entry.
                    _openWindows.Remove(new KeyValuePair<IViewModel, IView>(newViewModel, newView));
                }
            };

            if (newViewModel is IWindowHandle)
            {
                // WindowInteropHelper.Handle is IntPtr.Zero until the HWND exists, so the handle
                // is read at Loaded rather than here.
                window.Loaded += (o, s) =>
                {
                    // Enrich with the handle
                    var windowHandle = (IWindowHandle)newViewModel;
                    windowHandle.Handle = new WindowInteropHelper(window).Handle;
                };
            }

            return newViewModel;
        }

        /// <summary>
        /// Show the window without locking the UI.
        /// </summary>
        /// <param name="newView"></param>
        /// <param name="newViewModel"></param>
        /// <exception cref="InvalidOperationException"></exception>
        private void ShowWindow(IView newView, IViewModel newViewModel, IViewModel owningViewModel)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (newViewModel == null)
            {
                throw new ArgumentNullException(nameof(newViewModel));
            }

            var window = (Window)newView;

            // Registered before Loaded and Show, so the view model already appears in OpenWindows
            // during its own Loaded callback. Dictionary.Add throws ArgumentException if this view
            // model is already open.
            _openWindows.Add(newViewModel, newView);

            if (newViewModel is IWindowViewModel viewModel)
            {
                // Receives the requested owner even when no WPF Owner was set.
                viewModel.Loaded(owningViewModel);
            }

            Log.Verbose($"{this}: {GetType()} -  ShowWindow {newView.GetType()}");

            // Show returns immediately, and removal happens later through the Closed handler.
            window.Show();
        }

        /// <summary>
        /// Show the window and lock the UI.
        /// </summary>
        /// <param name="newView"></param>
        /// <param name="newViewModel"></param>
        /// <param name="owningViewModel"></param>
        /// <returns></returns>
        private bool? ShowDialog(IView newView, IViewModel newViewModel, IViewModel owningViewModel)
        {
            if (newView == null)
            {
                throw new ArgumentNullException(nameof(newView));
            }

            if (newViewModel == null)
            {
                throw new ArgumentNullException(nameof(newViewModel));
            }

            var window = (Window)newView;

            // Same registration order as ShowWindow.
            _openWindows.Add(newViewModel, newView);

            if (newViewModel is IWindowViewModel viewModel)
            {
                viewModel.Loaded(owningViewModel);
            }

            Log.Verbose($"{this}: {GetType()}: ShowDialog {newView.GetType()}");

            // Blocks the caller in a nested message loop until the window closes, then returns its
            // DialogResult.
            return window.ShowDialog();
        }

        /// <summary>
        /// Close the window.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dialogResult"></param>
        public override void CloseView(IViewModel data, bool? dialogResult = null)
        {
            if (data.InvokeRequired)
            {
                // Marshals to the view model's own dispatcher and returns at once, so the window
                // closes later.
                data.DispatcherProvider.BeginInvoke(() => { CloseView(data, dialogResult); });
                return;
            }

            // Gather owning window
            if (!_openWindows.ContainsKey(data))
            {
                // Closing a view model that is not registered, or is already closed, is a logged
                // no-op.
                Log.Warning($"{this}: {GetType()} - Trying to close {data.GetType()} but its not open");
                return;
            }

            var view = _openWindows[data];
            var window = (Window)view;

            Log.Verbose($"{this}: {GetType()} - Closing {data.GetType()}");

            if (dialogResult != null)
            {
                // Left untouched when null. WPF only accepts DialogResult on a window shown with
                // ShowDialog and throws for one opened with Show.
                window.DialogResult = dialogResult;
            }

            // Close raises Closing, where an IClosingNotify view model may cancel, and then
            // Closed, whose handler removes the entry.
            window.Close();
            window.Owner?.Focus();

            // If the Closed handler already removed the pair, this Remove finds nothing and
            // returns false.
            _openWindows.Remove(new KeyValuePair<IViewModel, IView>(data, view));
        }

        /// <summary>
        /// Shown a file dialog box.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public override OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogArgument data, IntPtr? handle = null)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // Copies the argument's settings field by field. The dialog's Multiselect comes from
            // MultiSelect, and AllowMultiselect is not read.
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = data.Title,
                CheckPathExists = data.CheckPathExists,
                AddExtension = data.AddExtension,
                Filter = data.Filter,
                ValidateNames = data.ValidateNames,
                DefaultExt = data.DefaultExt,
                RestoreDirectory = data.RestoreDirectory,
                Multiselect = data.MultiSelect,
                CheckFileExists = data.CheckFileExists,
                ShowReadOnly = data.ShowReadOnly,
                InitialDirectory = data.InitialDirectory,
            })
            {
                // A supplied handle is wrapped in Wpf32Window to act as the IWin32Window owner.
                // Without one, WinForms uses the active window.
                var result = handle == null ? openFileDialog.ShowDialog() : openFileDialog.ShowDialog(new Wpf32Window(handle.Value));

                // Filled whatever button was pressed, so callers should check DialogAccepted
                // before using the names.
                var dialogResult = new OpenFileDialogResult
                {
                    DialogAccepted = result == System.Windows.Forms.DialogResult.OK,
                    FileNames = openFileDialog.FileNames,
                    FileName = openFileDialog.FileName
                };

                // Raised synchronously before returning, on cancel as well as on accept.
                data?.DialogComplete?.Invoke(this, dialogResult);

                return dialogResult;
            }
        }

        /// <summary>
        /// Shows a <see cref="System.Windows.Forms.FolderBrowserDialog"/> as a dialog to allow the user to choose a folder.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        public override FolderBrowserDialogResult ShowFolderBrowser(FolderBrowserArgument data, IntPtr? handle = null)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            using (var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = data.AllowNewFolderCreation,
                Description = data.Description
            })
            {
                // Uses the same owner choice as the file dialog.
                var result = handle == null ? folderBrowserDialog.ShowDialog() : folderBrowserDialog.ShowDialog(new Wpf32Window(handle.Value));
                var folderBrowserDialogResult = new FolderBrowserDialogResult
                {
                    DialogAccepted = result == System.Windows.Forms.DialogResult.OK,
                    SelectedPath = folderBrowserDialog.SelectedPath,
                };

                // Raised before returning, whether or not the user accepted.
                data?.DialogComplete?.Invoke(this, folderBrowserDialogResult);

                return folderBrowserDialogResult;
            }
        }

        protected override void BringToFrontImpl(IViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (viewModel.InvokeRequired)
            {
                // Re-enters through the public BringToFront on the view model's dispatcher thread.
                viewModel.DispatcherProvider.BeginInvoke(() => { BringToFront(viewModel); });
                return;
            }

            // A view model that is not registered is ignored without error.
            if (_openWindows.TryGetValue(viewModel, out var viewObject))
            {
                Window window = (Window)viewObject;

                // bring to front
                if (window.WindowState == WindowState.Minimized)
                {
                    // Restores a minimized window first so that raising and focusing it makes it
                    // visible.
                    window.WindowState = WindowState.Normal;
                }

                window.Topmost = true;
                window.Topmost = false;
                window.Focus();
            }
        }

        /// <summary>
        /// This will work out the position of the form window within the bounds of the current display.
        /// </summary>
        /// <param name="left">The left position of the window.</param>
        /// <param name="top">The top position of the window.</param>
        /// <param name="width">The width of the window.</param>
        /// <param name="height">The height of the window.</param>
        /// <returns>A <see cref="System.Drawing.Rectangle"/>.</returns>
        private Rectangle GetCenterLocation(double left, double top, double width, double height)
        {
            if (double.IsNaN(left))
            {
                // A NaN Left becomes 0, so a window with no position picks the screen containing
                // 0,0, which is the primary screen's origin.
                left = 0;
            }

            if (double.IsNaN(top))
            {
                top = 0;
            }

            // Left and Top are in device-independent units, but they are used here as device
            // pixels to locate the screen.
            var screen = Screen.FromPoint(new System.Drawing.Point((int)left, (int)top));
            float dpiX;
            float dpiY;
            int screenWidth;
            int screenHeight;
            double screenLeft;
            double screenTop;
            Rectangle result;

            // The desktop device context reports the system DPI, and that value is applied to
            // every screen.
            using (var graph = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Get the scaling DPI values.
                dpiX = graph.DpiX;
                dpiY = graph.DpiY;

                // Obtain the screen bounds.
                screenWidth = (int)(screen.Bounds.Width * 96 / dpiX);
                // For example, a 2560 px wide screen at 120 dpi becomes 2048 units.
                screenHeight = (int)(screen.Bounds.Height * 96 / dpiY);

                // Assign the screen left/top.
                screenLeft = (screenWidth - width) / 2;
                // Offsets are measured from 0,0 of the scaled screen size. For a 1920x1080 screen
                // at 96 dpi and an 800x600 window, this gives 560,240.
                screenTop = (screenHeight - height) / 2;

                result = new Rectangle((int)screenLeft, (int)screenTop, (int)width,
                    (int)height);
            }

            return result;
        }

        public override Rectangle GetWorkingArea(IViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            // The indexer throws KeyNotFoundException when the view model has no open window.
            var viewObject = _openWindows[viewModel];
            var window = (Window)viewObject;

            // Left and Top are truncated to whole numbers and used to pick the screen the window
            // sits on.
            return GetWorkingArea(new System.Drawing.Point((int)window.Left, (int)window.Top));
        }

        public override Rectangle GetWorkingArea(System.Drawing.Point point)
        {
            var screen = Screen.FromPoint(point);
            // WorkingArea excludes the taskbar and docked bars. It is converted to 96-dpi units
            // before being returned.
            return ScaleToScreen(screen.WorkingArea);
        }

        /// <summary>
        /// Scales pixels to device-independent units. For example, 2560x1400 at 120 dpi becomes
        /// 2048x1120.
        /// </summary>
        private Rectangle ScaleToScreen(Rectangle screenResolution)
        {
            using (var graph = Graphics.FromHwnd(IntPtr.Zero))
            {
                var dpiX = graph.DpiX;
                var dpiY = graph.DpiY;

                // Each value is truncated after scaling. For example, X 1919 at 120 dpi gives
                // 1535.2, which becomes 1535.
                screenResolution.X = (int)(screenResolution.X * 96 / dpiX);
                screenResolution.Y = (int)(screenResolution.Y * 96 / dpiY);
                screenResolution.Width = (int)(screenResolution.Width * 96 / dpiX);
                screenResolution.Height = (int)(screenResolution.Height * 96 / dpiY);

                return screenResolution;
            }
        }
    }
}
