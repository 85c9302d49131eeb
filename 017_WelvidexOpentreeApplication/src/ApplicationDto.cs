using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Describes an application that can open documents. Plugin and context links are held as IDs
    /// only, so a lookup is needed to reach either.
    /// </summary>
    public class ApplicationDto
    {
        /// <summary>
        /// The application ID.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The application's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The application's description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The application's parameters.
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// The Windows executable name, if it is a desktop application.
        /// </summary>
        public string WindowsName { get; set; }

        /// <summary>
        /// The plugin ID.
        /// </summary>
        public long PluginId { get; set; }

        /// <summary>
        /// The context ID.
        /// </summary>
        public long ContextId { get; set; }
    }
}
