using System.Collections.Generic;
using Welvidex.Bim.Tools.Native;

namespace Welvidex.Bim.Tools.Managed
{
    /// <summary>
    /// Managed view of one native string translator: the translations of one module (the
    /// translator id) read from the translation database, in the current language.
    /// </summary>
    public class StringTranslatorCs
    {
        private readonly NativeTranslator translator;
        private readonly Dictionary<TranslationTypeCs, (List<int> Ids, int Position)> iterators = new Dictionary<TranslationTypeCs, (List<int>, int)>();

        private StringTranslatorCs(NativeTranslator translator)
        {
            this.translator = translator;
        }

        /// <summary>
        /// The translator made for that id by CreateInstance, or null.
        /// </summary>
        public static StringTranslatorCs GetInstance(long translatorId)
        {
            var translator = NativeTranslator.GetTranslator(translatorId);
            return translator == null ? null : new StringTranslatorCs(translator);
        }

        /// <summary>
        /// Makes the translator for that id on the given database, and makes its language the
        /// current one.
        /// </summary>
        public static bool CreateInstance(string databasePath, long translatorId, int languageId)
        {
            new NativeTranslator(databasePath, translatorId, languageId);
            NativeTranslator.CurrentLanguage = languageId;
            return true;
        }

        public static void StaticTranslateString(string defaultTranslation, ref string translation)
        {
            translation = NativeTranslator.Translate(defaultTranslation);
        }

        /// <summary>
        /// The translation that the automation string names ("S1549": string 1549, "C279": control
        /// 279, "TT…": tooltip, "STT…": super tooltip) in that translator, else the default.
        /// </summary>
        public static void StaticTranslateStringFromMdb(string defaultTranslation, string automationString, long translatorId, ref string translation)
        {
            translation = defaultTranslation;
            var translator = GetInstance(translatorId);
            if (translator == null || string.IsNullOrEmpty(automationString))
                return;

            var digits = automationString.TrimStart('S', 'C', 'T');
            var prefix = automationString.Substring(0, automationString.Length - digits.Length);
            var type = prefix switch
            {
                "S" => TranslationTypeCs.eStrings,
                "C" => TranslationTypeCs.eControls,
                "TT" => TranslationTypeCs.eTooltips,
                "STT" => TranslationTypeCs.eSuperTooltips,
                _ => TranslationTypeCs.eUndefined
            };
            if (type != TranslationTypeCs.eUndefined && int.TryParse(digits, out var automationId))
                translator.TranslateString(automationId, ref translation, type);
        }

        public bool TranslateString(int automationId, ref string translation, TranslationTypeCs type)
        {
            if (!translator.TryGetText((TranslationType)type, automationId, out var text))
                return false;
            translation = text;
            return true;
        }

        public bool UpdateTranslation(TranslationTypeCs type, int automationId, string translation)
        {
            return translator.SetText(automationId, translation, (TranslationType)type);
        }

        public void ChangePivot(string languageName, int pivot)
        {
            translator.SelectPivot(pivot, languageName);
        }

        public bool PivotString(int automationId, TranslationTypeCs type, ref string translation, int pivot)
        {
            if (!translator.TryGetEntry(automationId, (TranslationType)type, pivot, out var text))
                return false;
            translation = text;
            return true;
        }

        public void GetAvailableLanguages(List<string> languageNames, List<int> languageIds)
        {
            translator.GetLanguages(languageNames, languageIds, new List<double>());
        }

        public void GetAvailableLanguages(ref Dictionary<int, string> languages)
        {
            var names = new List<string>();
            var ids = new List<int>();
            GetAvailableLanguages(names, ids);
            for (int i = 0; i < ids.Count; i++)
                languages[ids[i]] = names[i];
        }

        public void GetLanguagesProgressState(List<double> progress)
        {
            translator.GetLanguages(new List<string>(), new List<int>(), progress);
        }

        public string GetLanguageName()
        {
            var languages = new Dictionary<int, string>();
            GetAvailableLanguages(ref languages);
            return languages.TryGetValue(translator.Language, out var name) ? name : string.Empty;
        }

        public string GetDatabaseFullPath()
        {
            return translator.FileName;
        }

        public int GetTranslatorId()
        {
            return (int)translator.ModuleId;
        }

        public void ReadDatabase()
        {
            translator.Load();
        }

        public void InitStringsIterator(TranslationTypeCs type)
        {
            iterators[type] = (translator.GetIds((TranslationType)type), 0);
        }

        public bool StringsIteratorEnded(TranslationTypeCs type)
        {
            var iterator = iterators[type];
            return iterator.Position >= iterator.Ids.Count;
        }

        public void StringsIteratorMoveNext(TranslationTypeCs type)
        {
            var iterator = iterators[type];
            iterators[type] = (iterator.Ids, iterator.Position + 1);
        }

        public int GetStringsIteratorAutomationId(TranslationTypeCs type)
        {
            var iterator = iterators[type];
            return iterator.Ids[iterator.Position];
        }

        public void AddStringIdToUpdateInLocalMdb(int automationId, TranslationTypeCs type)
        {
            translator.MarkForUpdate(automationId, (TranslationType)type);
        }

        public void UpdateLocalMdb()
        {
            translator.UpdateDatabase();
        }
    }
}
