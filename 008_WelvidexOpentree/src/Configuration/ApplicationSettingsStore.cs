/*
 * Stores a settings object as indented JSON in a file under a given folder and loads it back with
 * Newtonsoft.Json. The Write and Read overloads without a file name use the fixed default name and
 * forward to the overloads that take one, so a matching Write and Read must use the same folder
 * and name.
 */
namespace Welvidex.Opentree.Configuration
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    public static class ApplicationSettingsStore
    {
        const string _defaultSettingsFileName = "ApplicationSettings.json";

        public async static Task Write<T>(string applicationDataPath, T settings) where T : class
        {
            await Write<T>(applicationDataPath, _defaultSettingsFileName, settings).ConfigureAwait(false);
        }

        public async static Task Write<T>(string applicationDataPath, string settingsFileName, T settings) where T : class
        {
            var fullName = Path.Combine(applicationDataPath, settingsFileName);

            if (!Directory.Exists(applicationDataPath))
            {
                Serilog.Log.Information("ApplicationSettingsStore: Creating folder: " + applicationDataPath);
                Directory.CreateDirectory(applicationDataPath);
            }

            // Serializing before the stream is opened means a serialization failure throws while
            // any existing file is still intact; FileMode.Create truncates it only once it is
            // opened.
            var content = JsonConvert.SerializeObject(settings, Formatting.Indented);

            using (var stream = new FileStream(fullName, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var streamWriter = new StreamWriter(stream))
            {
                await streamWriter.WriteAsync(content);
            }
        }

        public async static Task<T> Read<T>(string applicationDataPath) where T : class
        {
            var result = await Read<T>(applicationDataPath, _defaultSettingsFileName).ConfigureAwait(false);
            return result;
        }

        public async static Task<T> Read<T>(string applicationDataPath, string settingsFileName) where T : class
        {
            var fullName = Path.Combine(applicationDataPath, settingsFileName);
            // The warning does not stop the read: FileMode.Open below then throws
            // FileNotFoundException for the missing file.
            if (!File.Exists(fullName))
            {
                Serilog.Log.Warning("ApplicationSettingsStore: Settings file not found: '" + fullName + "'");
            }

            using (var stream = new FileStream(fullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var streamReader = new StreamReader(stream))
            {
                var jsonContent = await streamReader.ReadToEndAsync();
                // A file holding the JSON literal null yields a null result.
                return JsonConvert.DeserializeObject<T>(jsonContent);
            }
        }
    }
}
