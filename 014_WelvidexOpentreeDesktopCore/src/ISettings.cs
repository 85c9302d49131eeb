using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Local settings store, covering database location, culture and language mapping. Initialise
    /// must run before the culture and language values are read.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Gets the name of the database defined for the settings: OT-LOCAL
        /// </summary>
        string DatabaseName { get; }

        /// <summary>
        /// Gets the Permanent data storage ppath C:\ProgramData\Welvidex\Opentree\V1\<instance>\<databasename>
        /// </summary>
        string PathToProgramData { get; }
        /// <summary>
        /// Gets the database file path, Permanent data storage path C:\\ProgramData\\Welvidex\\Opentree\\V1\\<LocalServicePortocol>\\<databasename>\\settings.db
        /// </summary>
        string PathToDatabase { get; }

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        System.Globalization.CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Gets the Language Id.
        /// </summary>
        int LanguageId { get;}

        /// <summary>
        /// Gets the Language Dictionary: Dictionary<LanguageId, CultureCode>
        /// </summary>
        Dictionary<int, string> LanguageDictionary { get; }


        /// <summary>
        /// Initialises the Settings Service and loads the settings from server.
        /// </summary>
        Task Initialise(System.Globalization.CultureInfo currentCulture);

    }
}
