/*
 * Owns the application's notification-area icon as a single shared instance. Initialise builds the
 * icon with a left double-click handler, a right-press handler and a context menu holding a
 * translated exit item, and it subscribes to ExitApplicationMessage. The right-press handler adds
 * or removes an open-window menu item depending on whether the main window is open. Both the exit
 * message and the exit item lead to ExitApplication, which runs on the dispatcher captured at
 * construction, clears session credentials and shuts WPF down. Dispose detaches the handlers and
 * releases the icon.
 */
using System;
using System.Windows.Threading;
using System.Windows.Forms;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocType(InstanceScope = InstanceScope.SingleInstance)]
    internal class SystemTray : ISystemTray
    {
        private readonly ISystemTrayAggregateService _ioc;
        private readonly Dispatcher _dispatcher;
        private MouseEventHandler _openWindowMouseDownEvent;
        private MouseEventHandler _openWindowMouseDoubleClick;
        private NotifyIcon _notifyIcon;
        private ToolStripItem _openWindow;

        internal SystemTray(ISystemTrayAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            // Captures the constructing thread's dispatcher, so the instance has to be created on
            // the UI thread that ExitApplication later marshals onto.
            _dispatcher = Dispatcher.CurrentDispatcher;
            // Handlers are kept in fields so that Dispose can unsubscribe the very same delegate
            // instances.
            _openWindowMouseDownEvent = OpenWindowMouseDown;
            _openWindowMouseDoubleClick = OpenWindowMouseDoubleClick;
        }
        public void Initialise()
        {
            // Repeated calls do nothing while an icon exists.
            if (_notifyIcon != null) return;

            _notifyIcon = new NotifyIcon();
            _notifyIcon.MouseDoubleClick += _openWindowMouseDoubleClick;
            _notifyIcon.MouseDown += _openWindowMouseDownEvent;

            // receiveDerivedMessagesToo means subclasses of ExitApplicationMessage also close the
            // application.
            _ioc.ApplicationMessenger.Register<ExitApplicationMessage>(this, receiveDerivedMessagesToo: true,
                action:
                (ExitApplicationMessage n) =>
                {
                    ExitApplication();
                });
            _notifyIcon.ContextMenuStrip = new ContextMenuStrip();

            string translatedMenu = null;
            // The translator fills translatedMenu by reference, and that text becomes the exit
            // item's label.
            StringTranslatorCs.StaticTranslateStringFromMdb("Exit Application", "S1380", (long)TranslatorId.CommandLine, ref translatedMenu);
            _notifyIcon.ContextMenuStrip.Items.Add(translatedMenu,
                image: null,
                onClick: (object o, EventArgs s) =>
                {
                    ExitApplication();
                });

            _notifyIcon.Icon = new System.Drawing.Icon(ResourceUtil.GetStream(System.Reflection.Assembly.GetExecutingAssembly(), "SystemTrayIcon.ico"));
            _notifyIcon.Visible = true;
        }
        private void OpenWindowMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            _ioc.ApplicationMessenger.Send(new OpenNewWindowMessage(alwaysInNewWindow: false));
        }
        private void OpenWindowMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            // Runs on every right press and keeps the open-window item in step with the main
            // window: it is removed and disposed while the window is open, and added while it is
            // not. Contains(null) is false, so the first press with no window open adds the item.
            if (_ioc.ViewMediator.IsViewOpen<IMainWindowViewModel>() && _notifyIcon.ContextMenuStrip.Items.Contains(_openWindow))
            {
                _notifyIcon.ContextMenuStrip.Items.Remove(_openWindow);
                _openWindow.Dispose();
                _openWindow = null;
            }
            else if (!_ioc.ViewMediator.IsViewOpen<IMainWindowViewModel>() && !_notifyIcon.ContextMenuStrip.Items.Contains(_openWindow))
            {
                string translatedMenu = null;
                StringTranslatorCs.StaticTranslateStringFromMdb("Open window", "", (long)TranslatorId.CommandLine, ref translatedMenu);
                _openWindow = _notifyIcon.ContextMenuStrip.Items.Add(translatedMenu,
                image: null,
                onClick: (object o, EventArgs s) =>
                {
                    _ioc.ApplicationMessenger.Send(new OpenNewWindowMessage(alwaysInNewWindow: false));
                });
            }
        }
        private void ExitApplication()
        {
            // When InvokeRequired is true, the method reruns itself synchronously through the
            // captured dispatcher and returns, so the icon and Application.Current are touched
            // only on that thread.
            if (_dispatcher.InvokeRequired())
            {
                _dispatcher.Invoke(() => ExitApplication());
                return;
            }

            // Hiding and clearing the icon first removes it from the notification area before the
            // process ends.
            _notifyIcon.Visible = false;
            _notifyIcon.Icon = null;

            //Try to delete any Stored Credentials during shutdown
            try
            {
                Credential credential = CredentialManager.ReadCredential("Welvidex.Opentree", CredentialType.Generic);
                // Only a credential stored with session persistence is deleted; other persistence
                // kinds stay for later runs.
                if (credential != null && credential.Persistence == CredentialPersistence.Session)
                {
                    CredentialManager.ClearCredentials("Welvidex.Opentree", CredentialType.Generic);
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged, and shutdown continues anyway.
                Serilog.Log.Warning($"{this}: unable to clear credentials on shutdown");
                Serilog.Log.Error(ex.ToString());
            }

            System.Windows.Application.Current.Shutdown();
        }


        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_notifyIcon != null)
                {
                    _notifyIcon.MouseDoubleClick -= _openWindowMouseDoubleClick;
                    _notifyIcon.MouseDown -= _openWindowMouseDownEvent;
                    _notifyIcon.Visible = false;
                    _notifyIcon.Icon = null;
                    _notifyIcon.Dispose();
                }
            }
            // Set to null even when not disposing, so a later Initialise would build a fresh icon.
            _notifyIcon = null;
        }
    }
    #endregion
}
