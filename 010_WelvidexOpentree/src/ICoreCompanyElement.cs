using System.Runtime.InteropServices;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an element that contains information about the company.
    /// </summary>
    [ComVisible(false)]
    public interface ICoreCompanyElement : ICoreElement
    {
        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the full name of the company.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gets the program file path.
        /// </summary>
        string ProgramFilesPath { get; }

        /// <summary>
        /// Gets the common app data path of the system.
        /// </summary>
        string CommonAppDataPath { get; }

        /// <summary>
        /// Gets the app data path for the user.
        /// </summary>
        string AppDataPath { get; }
    }
}
