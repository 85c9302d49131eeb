using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Application-wide settings, session identity and the core cancellation token.
    /// </summary>
    public interface IApplicationInfo
    {
        /// <summary>
        /// Gets the application settings.
        /// </summary>
        Task<ApplicationSettings> GetSettings();

        /// <summary>
        /// Saves the application settings
        /// </summary>
        /// <param name="settings">If null will persist the current instance, otherwise will persist the provided set of settings.</param>
        Task SaveSettings(ApplicationSettings settings = null);

        /// <summary>
        /// Updates the Opentree Service URI and save the settings.
        /// </summary>
        /// <param name="opentreeServiceUri"></param>
        Task UpdateOpentreeServiceUri(string opentreeServiceUri);

        /// <summary>
        /// Gets the application session identifier.
        /// </summary>
        /// <value>
        /// The session identifier.
        /// </value>
        Guid SessionId {get;}

        /// <summary>
        /// Gets the application data path.
        /// </summary>
        /// <value>
        /// The application data path.
        /// </value>
        string ApplicationDataPath { get; }

        /// <summary>
        /// Gets the core cancellation token.
        /// </summary>
        CancellationToken CoreCancellationToken { get; }
    }
}
