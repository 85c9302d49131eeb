// Stand-in for the native string translator (CStringTranslator) of the native unit and translation
// library, which can't be had. It has no translation table: nothing is read from the translation
// database, so a lookup finds only the texts set in this session, and callers keep the text or
// default they pass. Only the members that StringTranslatorCs calls are here.
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Bim.Tools.Native
{
    public sealed class NativeTranslator
    {
        private static readonly Dictionary<long, NativeTranslator> translators = new Dictionary<long, NativeTranslator>();
        private readonly Dictionary<(TranslationType Type, int Id), string> texts = new Dictionary<(TranslationType, int), string>();
        private readonly HashSet<(TranslationType Type, int Id)> idsToUpdate = new HashSet<(TranslationType, int)>();
        private readonly Dictionary<int, string> pivotLanguages = new Dictionary<int, string>();

        public NativeTranslator(string fileName, long moduleId, int language)
        {
            FileName = fileName;
            ModuleId = moduleId;
            Language = language;
            lock (translators)
                translators[moduleId] = this;
        }

        public static int CurrentLanguage { get; set; }
        public string FileName { get; }
        public long ModuleId { get; }
        public int Language { get; }

        /// <summary>The translator made for that module, or null.</summary>
        public static NativeTranslator GetTranslator(long moduleId)
        {
            lock (translators)
                return translators.TryGetValue(moduleId, out var translator) ? translator : null;
        }

        /// <summary>Translates an English text to the current language: without a table, the text itself.</summary>
        public static string Translate(string text)
        {
            return text;
        }

        public bool TryGetText(TranslationType type, int id, out string text)
        {
            return texts.TryGetValue((type, id), out text);
        }

        public bool SetText(int id, string text, TranslationType type)
        {
            texts[(type, id)] = text;
            return true;
        }

        public List<int> GetIds(TranslationType type)
        {
            return texts.Keys.Where(k => k.Type == type).Select(k => k.Id).OrderBy(id => id).ToList();
        }

        /// <summary>Reloads from the database: with no table, the texts set in this session are dropped.</summary>
        public void Load()
        {
            texts.Clear();
            idsToUpdate.Clear();
        }

        public void SelectPivot(int pivot, string languageName)
        {
            pivotLanguages[pivot] = languageName;
        }

        /// <summary>The text in a pivot language: there is no table for any other language.</summary>
        public bool TryGetEntry(int id, TranslationType type, int pivot, out string text)
        {
            text = null;
            return false;
        }

        /// <summary>The languages of the translation database, with their progress: none without a table.</summary>
        public void GetLanguages(List<string> names, List<int> ids, List<double> progress)
        {
        }

        public void MarkForUpdate(int id, TranslationType type)
        {
            idsToUpdate.Add((type, id));
        }

        /// <summary>Writes the marked texts to the local database; there is none, so they stay in this session.</summary>
        public void UpdateDatabase()
        {
            idsToUpdate.Clear();
        }
    }
}
