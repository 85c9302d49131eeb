/*
 * Decides whether this process is the main instance by trying to host the named pipe
 * "Opentree.Desktop", limited to the current user, and forwards a second launch's "path" argument
 * to that main instance. TryCreateInstance starts the pipe server in CreateInstance, and the
 * static MainInstance flag records the result. A later process calls NotifyMainInstance, which
 * connects as a client. The server then asks the client for its path through the Navigation
 * callback and passes the path to ApplicationMessenger as a RequestNavigationNotification. The
 * server then listens again for the next client.
 */
namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Linq;
    using System.Security.Principal;
    using PipeMethodCalls;
    using Serilog;
    using Welvidex.Opentree.CommandLine;
    using Welvidex.Opentree.Application;
    using System.Threading.Tasks;

    public class ApplicationInstanceHandler
    {
        /// <summary>
        /// Written by TryCreateInstance and also set to false in CreateInstance's catch block, so
        /// it may change after TryCreateInstance has returned.
        /// </summary>
        public static bool MainInstance { get; set; }
        public static IApplicationMessenger ApplicationMessenger { get; set; }

        public static async Task<bool> TryCreateInstance()
        {
            // Once this process has won the pipe, later calls return without starting a second
            // server.
            if (MainInstance)
            {
                return true;
            }

            try
            {
                Task pipeServerTask = CreateInstance();
                // CreateInstance catches its own exceptions, so its task finishes early only when
                // the pipe cannot be created. If it is still waiting for a client after 500 ms,
                // this process owns the pipe. The server task is left running and is never
                // awaited.
                var winner = await Task.WhenAny(pipeServerTask, Task.Delay(millisecondsDelay: 500));

                if (ReferenceEquals(pipeServerTask, winner))
                {
                    MainInstance = false;
                }
                else
                {
                    MainInstance = true;
                }
            }
            catch (Exception ex)
            {
                Log.Debug("InstanceHandler: pipe server already running");
                Log.Error(ex.ToString());

                MainInstance = false;
            }

            return MainInstance;
        }

        public static async Task NotifyMainInstance()
        {
            var context = new System.Text.StringBuilder();
            var getArguments = new GetArguments(context, new IArgument[]
            {
                new Argument
                {
                    ArgumentName = "path",
                    Description = "Open at path",
                    Optional = true
                }
            });

            getArguments.Execute();

            Log.Debug($"InstanceHandler: {getArguments.ArgumentContainer}");

            // Trailing separators are trimmed, so "C:\docs\" becomes "C:\docs". Without the
            // argument, an empty string is sent.
            var request = getArguments.ArgumentContainer.Contains("path") ?
                getArguments.ArgumentContainer.GetArgument("path").ActualValue.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : string.Empty;

            using (var client = new PipeClientWithCallback<Navigation, Navigation>("Opentree.Desktop",
                () => new Navigation(request), PipeOptions.CurrentUserOnly, TokenImpersonationLevel.Impersonation, HandleInheritability.None))
            {
                client.SetLogger(log => Log.Debug(log));

                await client.ConnectAsync();
                // The result is not used; the server's own handler is a Navigation with no path.
                string messageReceived = await client.InvokeAsync(options => options.GetPath("", ""));
            }
        }

        private static async Task CreateInstance()
        {
            try
            {
                using (var server = new PipeServerWithCallback<Navigation, Navigation>("Opentree.Desktop",
                    () => new Navigation(), PipeOptions.CurrentUserOnly))
                {
                    server.SetLogger(log => Log.Debug(log));

                    await server.WaitForConnectionAsync();
                    // GetPath runs on the client's handler, which holds the path that client
                    // passed in.
                    string path = await server.InvokeAsync(options => options.GetPath("", ""));

                    if (ApplicationMessenger != null)
                    {
                        var request = new RequestNavigationNotification
                        {
                            Path = path
                        };

                        ApplicationMessenger.Send(request);
                    }
                }

                // The using block has already disposed of this pipe, so the recursive call creates
                // a new one and serves one client at a time.
                await CreateInstance();
            }
            catch (Exception)
            {
                Log.Debug("InstanceHandler: pipe server already running");
                MainInstance = false;
            }
        }

        private class Navigation
        {
            public string Path { get; set; }

            public Navigation()
            {
            }

            public Navigation(string path)
            {
                this.Path = path;
            }

            public string GetPath(string a, string b)
            {
                if (!string.IsNullOrWhiteSpace(this.Path))
                {
                    // Only the text after the last ':' is kept, with '/' turned into '\'. For
                    // example, "a:b/c" gives "b\c".
                    return System.Uri.UnescapeDataString(this.Path).Split(new char[] { ':' }).Last().Replace('/', '\\');
                }

                return this.Path;
            }
        }
    }
}
