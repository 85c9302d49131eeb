/*
 * Shows, in a window, how far each available language has been translated, for a main translator
 * and a base translator, as two tables of rows. The constructor merges an optional color resource
 * dictionary and loads the XAML. It then looks up both translators, fills a shared language list,
 * and caches per-translator progress. Last, it builds one row per language in each table and
 * writes the cached values into them. The language list and the progress cache are static, so
 * every dialog in the process shares them and reuses what the first load stored. Return, Escape or
 * the close handler end the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Welvidex.Bim.Tools.Managed;

namespace AlveRo.Gui
{
    /// <summary>
    /// Interaction logic for TranslationProgressDialog.xaml
    /// </summary>
    public partial class TranslationProgressDialog : Window
    {
        private static ImageSource closeActiveSource = new BitmapImage(new Uri("Images\\close_active.png", UriKind.Relative));
        private static ImageSource closeInactiveSource = new BitmapImage(new Uri("Images\\close_inactive.png", UriKind.Relative));

        /// <summary>
        /// Parallel lists, static and shared by every dialog: the first dialog whose translator is
        /// loaded fills them, and later dialogs reuse them whatever translator they show. Position
        /// i in languageNames is assumed to match position i in each progress list read from a
        /// translator.
        /// </summary>
        private static List<string> languageNames = new List<string>();
        private static List<int> languageIds = new List<int>();
        /// <summary>
        /// Cache of progress values, keyed by translator id and then by language name. Once an id
        /// is stored, the shown code never reloads it, so a reopened dialog shows the values from
        /// the first load of that id.
        /// </summary>
        private static Dictionary<long, Dictionary<string, double>> translationsProgress = new Dictionary<long, Dictionary<string, double>>();

        private string translationTitle;

        /// <summary>
        /// Stays null until InitTranslator runs; while null, no row is drawn in bold.
        /// </summary>
        private string translatedLanguageName = null;

        private long translatorId, baseTranslatorId;
        StringTranslatorCs translator;
        StringTranslatorCs baseTranslator;

        #region Constructors

        /// <summary>
        /// translationTitle replaces the default "Strings" header when it is given.
        /// colorSchemeDictionary is a relative URI to a resource dictionary.
        /// </summary>
        public TranslationProgressDialog(long translatorId, long baseTranslatorId, string translationTitle = null, string colorSchemeDictionary = null)
        {
            this.translatorId = translatorId;
            this.baseTranslatorId = baseTranslatorId;
            this.translationTitle = translationTitle;

            // The dictionary is merged before InitializeComponent, so its resources are already in
            // Resources when the XAML is loaded.
            if (colorSchemeDictionary != null) {
                ResourceDictionary resourceDictionary = new ResourceDictionary();
                resourceDictionary.Source = new Uri(colorSchemeDictionary, UriKind.Relative);
                Resources.MergedDictionaries.Add(resourceDictionary);
            }

            InitializeComponent();

            // The order matters: the language list needs the translator, the progress cache is
            // keyed by the language names, and UpdateControls needs both the data and the named
            // panels created by InitializeComponent.
            InitTranslator();
            InitLanguages();
            InitProgressDictionary();
            UpdateControls();
        }

        private void InitTranslator()
        {
            translator = StringTranslatorCs.GetInstance(translatorId);
            translatedLanguageName = translator.GetLanguageName();
            baseTranslator = StringTranslatorCs.GetInstance(baseTranslatorId);
        }

        private void InitLanguages()
        {
            // An empty list is the only trigger for loading, so the available languages are read
            // once per process. GetAvailableLanguages fills the names and ids side by side.
            if (languageNames.Count == 0)
                translator.GetAvailableLanguages(languageNames, languageIds);
        }

        private void InitProgressDictionary()
        {
            if (!translationsProgress.ContainsKey(translatorId))
            {
               
                // The progress list is read by index against languageNames. It needs at least as
                // many entries as there are names, in the same order, or ElementAt throws. A
                // repeated name makes Add throw.
                List<double> progress = new List<double>();
                translator.GetLanguagesProgressState(progress);

                Dictionary<string, double> dictionary = new Dictionary<string, double>();
                for (int i = 0; i < languageNames.Count(); ++i)
                    dictionary.Add(languageNames.ElementAt(i), progress.ElementAt(i));

                translationsProgress.Add(translatorId, dictionary);
            }

            // Without a base translator no entry is cached for baseTranslatorId, and UpdateTable
            // then leaves the second table's value cells empty. When both ids are equal, the
            // ContainsKey check finds the entry already added above.
            if (baseTranslator != null)
            {    
                if (!translationsProgress.ContainsKey(baseTranslatorId))
                {
                    List<double> progress = new List<double>();
                    baseTranslator.GetLanguagesProgressState(progress);

                    Dictionary<string, double> dictionary = new Dictionary<string, double>();
                    for (int i = 0; i < languageNames.Count(); ++i)
                        dictionary.Add(languageNames.ElementAt(i), progress.ElementAt(i));

                    translationsProgress.Add(baseTranslatorId, dictionary);
                }
            }
        }

        #endregion

        private void UpdateControls()
        {
            // The header falls back to "Strings" when no title was passed.
            currentModuleGroupBox.Header = translationTitle != null ? translationTitle : "Strings";
            CreateTables();
            UpdateTable(currentModuleStack, translatorId);
            UpdateTable(baseModuleStack, baseTranslatorId);
        }

        /// <summary>
        /// For each language, adds one row to each of the two panels. A row holds two bordered
        /// cells 100 units wide: the language name and an empty value cell that UpdateTable fills
        /// in. A height of NaN means auto size. Rows are appended without clearing, so the method
        /// relies on running once per dialog.
        /// </summary>
        private void CreateTables()
        {
            for (int i = 0; i < languageNames.Count(); ++i)
            {
                // "DEV" gets no row, although its value is still stored in the progress cache.
                if (languageNames.ElementAt(i) == "DEV")
                    continue;

                // Title.
                StackPanel stackPanel = new StackPanel();
                stackPanel.Orientation = Orientation.Horizontal;
                stackPanel.Height = Double.NaN;

                Border border = new Border();
                border.BorderBrush = Brushes.Gray;
                border.Background = Brushes.White;
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.Width = 100;
                border.Height = Double.NaN;

                TextBlock textBlock = new TextBlock();
                textBlock.Height = Double.NaN;
                textBlock.Text = languageNames.ElementAt(i);
                // The translator's own language is drawn in bold, in both cells of its row.
                if (translatedLanguageName != null && translatedLanguageName.CompareTo(languageNames.ElementAt(i)) == 0)
                    textBlock.FontWeight = FontWeights.UltraBold;
                border.Child = textBlock;
                stackPanel.Children.Add(border);

                border = new Border();
                border.BorderBrush = Brushes.Gray;
                border.Background = Brushes.White;
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.Width = 100;
                border.Height = Double.NaN;

                textBlock = new TextBlock();
                textBlock.Height = Double.NaN;
                // Placeholder that UpdateTable replaces with the percentage.
                textBlock.Text = "";
                if (translatedLanguageName != null && translatedLanguageName.CompareTo(languageNames.ElementAt(i)) == 0)
                    textBlock.FontWeight = FontWeights.UltraBold;
                border.Child = textBlock;
                stackPanel.Children.Add(border);

                currentModuleStack.Children.Add(stackPanel);

                // Title.
                stackPanel = new StackPanel();
                stackPanel.Orientation = Orientation.Horizontal;
                stackPanel.Height = Double.NaN;

                border = new Border();
                border.BorderBrush = Brushes.Gray;
                border.Background = Brushes.White;
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.Width = 100;
                border.Height = Double.NaN;

                textBlock = new TextBlock();
                textBlock.Height = Double.NaN;
                textBlock.Text = languageNames.ElementAt(i);
                if (translatedLanguageName != null && translatedLanguageName.CompareTo(languageNames.ElementAt(i)) == 0)
                    textBlock.FontWeight = FontWeights.UltraBold;
                border.Child = textBlock;
                stackPanel.Children.Add(border);

                border = new Border();
                border.BorderBrush = Brushes.Gray;
                border.Background = Brushes.White;
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.Width = 100;
                border.Height = Double.NaN;

                textBlock = new TextBlock();
                textBlock.Height = Double.NaN;
                textBlock.Text = "";
                if (translatedLanguageName != null && translatedLanguageName.CompareTo(languageNames.ElementAt(i)) == 0)
                    textBlock.FontWeight = FontWeights.UltraBold;
                border.Child = textBlock;
                stackPanel.Children.Add(border);

                baseModuleStack.Children.Add(stackPanel);
            }
        }

        /// <summary>
        /// Walks the rows of a panel built by CreateTables. In each row, it reads the language name
        /// from the first bordered TextBlock and writes that language's cached value into the
        /// second. It does nothing when translatorId has no cache entry.
        /// </summary>
        private void UpdateTable(Visual control, long translatorId)
        {
            if (!translationsProgress.ContainsKey(translatorId))
                return;

            Dictionary<string, double> progressDic = translationsProgress[translatorId];

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(control) - 1; i++)
            {
                Visual v = VisualTreeHelper.GetChild(control, i) as Visual;
                if (v == null)
                    continue;

                if (v is StackPanel)
                {
                    StackPanel stackPanel = v as StackPanel;

                    // j is the 1-based position of the child inside the row: 1 is the name cell
                    // and 2 is the value cell. Children after the second are ignored.
                    int j = 1;
                    string languageName = null;
                    foreach (Visual child in stackPanel.Children)
                    {
                        if (child is Border)
                        {
                            if ((child as Border).Child is TextBlock && j == 1)
                            {
                                languageName = ((child as Border).Child as TextBlock).Text;
                            }
                            else if ((child as Border).Child is TextBlock && j == 2)
                            {
                                // The value is shown with two decimals and a percent sign. For
                                // example, 87.5 becomes "87.50%", and the decimal mark follows the
                                // current culture. Languages missing from the cache keep an empty
                                // cell.
                                if (languageName != null && progressDic.ContainsKey(languageName))
                                    ((child as Border).Child as TextBlock).Text = progressDic[languageName].ToString("f2") + "%";
                            }
                        }
                        j++;
                    }
                }
            }
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Return and Escape both close the dialog.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
                Close();
        }
    }
}
