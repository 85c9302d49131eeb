/*
 * Opens a downloaded document on the local machine in one of two ways. If the application has no
 * Windows name, the path goes to the shell, which picks the program associated with the file.
 * Otherwise the application's open command is read from the registry classes root: the first
 * quoted text in it becomes the executable, and the document path is passed as a quoted argument.
 * Every failure is logged and turns into a completed task. Nothing is awaited, so Run finishes
 * synchronously.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Microsoft.Win32;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// LocalPath and Application have public setters, so they can be changed after the constructor
    /// has checked them.
    /// </summary>
    public class OpenDocumentUowInput
    {
        public string                LocalPath   { get; set; }

        public ApplicationDto        Application { get; set; }

        public IClusterModel         Connection  { get; }

        public CancellationToken     CancellationToken { get; }

        public OpenDocumentUowInput(string localPath, ApplicationDto application, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty or whitespace path is rejected with ArgumentNullException, just like a null
            // one.
            if (string.IsNullOrWhiteSpace(localPath))
            {
                throw new ArgumentNullException(nameof(localPath));
            }

            LocalPath         = localPath;
            Application       = application ?? throw new ArgumentNullException(nameof(application));
            Connection        = connection  ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class OpenDocumentUow
        : IOpenDocumentUow
    {
        private readonly IOpenDocumentUowAggregateService _ioc;
        private readonly OpenDocumentUowInput             _input;

        public OpenDocumentUow(IOpenDocumentUowAggregateService ioc, OpenDocumentUowInput input)
        {
            _ioc      = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input    = input ?? throw new ArgumentNullException(nameof(input));
        }

        public Task Run()
        {
            // Open the document using the default windows program
            try
            {
                // This name decides the route: null, empty or whitespace means the shell opens the
                // file; anything else triggers the registry lookup.
                var registryTarget = _input.Application.WindowsName;

                // A missing file ends the run with only a warning, before any process is started.
                if (!File.Exists(_input.LocalPath))
                {
                    Log.Warning($"{this}: Local file {_input.LocalPath} wasn't found");
                    return Task.CompletedTask;
                }

                if (string.IsNullOrWhiteSpace(registryTarget))
                {
                    Log.Debug($"{this}: Opening \"{_input.LocalPath}\" with windows.");

                    // UseShellExecute set to true lets Windows choose the program from the file's
                    // association instead of running the path as an executable.
                    using var process =
                        new System.Diagnostics.Process
                        {
                            StartInfo = new System.Diagnostics.ProcessStartInfo(_input.LocalPath)
                                        { UseShellExecute = true }
                        };

                    // Start returns false when no new process was started; that case only logs a
                    // warning.
                    if (!process.Start())
                    {
                        Log.Warning($"{this}: Failed to start process");
                    }

                    return Task.CompletedTask;
                }

                Log.Verbose($"{this}: Looking for registry key by {registryTarget}");

                // The name is turned into a classes-root subkey path. For example, a name "X.Doc"
                // gives the path "X.Doc\shell\open\command\".
                using var keyValue = RegistryHelper.OpenClassesRootSubkey(registryTarget + "\\shell\\open\\command\\");

                // A missing key ends the run with a warning; the document stays unopened.
                if (keyValue == null)
                {
                    Log.Warning($"{this}: Could not find registry key for {registryTarget}");
                    return Task.CompletedTask;
                }

                Log.Verbose($"{this}: Found value: {keyValue.GetValue(string.Empty)}");
                // GetValue with an empty name reads the key's default value. The regex takes the
                // first double-quoted run, and match.Value keeps the quotes. For example, the
                // value "\"app.exe\" \"%1\"" yields "\"app.exe\"", and the rest, including "%1",
                // is ignored.
                var match = Regex.Match(Convert.ToString(keyValue.GetValue(string.Empty)), "\"([^\"]*)\"");

                Log.Debug($"{this}: Starting '{match}' with args \"{_input.LocalPath}\"");

                using var applicationProcess = new System.Diagnostics.Process();
                applicationProcess.StartInfo.FileName  = match.Value;
                // The path is wrapped in quotes so that a path with spaces arrives as a single
                // argument.
                applicationProcess.StartInfo.Arguments = "\"" + _input.LocalPath + "\"";

                if (!applicationProcess.Start())
                {
                    Log.Warning($"{this}: Failed to start process");
                }

                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Open failed");
                Log.Error(e.ToString());
                return Task.CompletedTask;
            }
        }
    }
}
