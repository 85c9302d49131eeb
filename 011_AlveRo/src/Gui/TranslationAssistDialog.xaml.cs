/*
 * Backs a WPF window for editing the translated strings of one translator and its optional base
 * (shared) translator, with two pivot-language columns for reference. GetInstance keeps one cached
 * window per translator id. On creation, the grid is filled from both translators' string
 * iterators. Each time the translated visual changes, rows are marked as current, and tooltip
 * labels are recomputed, by walking the controls' automation ids. Edits are held in the rows until
 * Preview or Upload sends the changed ones to TranslationSender. A single filter predicate,
 * refreshed by every filter control, decides which rows the grid shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Welvidex.Bim.Tools.Managed;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Automation.Peers;

namespace AlveRo.Gui
{
    public partial class TranslationAssistDialog : Window
    {
        public class CAutomationId
        {
            public int AutomationId { get; set; }
            public string Type { get; set; }
            public string Content { get; set; }
            public bool Highlight { get; set; }

            /// <summary>
            /// New entries always start with Highlight off, whatever the id, type and content are.
            /// </summary>
            public CAutomationId(int id, string type, string content)
            {
                AutomationId = id;
                Type = type;
                Content = content;
                Highlight = false;
            }
        }

        /// <summary>
        /// Describes one control found in the translated visual: its numeric automation id and the
        /// translator id it belongs to. UpdateCollectionWithCurrentDialog matches rows against
        /// these records. allowTooltip starts true and is not changed in this class.
        /// </summary>
        private class TrAsCtrlInfo
        {
            public int autoId = 0;
            public int translId = 0;
            public bool allowTooltip = true;
            public TrAsCtrlInfo() {}
        }
        
        /// <summary>
        /// One grid row: a translatable entry identified by AutomationId, trType and Shared. text1
        /// and text2 hold the two pivot-language texts and text3 holds the editable translation.
        /// Only text3 and textColor raise PropertyChanged, so changes to the other properties reach
        /// the grid only through a view refresh.
        /// </summary>
        public class TranslationString : INotifyPropertyChanged
        {
            /// <summary>
            /// Copies the event to a local first, so a handler removed between the null check and
            /// the call cannot leave a null delegate to invoke.
            /// </summary>
            protected void OnPropertyChanged(string porpName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(porpName));
            }

            public event PropertyChangedEventHandler PropertyChanged;
            public int AutomationId { get; set; }
            private string origianlTranslationValue = string.Empty;
            private string text3Value = string.Empty;
            private string textColorValue = "Black";

            /// <summary>
            /// Stores the baseline translation and also resets the edit text. It writes the backing
            /// field directly, bypassing the text3 setter, so it raises no change notification and
            /// leaves textColor as it was.
            /// </summary>
            public string origianlTranslation
            {
                get { return origianlTranslationValue;}
                set
                {
                    origianlTranslationValue = value;
                    text3Value = value;
                }
            }

            /// <summary>
            /// True when the edit differs from the baseline or TranslationSender still holds a
            /// pending translation for this text. Null and empty count as the same "no text". For
            /// example, baseline "Open" with edit "" gives true, and baseline "" with edit ""
            /// reaches the Equals check and gives false unless "" is pending.
            /// </summary>
            public bool WasModified
            {
                get
                {
                    if (string.IsNullOrEmpty(text3) && !string.IsNullOrEmpty(origianlTranslationValue))
                        return true;
                    if (!string.IsNullOrEmpty(text3) && string.IsNullOrEmpty(origianlTranslationValue))
                        return true;
                    
                    // A row whose text3 equals the baseline can still report as modified here,
                    // through the pending check. UpdateAllTranslations skips such rows with its
                    // own equality test.
                    return !text3.Equals(origianlTranslationValue) ||
                        TranslationSender.IsPendingTranslation(text3);
                }            
            }
            public bool Shared { get; set; }
            public bool Current { get; set; }
            public bool AllowTooltip { get; set; }
            public string ttText { get; set; }
            public string text1 { get; set; }
            public string text2 { get; set; }
            public string text3 
            { 
                get { return text3Value;}
                set
                {
                    // The field is stored before WasModified is read, so the colour reflects the
                    // new value. textColor raises its own notification ahead of the one for text3.
                    text3Value = value;
                    textColor = WasModified ? "Red" : "Black";
                    OnPropertyChanged("text3");
                }                
            }           
            public TranslationTypeCs trType { get; set; }
            /// <summary>
            /// Short code shown in the type column. Any enum value not listed falls back to "?", as
            /// it does in trTypeTooltip.
            /// </summary>
            public string trTypeShort
            {
                get
                {
                    switch (trType)
                    {
                        case TranslationTypeCs.eStrings:
                            return "S";
                        case TranslationTypeCs.eControls:
                            return "C";
                        case TranslationTypeCs.eTooltips:
                            return "TT";
                        case TranslationTypeCs.eSuperTooltips:
                            return "STT";
                        default:
                            return "?";
                    }
                }
            }
            public string trTypeTooltip
            {
                get
                {
                    switch (trType)
                    {
                        case TranslationTypeCs.eStrings:
                            return "S - General string issued from code";
                        case TranslationTypeCs.eControls:
                            return "C - Control string from dialogs";
                        case TranslationTypeCs.eTooltips:
                            return "TT - Tooltip string from dialogs";
                        case TranslationTypeCs.eSuperTooltips:
                            return "STT - Super tooltip string from dialogs";
                        default:
                            return "?";
                    }
                }
            }

            public string textColor 
            { 
                get { return textColorValue;}
                set
                {
                    textColorValue = value;                  
                    OnPropertyChanged("textColor");
                }
            }
        }

        /// <summary>
        /// Relative URI of an optional resource dictionary that the constructor merges into the
        /// window resources.
        /// </summary>
        public string colorSchemeDictionary;
        /// <summary>
        /// Cache of dialogs keyed by translator id. A translator keeps reusing the same window
        /// until one of the Reset methods removes its entry.
        /// </summary>
        private static Dictionary<long, TranslationAssistDialog> assistDialogs =
            new Dictionary<long, TranslationAssistDialog>();

        /// <summary>
        /// The local translator and the base translator whose rows are flagged Shared. Edits on
        /// shared rows are sent under baseTranslatorId.
        /// </summary>
        private long translatorId;
        private StringTranslatorCs translator;
        private long baseTranslatorId;
        private StringTranslatorCs baseTranslator;        
        /// <summary>
        /// The backing list of all rows. stringCollection is its default view, which carries the
        /// filter the grid displays.
        /// </summary>
        private ObservableCollection<TranslationString> gridDataSource { get; set; }
        private ICollectionView stringCollection { get; set; }

        public delegate void UpdateTranslationsNotification();
        private Visual translatedVisual = null;
        private UpdateTranslationsNotification updateNotification = null;

        /// <summary>
        /// Both pivots start on the same language. AddStrings and UpdateColumnLanguages then copy
        /// one pivot column into the other instead of asking the translator twice.
        /// </summary>
        private string pivot1LanguageName = "DEV";
        private string pivot2LanguageName = "DEV";

        /// <summary>
        /// Rebuilt on each UpdateCollectionWithCurrentDialog call and filled by
        /// AddToCurrentControlCollection during the visual tree parse.
        /// </summary>
        List<TrAsCtrlInfo> currentControlCollection = null;

        public List<CAutomationId> automationIdList = new List<CAutomationId>();
        public List<CAutomationId> queriedList = new List<CAutomationId>();

        public Dictionary<int, Brush> initialBrushes = new Dictionary<int, Brush>();
        public Dictionary<int, Brush> highlightedElements = new Dictionary<int, Brush>();
        public List<Visual> visualsList = new List<Visual>();

        public List<string> configurationsNames = new List<string>();
        Dictionary<int, string> configurationsDictionary = new Dictionary<int, string>();
        public String selectedConfiguration = "DefaultConfig";

        private static ImageSource closeActiveSource = new BitmapImage(new Uri("Images\\close_active.png", UriKind.Relative));
        private static ImageSource closeInactiveSource = new BitmapImage(new Uri("Images\\close_inactive.png", UriKind.Relative));
        /// <summary>
        /// When true, NewStringFilter hides unmodified rows. Only OnFilterChanges sets it, and
        /// every filter reset clears it.
        /// </summary>
        private bool ShowOnlyChanges = false;

        /// <summary>
        /// Private because windows are only created through GetInstance. Both translators are
        /// registered with TranslationSender before any string is read.
        /// </summary>
        private TranslationAssistDialog(long translatorId, long baseTranslatorId, int polyglotAppId, string colorSchemeDictionary = null)
        {
            this.colorSchemeDictionary = colorSchemeDictionary;

            this.translatorId = translatorId;
            translator = StringTranslatorCs.GetInstance(translatorId);
            TranslationSender.AddAssistedTranslator(translatorId, polyglotAppId);

            this.baseTranslatorId = baseTranslatorId;
            baseTranslator = StringTranslatorCs.GetInstance(baseTranslatorId);
            TranslationSender.AddAssistedTranslator(baseTranslatorId, polyglotAppId);
   
            // The scheme is merged before InitializeComponent so that resources referenced from
            // the XAML can resolve against it while the window loads.
            if (colorSchemeDictionary != null)
            {
                ResourceDictionary styleResource = new ResourceDictionary();
                styleResource.Source = new Uri(colorSchemeDictionary, UriKind.Relative);
                this.Resources.MergedDictionaries.Add(styleResource);
            }

            InitializeComponent();

            // Pivots are pushed to the translators before the grid is filled, because AddStrings
            // reads text1 and text2 through PivotString with the current pivot settings.
            translator.ChangePivot(pivot1LanguageName, 1);
            translator.ChangePivot(pivot2LanguageName, 2);

            if (baseTranslator != null)
            {
                baseTranslator.ChangePivot(pivot1LanguageName, 1);
                baseTranslator.ChangePivot(pivot2LanguageName, 2);
            }

            FillComboLanguages();
            FillTranslationsGrid();
        }

        /// <summary>
        /// Only the first call for a translator id creates the window. baseTranslatorId,
        /// polyglotAppId and colorSchemeDictionary are ignored on later calls, while the visual and
        /// the notification callback are replaced on every call.
        /// </summary>
        public static TranslationAssistDialog GetInstance(long translatorId, long baseTranslatorId, Visual translatedVisual,
            int polyglotAppId, UpdateTranslationsNotification updateNotification, string colorSchemeDictionary = null)
        {
            if (!assistDialogs.ContainsKey(translatorId))
                assistDialogs[translatorId] = new TranslationAssistDialog(translatorId, baseTranslatorId, polyglotAppId, colorSchemeDictionary);

            assistDialogs[translatorId].SetCurrentVisual(translatedVisual);
            assistDialogs[translatorId].updateNotification = updateNotification;

            return assistDialogs[translatorId];
        }

        /// <summary>
        /// After removal, the next GetInstance for this id builds a new window from fresh
        /// translator data.
        /// </summary>
        public static void ResetTranslationAssistDialog(long translatorId)
        {
            if (assistDialogs != null && assistDialogs.ContainsKey(translatorId))
                assistDialogs.Remove(translatorId);
        }

        public static void ResetTranslationAssistDialogs()
        {
            if (assistDialogs != null)
                assistDialogs.Clear();
        }

        /// <summary>
        /// Row state depends on the visual, so it is recomputed only when a different visual is
        /// passed. The field is assigned after the update, so the comparison uses the previous
        /// visual.
        /// </summary>
        public void SetCurrentVisual(Visual translatedVisual)
        {
            if (this.translatedVisual != translatedVisual)
            {
                UpdateCollectionWithCurrentDialog(translatedVisual);
                UpdateCollectionWithTooltipInfo();
                RefreshStringsFilter();
            }

            this.translatedVisual = translatedVisual;
        }

        public void FillComboLanguages()
        {            
            FillComboLanguages(ref LangPivot1, pivot1LanguageName);
            FillComboLanguages(ref LangPivot2, pivot2LanguageName);

            Pivot1Column.Header = pivot1LanguageName;
            Pivot2Column.Header = pivot2LanguageName;                         
        }

        /// <summary>
        /// Appends one item per available language, using the language name as both text and Tag.
        /// OnLangChanged reads the Tag. If SelectedString is not among the names, no selection is
        /// made.
        /// </summary>
        private void FillComboLanguages(ref ComboBox comboToFill, string SelectedString)
        {
            List<string> availableLanguages = new List<string>();
            List<int> langCodes = new List<int>();
            translator.GetAvailableLanguages(availableLanguages, langCodes);
            int foundIndex = -1;
            for (int i = 0; i < availableLanguages.Count; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = availableLanguages.ElementAt(i);
                item.Tag = availableLanguages.ElementAt(i);
                comboToFill.Items.Add(item);

                if (!string.IsNullOrEmpty(SelectedString) && SelectedString.Equals(item.Tag))
                    foundIndex = i;
            }

            if (foundIndex >= 0)
            {
                // The handler is detached around the assignment so that selecting the initial
                // language does not run OnLangChanged and reload the pivot columns.
                comboToFill.SelectionChanged -= new SelectionChangedEventHandler(OnLangChanged);
                comboToFill.SelectedIndex = foundIndex;
                comboToFill.SelectionChanged += new SelectionChangedEventHandler(OnLangChanged);                
            }
        }

        /// <summary>
        /// Replaces the data source and view with new instances, so any earlier rows and filter are
        /// dropped. Local rows are added before shared ones, each in the order strings, controls,
        /// tooltips, super tooltips.
        /// </summary>
        private void FillTranslationsGrid()
        {
            gridDataSource = new ObservableCollection<TranslationString>();
            stringCollection = CollectionViewSource.GetDefaultView(gridDataSource);
            stringsGrid.ItemsSource = stringCollection;

            AddStrings(TranslationTypeCs.eStrings, false);
            AddStrings(TranslationTypeCs.eControls, false);
            AddStrings(TranslationTypeCs.eTooltips, false);
            AddStrings(TranslationTypeCs.eSuperTooltips, false);

            AddStrings(TranslationTypeCs.eStrings, true);
            AddStrings(TranslationTypeCs.eControls, true);
            AddStrings(TranslationTypeCs.eTooltips, true);
            AddStrings(TranslationTypeCs.eSuperTooltips, true);
            
            // Current and tooltip labels are computed only after all rows exist, because the
            // tooltip labels depend on other rows with the same id.
            UpdateCollectionWithCurrentDialog(translatedVisual);
            UpdateCollectionWithTooltipInfo();
        }

        /// <summary>
        /// Refreshes one pivot column after its language changed. If both pivots now name the same
        /// language, the other column is copied instead of queried; for example, choosing "DEV" for
        /// pivot 1 while pivot 2 is "DEV" sets each text1 to its text2.
        /// </summary>
        private void UpdateColumnLanguages(int nPivot)
        {
            foreach (TranslationString ts in gridDataSource)
            {
                string pivot = string.Empty;
                if (pivot1LanguageName.Equals(pivot2LanguageName))
                {
                    if (nPivot == 1)
                        ts.text1 = ts.text2;
                    else
                        ts.text2 = ts.text1;
                }
                else
                {
                    // Shared rows must be read through the base translator, because their
                    // AutomationId belongs to that translator's numbering.
                    StringTranslatorCs tr = ts.Shared ? baseTranslator : translator;
                    tr.PivotString(ts.AutomationId, ts.trType, ref pivot, nPivot);

                    if (nPivot == 1)
                        ts.text1 = pivot;
                    else
                        ts.text2 = pivot;
                }
            }

            // text1 and text2 raise no change notification. Reassigning the view's filter
            // refreshes it, which makes the grid show the new pivot texts.
            RefreshStringsFilter();
        }

        /// <summary>
        /// Marks each row as Current when a control in the visual carries the same automation id
        /// and translator id. Rows are left untouched when the grid has not been built yet.
        /// </summary>
        private void UpdateCollectionWithCurrentDialog(Visual visual)
        {
            if (gridDataSource == null)
                return;

            currentControlCollection = new List<TrAsCtrlInfo>();

            DependencyObjectParser.Parse(visual, new DependencyObjectProcesser(AddToCurrentControlCollection));

            foreach (TranslationString ts in gridDataSource)
            {
                // Shared rows are matched against the base translator id and local rows against
                // the local one. The long ids are cast to int to compare with the ids parsed from
                // the controls.
                TrAsCtrlInfo info = GetCtrlInfo(currentControlCollection, ts.AutomationId, ts.Shared ? (int)baseTranslatorId : (int)translatorId);
                ts.Current = info != null;
                ts.AllowTooltip = info == null || info.allowTooltip ;
                if (info != null)
                    ts.AllowTooltip = info.allowTooltip;
            }
        }

        /// <summary>
        /// Called for each object the parser visits. The automation id's first character is dropped
        /// and the rest must parse as an integer; for example, "x42" gives 42, while "42" gives 2.
        /// Objects whose id is empty or unparsable are skipped.
        /// </summary>
        private void AddToCurrentControlCollection(DependencyObject control)
        {
            int autoId = 0;
            string strAutoId = System.Windows.Automation.AutomationProperties.GetAutomationId(control);
            if (string.IsNullOrEmpty(strAutoId) || !Int32.TryParse(strAutoId.Substring(1), out autoId))
                return;

            int localTranslatorId = 0;
            // ItemType is read as the owning translator id. When it is missing or not a number,
            // the control is attributed to the local translator.
            string strItemType = System.Windows.Automation.AutomationProperties.GetItemType(control);
            if (string.IsNullOrEmpty(strItemType) || !Int32.TryParse(strItemType, out localTranslatorId))
                localTranslatorId = (int)translatorId;

            TrAsCtrlInfo info = new TrAsCtrlInfo();
            info.autoId = autoId;
            info.translId = localTranslatorId;
            currentControlCollection.Add(info);
        }

        /// <summary>
        /// Linear search returning the first record matching both ids, or null when the list is
        /// null or has no match.
        /// </summary>
        private TrAsCtrlInfo GetCtrlInfo(List<TrAsCtrlInfo> visualInfo, int autoId, int translId)
        {
            if (visualInfo == null)
                return null;

            foreach (TrAsCtrlInfo ti in visualInfo)
            {
                if (ti.autoId == autoId && ti.translId == translId)
                    return ti;
            }

            return null;
        }

        /// <summary>
        /// Sets the text of each row's tooltip button. Rows of type eStrings, and rows whose
        /// control disallows tooltips, get "N/A". Other rows get "STT" when a super tooltip with
        /// the same id and Shared flag exists, else "TT" when a tooltip exists, else "+".
        /// </summary>
        private void UpdateCollectionWithTooltipInfo()
        {
            if (gridDataSource == null)
                return;

            // Ids are collected in a first pass, so the second pass can test any row against the
            // complete sets regardless of row order.
            List<int> localTranslations = new List<int>();
            List<int> sharedTranslations = new List<int>();

            List<int> localSuperTranslations = new List<int>();
            List<int> sharedSuperTranslations = new List<int>();

            foreach (TranslationString ts in gridDataSource)
            {
                if (ts.trType == TranslationTypeCs.eSuperTooltips)
                {
                    if (ts.Shared)
                        sharedSuperTranslations.Add(ts.AutomationId);
                    else
                        localSuperTranslations.Add(ts.AutomationId);
                }
                else if (ts.trType == TranslationTypeCs.eTooltips)
                {
                    if (ts.Shared)
                        sharedTranslations.Add(ts.AutomationId);
                    else
                        localTranslations.Add(ts.AutomationId);
                }
            }

            foreach (TranslationString ts in gridDataSource)
            {
                if (ts.trType != TranslationTypeCs.eControls && 
                    ts.trType != TranslationTypeCs.eTooltips &&
                    ts.trType != TranslationTypeCs.eSuperTooltips)
                {
                    ts.ttText = "N/A";
                    continue;
                }

                if (ts.AllowTooltip == false)
                {
                    ts.ttText = "N/A";
                    continue;
                }

                if (ts.trType == TranslationTypeCs.eControls ||
                    ts.trType == TranslationTypeCs.eTooltips ||
                    ts.trType == TranslationTypeCs.eSuperTooltips)
                {
                    int id = ts.AutomationId;

                    // A tooltip row labels itself: tooltip row 42 is in its own list and shows
                    // "TT", or "STT" when a super tooltip 42 also exists.
                    if (ts.Shared)
                        ts.ttText = sharedSuperTranslations.Contains(id) ? "STT" : sharedTranslations.Contains(id) ? "TT" : "+";
                    else
                        ts.ttText = localSuperTranslations.Contains(id) ? "STT" : localTranslations.Contains(id) ? "TT" : "+";
                }
            }
        }

        /// <summary>
        /// Adds one row per entry of the given type from the chosen translator. When the base
        /// translator is missing, shared rows are simply not added.
        /// </summary>
        private void AddStrings(TranslationTypeCs entryType, bool SharedStrings)
        {
            StringTranslatorCs tr = SharedStrings ? baseTranslator : translator;
            if (tr == null)
                return;

            tr.InitStringsIterator(entryType);
            for (; !tr.StringsIteratorEnded(entryType); tr.StringsIteratorMoveNext(entryType))
            {
                TranslationString translationString = new TranslationString();
                translationString.trType = entryType;
                translationString.AutomationId = tr.GetStringsIteratorAutomationId(entryType);
                string pivot1 = string.Empty;
                string pivot2 = string.Empty;
                string inTr = string.Empty;
                // The current translation becomes the row's baseline through origianlTranslation,
                // which also sets text3. This assignment comes last so the baseline is in place
                // before the row is added.
                tr.TranslateString(translationString.AutomationId, ref inTr, entryType); //original translation

                tr.PivotString(translationString.AutomationId, entryType, ref pivot1, 1);

                if (!pivot1LanguageName.Equals(pivot2LanguageName))
                    tr.PivotString(translationString.AutomationId, entryType, ref pivot2, 2);
                else
                    pivot2 = pivot1;

                translationString.text1 = pivot1;
                translationString.text2 = pivot2;
                translationString.origianlTranslation = inTr;
                translationString.Shared = SharedStrings;
                // Provisional label. UpdateCollectionWithTooltipInfo overwrites it once every row
                // is present.
                translationString.ttText = "+";                
                
                gridDataSource.Add(translationString);                
            }
        }

        /// <summary>
        /// Sends each row whose text3 differs from its baseline to TranslationSender under the
        /// owning translator's id, then lets the host refresh through the callback. Rows counted as
        /// modified only because of a pending entry are not re-sent.
        /// </summary>
        private void UpdateAllTranslations()
        {
            foreach (TranslationString ts in gridDataSource)
            {
                if (!ts.WasModified)
                    continue;

                if (ts.origianlTranslation.Equals(ts.text3))
                    continue;
                TranslationSender.UpdateTranslation(ts.Shared ? baseTranslatorId : translatorId, ts.trType, ts.AutomationId, ts.text3);
            }
            if (updateNotification != null)
                updateNotification();
        }

        private void TextFilterChanged(object sender, TextChangedEventArgs e)
        {
            RefreshStringsFilter();
        }

        private void Filter_CheckChanged(object sender, RoutedEventArgs e)
        {
            RefreshStringsFilter();
        }

        private void TypeFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshStringsFilter();
        }

        /// <summary>
        /// Installs a new predicate on the view. Assigning Filter re-evaluates every row, so this
        /// call also serves as a plain refresh after row data changes.
        /// </summary>
        private void RefreshStringsFilter()
        {
            if (stringCollection == null)
                return;

            Predicate<object> newFilter = new Predicate<object>(NewStringFilter);
            stringCollection.Filter = newFilter;
        }

        /// <summary>
        /// Applies the filters in sequence; a row is shown only if it passes all of them. The id
        /// filter needs an exact decimal match ("42" matches 42 but "4" does not). The three text
        /// filters are case-insensitive substring matches.
        /// </summary>
        private bool NewStringFilter(object obj)
        {
            if (obj == null || obj.GetType() != typeof(TranslationString))
                return false;

            TranslationString tr = (TranslationString)obj;

            if (ShowOnlyChanges && !tr.WasModified)
                return false;

            if (!string.IsNullOrEmpty(IdFilter.Text) && !tr.AutomationId.ToString().Equals(IdFilter.Text))
                return false;

            // SharedFilter2 index 0 shows every row, 1 hides shared rows, and 2 hides local rows.
            if ((SharedFilter2.SelectedIndex == 1 && tr.Shared) || (SharedFilter2.SelectedIndex == 2 && !tr.Shared))
                return false;

            // TypeFilter index 0 accepts every type. Indices 1 to 4 map in order to strings,
            // controls, tooltips and super tooltips.
            if (TypeFilter.SelectedIndex != 0)
            {
                if (TypeFilter.SelectedIndex == 1 && tr.trType != TranslationTypeCs.eStrings)
                    return false;
                if (TypeFilter.SelectedIndex == 2 && tr.trType != TranslationTypeCs.eControls)
                    return false;
                if (TypeFilter.SelectedIndex == 3 && tr.trType != TranslationTypeCs.eTooltips)
                    return false;
                if (TypeFilter.SelectedIndex == 4 && tr.trType != TranslationTypeCs.eSuperTooltips)
                    return false;
            }

            if (!string.IsNullOrEmpty(Pivot1Filter.Text) && !(tr.text1 ?? string.Empty).ToLower().Contains(Pivot1Filter.Text.ToLower()))
                return false;
            if (!string.IsNullOrEmpty(Pivot2Filter.Text) && !(tr.text2 ?? string.Empty).ToLower().Contains(Pivot2Filter.Text.ToLower()))
                return false;
            if (!string.IsNullOrEmpty(Pivot3Filter.Text) && !tr.text3.ToLower().Contains(Pivot3Filter.Text.ToLower()))
                return false;

            // Only IsChecked == true filters. A null or false state shows every row.
            if (CurrentDialogFilter.IsChecked == true && !tr.Current)
                return false;

            return true;
        }

        /// <summary>
        /// Clears every filter control and ShowOnlyChanges, with the listed handlers detached so
        /// that the individual resets do not run them. A null sender marks an internal call: the
        /// refresh is left to the caller, which applies its own filter changes first.
        /// </summary>
        private void OnResetFiltersClicked(object sender, RoutedEventArgs e)
        {
            IdFilter.TextChanged -= new TextChangedEventHandler(TextFilterChanged);
            SharedFilter2.SelectionChanged -= new SelectionChangedEventHandler(TypeFilter_SelectionChanged);
            TypeFilter.SelectionChanged -= new SelectionChangedEventHandler(TypeFilter_SelectionChanged);

            Pivot1Filter.TextChanged -= new TextChangedEventHandler(Filter_CheckChanged);
            Pivot2Filter.TextChanged -= new TextChangedEventHandler(Filter_CheckChanged);
            Pivot3Filter.TextChanged -= new TextChangedEventHandler(Filter_CheckChanged);
            CurrentDialogFilterAll.Checked -= new RoutedEventHandler(Filter_CheckChanged);
            CurrentDialogFilter.Checked -= new RoutedEventHandler(Filter_CheckChanged);
                       
            IdFilter.Text = string.Empty;
            SharedFilter2.SelectedIndex = 0;
            TypeFilter.SelectedIndex = 0;
            Pivot1Filter.Text = string.Empty;
            Pivot2Filter.Text = string.Empty;
            Pivot3Filter.Text = string.Empty;
            CurrentDialogFilterAll.IsChecked = true;
            ShowOnlyChanges = false;

            IdFilter.TextChanged += new TextChangedEventHandler(TextFilterChanged);
            SharedFilter2.SelectionChanged += new SelectionChangedEventHandler(TypeFilter_SelectionChanged);
            TypeFilter.SelectionChanged += new SelectionChangedEventHandler(TypeFilter_SelectionChanged);

            Pivot1Filter.TextChanged += new TextChangedEventHandler(Filter_CheckChanged);
            Pivot2Filter.TextChanged += new TextChangedEventHandler(Filter_CheckChanged);
            Pivot3Filter.TextChanged += new TextChangedEventHandler(Filter_CheckChanged);
            CurrentDialogFilterAll.Checked += new RoutedEventHandler(Filter_CheckChanged);
            CurrentDialogFilter.Checked += new RoutedEventHandler(Filter_CheckChanged);

            if (sender != null)
                RefreshStringsFilter();
        }

        /// <summary>
        /// The reset runs first because it clears ShowOnlyChanges. Setting the flag afterwards
        /// leaves a view with only modified rows and no other filter.
        /// </summary>
        private void OnFilterChanges(object sender, RoutedEventArgs e)
        {
            OnResetFiltersClicked(null, null);
            ShowOnlyChanges = true;
            RefreshStringsFilter();
        }

        /// <summary>
        /// Shows the wait cursor while the changed rows are pushed to TranslationSender and the
        /// host callback runs.
        /// </summary>
        private void OnPreviewClick(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            UpdateAllTranslations();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// The window is hidden rather than closed so that the cached instance in assistDialogs can
        /// be shown again. Clearing Owner detaches it from the window that showed it.
        /// </summary>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Hide();
            Owner = null;
        }

        /// <summary>
        /// Cancels every close request and hides the window instead, for the same reason as
        /// OnCloseClick.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
            Owner = null;
        }

        /// <summary>
        /// Rows get their baseline through origianlTranslation, which does not recompute textColor,
        /// so rows counted as modified only through pending translations are coloured red here once
        /// the window has rendered.
        /// </summary>
        private void OnRendered(object sender, EventArgs e)
        {
            foreach (TranslationString ts in gridDataSource)
            {
                if (ts.WasModified)
                    ts.textColor = "Red";
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Hide();
                Owner = null;
            }
        }

        /// <summary>
        /// Whether anything was pending is recorded before sending. If the send left nothing
        /// pending, the cached window for this translator is dropped, and the next GetInstance
        /// rebuilds it from the updated data.
        /// </summary>
        private void OnUploadClick(object sender, RoutedEventArgs e)
        {
            // need to update modified translations to have the updated values
            OnPreviewClick(sender, e);

            bool hasPendingTranslations = TranslationSender.CountPendingTranslations() > 0;
            TranslationSender.SendPendingTranslationsOnApply();

            if (hasPendingTranslations && TranslationSender.CountPendingTranslations() == 0)
                ResetTranslationAssistDialog(translatorId);
        }

        /// <summary>
        /// After confirmation, discards every pending translation and reloads the local
        /// translator's database. Pivots are then re-applied and the grid is rebuilt, so all rows
        /// take their baselines from the reloaded data before the host is notified.
        /// </summary>
        private void OnDiscardChangesClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult dr;
            dr = MessageBox.Show("Are you sure you want to discard your pending changes?", "Welvidex Translation Assist", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (dr == MessageBoxResult.No)
                return;

            TranslationSender.ClearPendingTranslations();
            translator.ReadDatabase();

            translator.ChangePivot(pivot1LanguageName, 1);
            translator.ChangePivot(pivot2LanguageName, 2);
            if (baseTranslator != null)
            {
                baseTranslator.ChangePivot(pivot1LanguageName, 1);
                baseTranslator.ChangePivot(pivot2LanguageName, 2);
            }

            FillComboLanguages();
            FillTranslationsGrid();
            RefreshStringsFilter();

            if (updateNotification != null)
                updateNotification();
        }

        /// <summary>
        /// The sender's Name selects which pivot changes, and the selected item's Tag supplies the
        /// language name set by FillComboLanguages.
        /// </summary>
        private void OnLangChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox pivotCombo = (ComboBox)sender;
            if (pivotCombo == null)
                return;

            string newLang = ((ComboBoxItem)pivotCombo.SelectedItem).Tag.ToString();

            Mouse.OverrideCursor = Cursors.Wait;

            switch (pivotCombo.Name)
            {
                case "LangPivot1":
                    pivot1LanguageName = newLang;
                    // Both translators get the new pivot here. UpdateColumnLanguages reads shared
                    // rows through the base translator.
                    translator.ChangePivot(pivot1LanguageName, 1);
                    if (baseTranslator != null)
                        baseTranslator.ChangePivot(pivot1LanguageName, 1);

                    UpdateColumnLanguages(1);
                    break;

                case "LangPivot2":
                    // As with pivot 1, both translators receive the new pivot 2 language before
                    // the column is refreshed.
                    pivot2LanguageName = newLang;
                    translator.ChangePivot(pivot2LanguageName, 2);
                    if (baseTranslator != null)
                        baseTranslator.ChangePivot(pivot2LanguageName, 2);

                    UpdateColumnLanguages(2);
                    break;
            }

            Mouse.OverrideCursor = null;
        }

        // button with dynamic content inside a datagrid
        private void AddTooltip_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing for "N/A" buttons, which UpdateCollectionWithTooltipInfo sets on rows
            // that cannot carry a tooltip.
            if (sender == null || sender.GetType() != typeof(System.Windows.Controls.Button))
                return;

            if ( ((string)((System.Windows.Controls.Button)sender).Content).Equals("N/A"))
                return;

            try
            {
                TranslationString input = ((FrameworkElement)sender).DataContext as TranslationString;

                TranslationString tt = null;
                TranslationString stt = null;

                FindTooltip(input, ref tt, ref stt);

                // The editor is seeded with the super tooltip text when one exists, otherwise with
                // the plain tooltip text, and starts empty when neither exists.
                SuperTooltipData sttData = new SuperTooltipData((input.Shared) ? (int)baseTranslatorId : (int)translatorId);
                if (stt != null)
                    sttData.SetData(stt.text3);
                else if (tt != null)
                    sttData.SetData(tt.text3);

                EditTooltip et = new EditTooltip(sttData);

                et.ShowDialog();

                if (et.DialogResult == true)
                {
                    SuperTooltipData data = (SuperTooltipData)et.sttDataContext.DataContext;

                    string newValue = data.EncodeData();

                    // A plain tooltip row takes the new value only when it has no tokens. For
                    // example, with a tooltip row "Save file" and no super tooltip, plain text
                    // entered by the user updates only that tooltip row.
                    if (tt != null && !SuperTooltipData.HasTokens(newValue))
                    {
                        tt.text3 = newValue;
                    }
                    
                    if (stt != null)
                    {
                        stt.text3 = newValue;
                    }
                    else if (tt == null || SuperTooltipData.HasTokens(newValue))
                    {
                        TranslationString ttItem = new TranslationString();
                        ttItem.trType = TranslationTypeCs.eSuperTooltips;
                        ttItem.AutomationId = input.AutomationId;
                        ttItem.Shared = input.Shared;
                        ttItem.text3 = newValue;
                        ttItem.ttText = "STT";
                        gridDataSource.Add(ttItem);

                        FilterByTranslationString(ttItem);
                    }
                }
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Scans all rows with the input's id and Shared flag, keeping the last tooltip and last
        /// super tooltip found. It stops as soon as both are set, and leaves both null for a null
        /// input.
        /// </summary>
        private void FindTooltip(TranslationString input, ref TranslationString tt, ref TranslationString stt)
        {
            tt = null;
            stt = null;

            if (input == null)
                return;

            foreach (TranslationString ts in gridDataSource)
            {
                if (ts.AutomationId != input.AutomationId || ts.Shared != input.Shared)
                    continue;

                if (ts.trType == TranslationTypeCs.eSuperTooltips)
                    stt = ts;
                else if (ts.trType == TranslationTypeCs.eTooltips)
                    tt = ts;
                else
                    continue;

                if (stt != null && tt != null)
                    break;
            }
        }

        /// <summary>
        /// Left-clicking an automation id narrows the grid to that id and to the row's shared or
        /// local side.
        /// </summary>
        private void AutoIdLeftClick(object sender, MouseButtonEventArgs e)
        {
            if (sender == null || sender.GetType() != typeof(System.Windows.Controls.TextBox))
                return;

            System.Windows.Controls.TextBox tb = (System.Windows.Controls.TextBox)sender;

            try
            {
                TranslationString input = ((FrameworkElement)sender).DataContext as TranslationString;
                FilterByTranslationString(input);
            }
            catch (Exception){}
        }

        /// <summary>
        /// Resets the filters silently, then sets the id filter and the shared filter with their
        /// handlers detached. The single refresh at the end applies everything at once. Shared rows
        /// choose index 2 and local rows index 1, matching NewStringFilter.
        /// </summary>
        private void FilterByTranslationString(TranslationString current)
        {
            OnResetFiltersClicked(null, null);

            if (!current.AutomationId.ToString().Equals(IdFilter.Text))
            {
                IdFilter.TextChanged -= new TextChangedEventHandler(TextFilterChanged);
                IdFilter.Text = current.AutomationId.ToString();
                IdFilter.TextChanged += new TextChangedEventHandler(TextFilterChanged);
            }

            int selectedSharedIndex = current.Shared ? 2 : 1;
            if (SharedFilter2.SelectedIndex != selectedSharedIndex)
            {
                SharedFilter2.SelectionChanged -= new SelectionChangedEventHandler(TypeFilter_SelectionChanged);
                SharedFilter2.SelectedIndex = selectedSharedIndex;
                SharedFilter2.SelectionChanged += new SelectionChangedEventHandler(TypeFilter_SelectionChanged);
            }

            RefreshStringsFilter();
        }

        /// <summary>
        /// Right-clicking an automation id clears every filter and shows all rows again.
        /// </summary>
        private void AutoIdRightClick(object sender, MouseButtonEventArgs e)
        {
            OnResetFiltersClicked(null, null);
            RefreshStringsFilter();
        }
    }
}
