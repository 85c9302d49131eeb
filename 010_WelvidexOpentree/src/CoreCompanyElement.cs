using System;
using System.IO;

namespace Welvidex.Opentree
{
    /// <summary>
    /// An element used to obtain information about an entity.
    /// </summary>
    public class CoreCompanyElement : ICoreCompanyElement
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; } = "Welvidex";

        /// <summary>
        /// Gets the full name.
        /// </summary>
        public string FullName { get; } = "Welvidex Ltd.";

        /// <summary>
        /// Gets the program files path.
        /// </summary>
        public string ProgramFilesPath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                Name);

        /// <summary>
        /// Gets the common app data path.
        /// </summary>
        public string CommonAppDataPath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Name);

        /// <summary>
        /// Gets the app data path.
        /// </summary>
        public string AppDataPath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Name);

        /// <summary>
        /// Internal so that Company() is the only creator. The paths are recomputed on each access
        /// from the current special folders and Name.
        /// </summary>
        internal CoreCompanyElement()
        { }
    }
}
