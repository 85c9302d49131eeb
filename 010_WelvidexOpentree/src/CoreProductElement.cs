using System;
using System.Diagnostics;
using System.Linq;
using Serilog.Events;

namespace Welvidex.Opentree
{
    /// <summary>
    /// An element used to obtain information about an entity.
    /// </summary>
    public class CoreProductElement : ICoreProductElement
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The minimum level at which logging should occur.
        /// </summary>
        public LogEventLevel LogLevel { get; set; }

        /// <summary>
        /// Defaults the log level to Information.
        /// </summary>
        public void Initialise(
            Guid id,
            string name)
        {
            Initialise(id, name, LogEventLevel.Information);
        }

        public void Initialise(
            Guid id,
            string name,
            LogEventLevel logLevel)
        {
            // Guid.Empty is rejected, so an initialised product always has a real id.
            if (id == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(id));
            }

            // Whitespace-only names are rejected as well. A name that passes is stored untrimmed.
            if (string.IsNullOrEmpty(name) ||
                string.IsNullOrEmpty(name.Trim()))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // Assigned only after both checks pass, so a rejected call leaves the earlier values
            // intact.
            Id = id;
            Name = name;
            LogLevel = logLevel;
        }

        /// <summary>
        /// Internal so that Product() is the only creator.
        /// </summary>
        internal CoreProductElement()
        { }

        /// <summary>
        /// Gets the number of local instances of the client running
        /// on the device.
        /// </summary>
        public int GetInstanceCount() =>
            Process
                .GetProcesses()
                .Where(process => process.ProcessName.Equals(Process.GetCurrentProcess().ProcessName, StringComparison.OrdinalIgnoreCase))
                .Count();
    }
}
