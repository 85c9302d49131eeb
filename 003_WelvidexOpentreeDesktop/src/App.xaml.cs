/*
 * Hosts the WPF application's startup and shutdown for a single running instance. The static
 * constructor installs an assembly-resolve fallback and last-chance error logging. OnStartup then
 * runs InitializeAsync, which builds the Autofac container, sets up logging, settings, theme and
 * the licence check, and shows the sign-in dialog through StartApplicationLifetime. When sign-in
 * finishes, main windows are opened or reused by ShowMainWindow. A LogoutMessage, sent either
 * explicitly or by an unauthorized web request, clears the signed-in identity and runs
 * StartApplicationLifetime again. The resolved aggregate service _ioc and the captured UI
 * _dispatcher are shared by every later callback.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.CommandLine;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.PdfTron;
using Welvidex.Opentree.Licensing;
using Microsoft.Win32;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Filters;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        #region Fields

        /// <summary>
        /// Serilog output template; ApplicationName must be supplied as a property by the logger
        /// configuration for that slot to be filled.
        /// </summary>
        private const string LogTemplate =
            "{Timestamp:HH:mm:ss} ({ApplicationName}) [{Level}] {Message}{NewLine}{Exception}";

        /// <summary>
        /// When set, each assembly-resolve request is logged at Debug level before the lookup is
        /// attempted.
        /// </summary>
        public static bool LogAssemblyResolves { get; set; }
        /// <summary>
        /// Assigned only by ShowSplashScreen; if that method is compiled out, this stays null and
        /// every `?.Close` call on it does nothing.
        /// </summary>
        private static SplashScreen _splashScreen;

        /// <summary>
        /// UI dispatcher captured inside the UI setup block so that handlers running on background
        /// threads can marshal view work back to it.
        /// </summary>
        private Dispatcher _dispatcher;
        private IContainer _container;
        private IAppAggregateService _ioc;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once before the first App instance is created, so the resolver and the error hooks
        /// are in place before any dependent assembly loads.
        /// </summary>
        static App()
        {
            // A second launch forwards itself to the already running instance; OnStartup repeats
            // the same check to shut this process down.
            if (!ApplicationInstanceHandler.TryCreateInstance().Result)
            {
                ApplicationInstanceHandler.NotifyMainInstance().Wait();
            }

            AppDomain.CurrentDomain.AssemblyResolve += (o, s) =>
            {
                // The handler can fire before Serilog is configured, so a failure while logging
                // must not stop the assembly lookup.
                try
                {
                    if (LogAssemblyResolves)
                    {
                        Log.Debug($"App: {s.RequestingAssembly?.GetName().Name} Attempting to load assembly {s.Name}");
                    }
                }
                catch
                {
                    // Pre-logging component
                }


                // The loader looks relative to the executing assembly first; PATH is probed only
                // when that returns null.
                var assembly = AssemblyLoader.LoadAssembly(Assembly.GetExecutingAssembly(), s.Name);

                // Satellite resource lookups are excluded from probing; returning null lets the
                // runtime fall back to the neutral resources.
                if (assembly == null && !s.Name.Contains(".resources"))
                {
                    string envPath = Environment.GetEnvironmentVariable("PATH");
                    foreach (var item in envPath.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var perhapsAssembly = Path.Combine(item, new AssemblyName(s.Name).Name + ".dll");
                        if (File.Exists(perhapsAssembly))
                        {
                            assembly = Assembly.LoadFrom(perhapsAssembly);
                            break;
                        }

                    }
                }


                return assembly;
            };


            // These last-chance hooks only log; they do not keep the process alive.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogError(GetErrorMessage(e.ExceptionObject));
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException +=
                (s, e) => LogError(GetErrorMessage(e.Exception));
        }

        public App()
        {


            // Only unauthorized HTTP failures are marked handled and turned into a logout. Any
            // other exception keeps WPF's default unhandled behaviour.
            Current.DispatcherUnhandledException += (sender, e) =>
            {
                if (e.Exception is WebApi.HttpRequestUnauthorizedException)
                {
                    e.Handled = true;
                    _ioc.ApplicationMessenger.Send(new LogoutMessage());
                }
            };
        }

        #endregion

        #region Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            // Shuts this process down when another instance already holds the single-instance
            // slot.
            if (!ApplicationInstanceHandler.TryCreateInstance().Result)
            {
                Current.Shutdown();
                return;
            }

            // Closing the sign-in dialog or the last main window does not end the process; only
            // the explicit Current.Shutdown calls in CancelAction, LicenceCheck and a failed start do.
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // Initialization is started without being awaited. The continuation runs only if it
            // faults, and it may run off the UI thread, so Shutdown is marshalled through the
            // Dispatcher.
            InitializeAsync().ContinueWith(t =>
            {
                // t.Exception is an AggregateException, so the logged text includes each inner
                // exception.
                LogError(GetErrorMessage(t.Exception));
                Dispatcher.Invoke(() => Current.Shutdown());
            }, TaskContinuationOptions.OnlyOnFaulted);
        }


        /// <summary>
        /// The null-conditionals cover an exit that happens before InitializeAsync has assigned
        /// _ioc or _container.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            Log.Debug($"{this}: Application exit");

            _ioc?.ApplicationMessenger.Unregister(this);
            // Disposing the container also disposes the disposable components it created.
            _container?.Dispose();
            base.OnExit(e);
        }


        private async Task InitializeAsync()
        {
            // Components are registered by scanning these assemblies by name; a type in an
            // assembly left off this list cannot be resolved.
            _container = InitialiseIocContainer.Initialise(new[]
            {
                "Welvidex.Opentree.Core",
                "Welvidex.Opentree.Models",
                "Welvidex.Opentree.WebApi",
                "Welvidex.Opentree.Desktop.Core",
                "Welvidex.Opentree.Desktop.Common",
                "Welvidex.Opentree.Desktop.ExplorerControl",
                "Welvidex.Opentree.Desktop.Resources",
                "Welvidex.Opentree.Desktop.PdfTron"
            });

            _ioc = _container.Resolve<IAppAggregateService>();

            // Product identity is set before logging and settings so that later steps can read it.
            _ioc.CoreModel().Product().Initialise(System.Guid.Parse(Core.Resource.ProductResources.ProductId),
                Core.Resource.ProductResources.ProductName);

            // Returns the switch that ApplyConfiguredLogLevel adjusts once the stored settings are
            // loaded.
            var levelSwitch = InitializeLogging();

            // Logout flow: subscribers can veto it by setting IsCancelled on the query. Otherwise
            // logged-out is broadcast, the cluster identity is removed from the connection, and
            // the sign-in dialog is shown again with bootup false.
            _ioc.ApplicationMessenger.Register<LogoutMessage>(this, async n =>
            {
                var response = new QueryLogoutMessage();
                _ioc.ApplicationMessenger.Send(response);

                if (response.IsCancelled)
                {
                    return;
                }
                _ioc.ApplicationMessenger.Send(new LoggedOutMessage());
                await _ioc.ApplicationMessenger.SendAsync(new LoggedOutMessage());

                _ioc.NetworkDomain.Connection.RemoveElement(
                    _ioc.NetworkDomain.Connection.GetElement<IClusterIdentityElement>());

                StartApplicationLifetime(false);
            }, true);


            // Gives the single-instance handler the messenger, so activity from another launch can
            // be relayed as messages.
            ApplicationInstanceHandler.ApplicationMessenger = _ioc.ApplicationMessenger;

            var settings = await _ioc.ApplicationInfo.GetSettings();
            ApplyConfiguredLogLevel(levelSwitch, settings);

            await _ioc.Settings.Initialise(CultureInfo.CurrentCulture);

            // UI setup must run on the UI thread. Passing the core cancellation token stops this
            // block from running if the application is already shutting down.
            await Dispatcher.InvokeAsync(
                () =>
                {
                    Log.Information("UI Setup..");
                    _ioc.SetupCoreUIDispatcher().Setup();

                    _dispatcher = Dispatcher.CurrentDispatcher;

                    Log.Information("PDFTron Setup..");
                    PdfTronInstance.Initialize();
                    
                    Log.Information("Apply theme..");
                    ThemeManager.ApplyTo(this);

                    // Runs before the sign-in dialog is shown; a failed licence calls
                    // Current.Shutdown from inside this block.
                    LicenceCheck();

                    Log.Information("Start application liftime..");
                    StartApplicationLifetime(true);

                }, DispatcherPriority.Normal,
                _ioc.ApplicationInfo.CoreCancellationToken
            );
        }

        /// <summary>
        /// Precedence runs stored setting, then the machine registry value, then command-line
        /// flags. The flags are tested in order, so the last match wins: "--debug --error" gives
        /// Error.
        /// </summary>
        private void ApplyConfiguredLogLevel(LoggingLevelSwitch levelSwitch, ApplicationSettings settings)
        {
            // Opens the 64-bit registry view explicitly, so a 32-bit process still reads the
            // 64-bit HKLM key.
            var baseKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            var subKey64 = baseKey64.OpenSubKey(@"SOFTWARE\Welvidex\Opentree");
            var logLevelObj = subKey64 ?.GetValue("LogLevel");

            // Warning is the fallback passed to Parse for a missing or unparsable value.
            var level = settings.LogLevel.Parse(true, LogEventLevel.Warning);

            // Overwrite logging level if set in the registry
            if (logLevelObj != null)
            {
                level = logLevelObj.Parse(true, LogEventLevel.Warning);
            }

            // Override logging level if command-line property is set
            if (Environment.CommandLine.Contains("--debug"))
            {
                level = LogEventLevel.Debug;
            }

            if (Environment.CommandLine.Contains("--verbose"))
            {
                level = LogEventLevel.Verbose;
            }

            if (Environment.CommandLine.Contains("--information"))
            {
                level = LogEventLevel.Information;
            }

            if (Environment.CommandLine.Contains("--info"))
            {
                level = LogEventLevel.Information;
            }

            if (Environment.CommandLine.Contains("--warn"))
            {
                level = LogEventLevel.Warning;
            }

            if (Environment.CommandLine.Contains("--error"))
            {
                level = LogEventLevel.Error;
            }


            Log.Information($"Setting Minimum Log Level: '{level}'");


            // The switch changes the level of the running logger at once; the product model keeps
            // the same value for other components to read.
            levelSwitch.MinimumLevel = level;
            _ioc.CoreModel().Product().LogLevel = levelSwitch.MinimumLevel;
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless the SHOWSPLASHSCREEN symbol is
        /// defined.
        /// </summary>
        [Conditional("SHOWSPLASHSCREEN")]
        private static void ShowSplashScreen()
        {
            _splashScreen = new SplashScreen("SplashScreen.png");
            _splashScreen.Show(false, true);
        }

        private void LicenceCheck()
        {
            Log.Information("Starting Licence Check");
            // Enables the licensing wizard before checkout, so a missing licence can be handled
            // interactively.
            LicensingHelper.SetShowWizard(true);
            var licenceResult = LicensingHelper.MultipleCheckOut(new List<string>
            {
                "OPENTREE_BASE",
                "OPENTREE_CLIENT"
            });
            if (!licenceResult)
            {
                _splashScreen?.Close(TimeSpan.FromMilliseconds(500));
            }

            var internalVersion = LicensingHelper.InternalVersion();
            var educationalVersion = LicensingHelper.EducationalVersion();

            // Only the client feature decides whether the application continues.
            if (!LicensingHelper.TestFeature("OPENTREE_CLIENT", 0))
            {
                Log.Information($"Licence check failed");
                
                _splashScreen?.Close(TimeSpan.FromMilliseconds(500));
                Current.Shutdown();
            }
            else
            {
                Log.Information($"Licence check successful");
                Log.Information($"  Internal    ({internalVersion.ToString()})");
                Log.Information($"  Educational ({educationalVersion.ToString()})");
            }
        }

        /// <summary>
        /// Builds and shows the sign-in dialog. bootup is true on first start and false after a
        /// logout.
        /// </summary>
        private void StartApplicationLifetime(bool bootup)
        {
            var startupViewModel =
                _ioc.CreateStartupViewModel(new StartupViewModelInput(bootup,
                    _ioc.ApplicationInfo.CoreCancellationToken));
            var startupView = _ioc.CreateStartupView(new StartupViewInput(startupViewModel));

            // Any cancel exits the application; the dialog is closed first only when the success
            // flag (Item2) is false.
            startupViewModel.CancelAction = p =>
            {
                if (!p.Item2)
                {
                    _ioc.ViewMediator.CloseView(startupViewModel);
                }

                Current.Shutdown();
            };

            // Runs after a successful sign-in. It stores the chosen user on the connection, sets
            // up the tray and opens the first main window, and only then subscribes to navigation
            // messages and closes the dialog.
            startupViewModel.FinishAction = async o =>
            {
                var userPage =
                    startupViewModel.Pages.OfType<IAuthenticationPageViewModel>().First();

                // replace: true swaps out any identity element left from an earlier session.
                _ioc.NetworkDomain.Connection.AddElement(userPage.ChosenUser, replace: true);

                _dispatcher.Invoke(() => _ioc.SystemTray.Initialise());

                var arguments = new GetArguments(new StringBuilder(),
                    new Argument
                    {
                        ArgumentName = "path",
                        Description = "Open at path",
                        Optional = true
                    }
                );
                arguments.Execute();

                Log.Debug($"{this}: {arguments.ArgumentContainer}");
                // Trailing separators are trimmed, e.g. "C:\Data\" becomes "C:\Data". Without the
                // argument the path is empty.
                var path = arguments.ArgumentContainer.Contains("path")
                    ? arguments.ArgumentContainer.GetArgument("path").ActualValue.TrimEnd(
                        Path.DirectorySeparatorChar,
                        Path.AltDirectorySeparatorChar)
                    : string.Empty;

                // The view manager must be initialised against the signed-in connection before the
                // main window asks for views.
                await _ioc.ViewManager.Initialise(_ioc.NetworkDomain.Connection,
                    _ioc.ApplicationInfo.CoreCancellationToken);

                // The first window after sign-in always starts fresh.
                await ShowMainWindow(path, true);

                _ioc.ApplicationMessenger.Register<RequestNavigationNotification>(this, true, async n =>
                    {
                        await ShowMainWindow(n?.Path, false);
                    }
                    , false);

                _ioc.ApplicationMessenger.Register<OpenNewWindowMessage>(this, true, async n =>
                    {
                        await ShowMainWindow(string.Empty, n.AlwaysInNewWindow);
                    }
                    , true);

                // The startup dialog is closed only after the message handlers exist, so no
                // navigation request arrives while nothing is subscribed.
                await _dispatcher.InvokeAsync(() => _ioc.ViewMediator.CloseView(startupViewModel),
                    DispatcherPriority.Normal,
                    _ioc.ApplicationInfo.CoreCancellationToken);
            };

            _splashScreen?.Close(TimeSpan.FromMilliseconds(500));
            _ioc.ViewMediator.ShowDialog(startupView, StartupLocation.CenterScreen);
        }

        private async Task ShowMainWindow(string path, bool alwaysInNewWindow)
        {
            // According to design we only want one Main window to be maintained at any one point in time. If we are already
            // running in a main window context if we launch with the show window command line param we need to close this window
            // instead of reusing it. This is so that we can have a fresh window for the caller in that case.
            if (alwaysInNewWindow)
            {
                foreach (var viewModel in _ioc.ViewMediator.OpenWindows.Keys.Where(viewModel =>
                    viewModel is IMainWindowViewModel))
                {
                    _ioc.ViewMediator.CloseView(viewModel);
                }
            }

            // A null response means the server reported the view as not found.
            var viewResponse = await GetView();
            var existingContext =
                _ioc.ViewMediator.OpenWindows.Keys.OfType<IMainWindowViewModel>().FirstOrDefault();

            // Keeps an existing main window only if its ViewId is still among the server's views.
            // E.g. ViewId 7 with views {3, 5} closes it and a new window is created.
            if (existingContext != null &&
                (viewResponse == null || viewResponse.Views.All(i => i.Id != existingContext.ViewId)))
            {
                _ioc.ViewMediator.CloseView(existingContext);
                existingContext = null;
            }

            if (existingContext == null || alwaysInNewWindow)
            {
                // The view model is created on the UI thread, but its Initialise is awaited
                // outside that block so the dispatcher is not held during loading.
                var vm = await _dispatcher.InvokeAsync(
                        () => _ioc.CreateMainWindowViewModel(
                            new MainWindowViewModelInput(path, _ioc.NetworkDomain.Connection,
                                _ioc.ApplicationInfo.CoreCancellationToken)),
                    DispatcherPriority.Normal,
                    _ioc.ApplicationInfo.CoreCancellationToken);

                await vm.Initialise();

                await _dispatcher.InvokeAsync(() =>
                    {
                        var view = _ioc.CreateMainWindowView(new MainWindowViewInput(vm));
                        _ioc.ViewMediator.ShowView(view);
                        _ioc.ViewMediator.BringToFront(vm);
                    }
                    , DispatcherPriority.Normal,
                    _ioc.ApplicationInfo.CoreCancellationToken);
            }
            else
            {
                await _dispatcher.InvokeAsync(() =>
                    {
                        // Reuse path: the existing main window is brought forward, and a non-blank
                        // path is passed on as a navigation message instead of opening a window.
                        var mainWindow = _ioc.ViewMediator.OpenWindows.Keys.First(viewModel =>
                            viewModel is IMainWindowViewModel);
                        _ioc.ViewMediator.BringToFront(mainWindow);
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            _ioc.ApplicationMessenger.Send(new GotoFullPathMessage(path));
                        }
                    }
                    , DispatcherPriority.Normal, _ioc.ApplicationInfo.CoreCancellationToken);
            }
        }

        /// <summary>
        /// Returns null only for a view-not-found fault; any other exception reaches the caller.
        /// </summary>
        private async Task<GetViewsResponse> GetView()
        {
            GetViewsResponse getViewsResponse = null;

            try
            {
                getViewsResponse = await _ioc.GetViewsUow(new GetViewsUowInput(_ioc.NetworkDomain.Connection,
                    _ioc.ApplicationInfo.CoreCancellationToken)).Run();
            }
            catch (WebApi.WebApiFaultException<ViewNotFoundFault> f)
            {
                Log.Warning($"{this}: Failed to get view");
                Log.Error(f.ToString());
            }

            return getViewsResponse;
        }

        private static void LogError(string msg)
        {
            // Serilog's default logger is a SilentLogger, so before logging is configured errors
            // go to the Windows event log under the product name.
            if (Log.Logger is null || Log.Logger.GetType().Name.Contains("SilentLogger"))
            {
                EventLog.WriteEntry(Core.Resource.ProductResources.ProductName, msg, EventLogEntryType.Error);
                return;
            }

            Log.Fatal(msg);
        }

        /// <summary>
        /// A non-Exception object, which UnhandledException can deliver, is reported by its type
        /// name only; an Exception gives its full ToString with stack trace.
        /// </summary>
        private static string GetErrorMessage(object error)
        {
            if (!(error is Exception exception))
            {
                return "An unhandled exception occurred: " + error.GetType().FullName;
            }

            return exception.ToString();
        }

        #endregion
    }
}
