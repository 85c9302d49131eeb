using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Configuration;

using Serilog;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Registered as a singleton, so the language dictionary and paths set by Initialise are shared
    /// by every consumer for the life of the container.
    /// </summary>
    [IocType(InstanceScope.Singleton)]
    internal class Settings : ISettings
    {
        #region Private Members

        private readonly ISettingsAggregateService _ioc;

        #endregion Private Members

        #region Properties

        public string DatabaseName => "Opentree.mdb";

        public string PathToProgramData { get; private set; }

        public string PathToDatabase { get; private set; }

        public CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Zero when no culture has been set yet, otherwise the culture's LCID, for example 1033
        /// for en-US.
        /// </summary>
        public int LanguageId
        {
            get
            {
                if (this.CurrentCulture == null)
                {
                    return 0;
                }

                return this.CurrentCulture.LCID;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when LanguageId is not a key read from the Languages table,
        /// including the zero returned before Initialise sets a culture.
        /// </summary>
        public string GetLanguageShortName()
        {
            return this.LanguageDictionary[this.LanguageId];
        }

        /// <summary>
        /// Keyed by the Int16 in column 1 of the Languages table, valued with the name in column 0;
        /// a repeated id keeps the last name read.
        /// </summary>
        public Dictionary<int, string> LanguageDictionary { get; } = new Dictionary<int, string>();

        #endregion Properties

        #region Constructor(s)

        public Settings(ISettingsAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        #endregion Constructor(s)

        #region ISettings Implementation

        /// <summary>
        /// The steps must run in this order: the paths are set before UpdateAssets writes the
        /// database there, and the database must be in place before the Languages query and the
        /// translator open it. Any exception is logged and rethrown to the caller.
        /// </summary>
        public async Task Initialise(CultureInfo currentCulture)
        {
            Log.Debug($"{this}: Initialise languages");

            try
            {
                //Define the path to the program data
                PathToProgramData = this.GetProgramDataFolder();
                // Only the folder comes from configuration; the file name is always DatabaseName.
                PathToDatabase = Path.Combine(PathToProgramData, this.DatabaseName);
                this.CurrentCulture = currentCulture;

                //Check if the user has the assets in its program data & unpack them if not. This must be synchronous because the unpacking process must be completed prior accessing any other information
                await this.UpdateAssets(PathToProgramData);

                //Read the languages
                const string query = "Select * from Languages";

                using var reader = new DatabaseReaderCs(PathToDatabase, query, true);
                reader.SetQuery(query);
                if (reader.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var languageName = reader.GetString(0);
                        Log.Debug($"{this}: Found language {languageName}");
                        // Rows with a null name are skipped, so their id never enters
                        // LanguageDictionary.
                        if (languageName != null)
                        {
                            LanguageDictionary[reader.GetInt16(1)] = languageName;
                        }
                    }
                }
                else
                {
                    Log.Error($"{this}: Reading db failed");
                }

                //Load the translator
                if (!StringTranslatorCs.CreateInstance(PathToDatabase, (long)TranslatorId.CommandLine,
                    this.LanguageId))
                {
                    Log.Error($"{this}: Failed to set language");
                }

                Log.Debug($"{this}: Language initialised");
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Failed to initialise languages");
                Log.Error(ex.ToString());
                throw;
            }
        }

        #endregion ISettings Implementation

        #region Private Methods

        /// <summary>
        /// Unpacks the bundled database on first run, when the folder or the version file is
        /// missing, and recopies it when the stored version is lower than the executing assembly's
        /// version. Failures are logged, not thrown, so Initialise then goes on with whatever file
        /// is on disk.
        /// </summary>
        private async Task UpdateAssets(string assetPath)
        {
            //Gets the path to the package version info in the program data
            var packageVersionInfoPath = Path.Combine(assetPath, "package.version.json");

            //If the assets path does not exist, or the package version file does not exist, unpack the original packages
            if (Directory.Exists(assetPath) == false || File.Exists(packageVersionInfoPath) == false)
            {
                // The database is copied before the version file is written, so a failed copy
                // leaves no version file and the next start tries the full unpack again.
                try
                {
                    //Create path
                    Directory.CreateDirectory(this.PathToProgramData);

                    //Copy asset
                    using (var sourceStream = ResourceUtil.GetStream(System.Reflection.Assembly.GetEntryAssembly(), "Opentree.mdb"))
                    using (var destinationStream = File.Create(this.PathToDatabase))
                    {
                        await sourceStream.CopyToAsync(destinationStream);
                    }
                    Log.Debug($"{this}: Write new language db at {this.PathToDatabase}");

                    //Update package info
                    var defaultPackageVersionInfo = new AssetPackageVersion
                    {
                        Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
                    };

                    await UpdatePackageVersionInfo(packageVersionInfoPath, defaultPackageVersionInfo);
                }
                catch (Exception ex)
                {
                    Log.Warning($"{this}: Failed to unpack language db");
                    Log.Debug(ex.ToString());
                }

                // The version check below is skipped because the file just written already holds
                // the current version.
                return;
            }

            //Check the version info of the current assets
            if (File.Exists(packageVersionInfoPath))
            {
                try
                {
                    AssetPackageVersion packageVersion = await GetPackageVersionInfo(packageVersionInfoPath);

                    // A version string Version.Parse cannot read throws, is caught below and
                    // leaves the existing database untouched.
                    var assetVersion = Version.Parse(packageVersion.Version);

                    //If the asset version is smaller than the packaged version, then we need to unpack the original packages
                    if (assetVersion < System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
                    {
                        //Copy asset
                        using (var sourceStream = ResourceUtil.GetStream(System.Reflection.Assembly.GetEntryAssembly(), "Opentree.mdb"))
                        using (var destinationStream = File.Create(this.PathToDatabase))
                        {
                            // File.Create truncates the existing database, so an interrupted copy
                            // can leave a partial file while the stored version stays old and the
                            // copy is retried on the next start.
                            await sourceStream.CopyToAsync(destinationStream);
                        }

                        //Update package info
                        packageVersion.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                        await UpdatePackageVersionInfo(packageVersionInfoPath, packageVersion);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning($"{this}: Failed to unpack assets");
                    Log.Debug(ex.ToString());
                }
            }
            else
            {
                Log.Warning($"{this}: Skipped unpacking assets");
            }
        }

        /// <summary>
        /// A missing file is recreated with the executing assembly's version, which means the
        /// caller then sees no upgrade as needed.
        /// </summary>
        private static async Task<AssetPackageVersion> GetPackageVersionInfo(string path)
        {
            try
            {
                var r = await ApplicationSettingsStore.Read<AssetPackageVersion>(Path.GetDirectoryName(path), Path.GetFileName(path));

                return r;
            }
            catch (FileNotFoundException)
            {
                //Update package info
                var defaultPackageVersionInfo = new AssetPackageVersion
                {
                    Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
                };

                await UpdatePackageVersionInfo(path, defaultPackageVersionInfo);

                return defaultPackageVersionInfo;
            }
        }

        /// <summary>
        /// Writes to the folder and file name split from path.
        /// </summary>
        private static async Task UpdatePackageVersionInfo(string path, AssetPackageVersion settings)
        {
            if (settings is null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            await ApplicationSettingsStore.Write<AssetPackageVersion>(Path.GetDirectoryName(path), Path.GetFileName(path), settings);
        }

        /// <summary>
        /// In development mode the required slnDir command-line argument replaces the application
        /// data path, with trailing separators trimmed so a later Path.Combine adds exactly one.
        /// </summary>
        private string GetProgramDataFolder()
        {
            //Develop mode?
            var inDevelopMode = IsInDevelopmentMode();

            //Using a dev dictionnary ?
            if (inDevelopMode)
            {
                var commandLine = new StringBuilder();
                var arguments = new CommandLine.GetArguments(commandLine,
                    new CommandLine.Argument
                    {
                        ArgumentName = "slnDir",
                        Description = "The solution folder",
                        Optional = false
                    });

                arguments.Execute();

                Log.Debug(arguments.ArgumentContainer.ToString());

                return arguments.ArgumentContainer.GetArgument("slnDir").ActualValue.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }

            //No ? Use the default one
            return this._ioc.ApplicationInfo.ApplicationDataPath;
        }

        /// <summary>
        /// Always false here, so GetProgramDataFolder always returns the application data path.
        /// </summary>
        private static bool IsInDevelopmentMode()
        {
            return false;
        }

        #endregion Private Methods
    }

    public static class TranslationExtensions
    {
        /// <summary>
        /// Wraps the ref-out reader call so it can be used as an expression; the result is null
        /// when the reader leaves it unset.
        /// </summary>
        public static string GetString(this DatabaseReaderCs reader, int columnIndex)
        {
            var str = default(string);
            reader.GetString(columnIndex, ref str);
            
            return str;
        }

        /// <summary>
        /// English string that will be translated to current language when running in commandline applications
        /// </summary>
        /// <param name="defaultTranslation">English string that will be translated to current language</param>
        /// <returns>translated string</returns>
        public static string StaticTranslateString(string defaultTranslation)
        {
            var str = default(string);
            StringTranslatorCs.StaticTranslateString(defaultTranslation, ref str);

            return str;
        }

        /// <summary>
        /// Translate a resource from the MDB by using its automation string and the translator (context) id
        /// </summary>
        /// <param name="defaultTranslation">The default translation</param>
        /// <param name="automationString">The automation string used to fetch the ressource (usually identitical to defaultTranslation)</param>
        /// <param name="translatorId">The TranslatorId used to fetch the ressource (i.e: fetch a C#-context or MFC-context ressource)</param>
        /// <returns>Returns the translated string if found, else the defaultTranslation parameter if the ressource couldn't be fetched</returns>
        public static string StaticTranslateStringFromMdb(string defaultTranslation, string automationString, TranslatorId translatorId)
        {
            return StaticTranslateStringFromMdb(defaultTranslation, automationString, (long)translatorId);
        }

        /// <summary>
        /// Translate a resource from the MDB by using its automation string and the translator (context) id
        /// </summary>
        /// <param name="defaultTranslation">The default translation</param>
        /// <param name="automationString">The automation string used to fetch the ressource (usually identitical to defaultTranslation)</param>
        /// <param name="translatorId">The TranslatorId used to fetch the ressource (i.e: fetch a C#-context or MFC-context ressource)</param>
        /// <returns>Returns the translated string if found, else the defaultTranslation parameter if the ressource couldn't be fetched</returns>
        public static string StaticTranslateStringFromMdb(string defaultTranslation, string automationString, long translatorId)
        {
            var str = default(string);
            StringTranslatorCs.StaticTranslateStringFromMdb(defaultTranslation, automationString, translatorId, ref str);

            return str;
        }

        /// <summary>
        /// The dictionary passed by ref may be replaced by the callee; the caller receives
        /// whichever instance comes back.
        /// </summary>
        public static Dictionary<int, string> GetAvailableLanguages(this StringTranslatorCs translatorCs)
        {
            var result = new Dictionary<int, string>();

            translatorCs.GetAvailableLanguages(ref result);

            return result;
        }

    }
}
