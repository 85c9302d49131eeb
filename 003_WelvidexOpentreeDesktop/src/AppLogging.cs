using System;
using System.IO;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Welvidex.Opentree.Desktop
{
    public partial class App
    {
        /// <summary>
        /// Sends the log, marked with the product's name, to the debugger and to a daily file under
        /// the user's local application data. The returned switch holds the product's level until
        /// the configured one is applied.
        /// </summary>
        private LoggingLevelSwitch InitializeLogging()
        {
            var product = _ioc.CoreModel().Product();
            var levelSwitch = new LoggingLevelSwitch(product.LogLevel);
            var logFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), product.Name, "Logs");

            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(levelSwitch)
                .Enrich.WithProperty("ApplicationName", product.Name)
                .WriteTo.Debug(outputTemplate: LogTemplate)
                .WriteTo.File(Path.Combine(logFolder, "Desktop-.log"), rollingInterval: RollingInterval.Day,
                    outputTemplate: LogTemplate)
                .CreateLogger();

            return levelSwitch;
        }
    }
}
