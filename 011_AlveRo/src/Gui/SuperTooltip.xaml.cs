/*
 * Builds a rich tooltip from four text fields (header, short description, long description,
 * picture) carried in one tagged string. SuperTooltipData splits that string on the tags <H>,
 * <SD>, <LD> and <P> and writes it back. It also resolves a bare picture file name against an
 * images folder derived from the string translator's database path and cached per translator id.
 * SuperTooltip builds its panel in code, fills it from the data, and shows the long description,
 * image and help bar two seconds after it loads. EditTooltip binds one data object to an editing
 * window and rebuilds a preview tooltip from it. CommandHelper exposes a pair of delegates as an
 * ICommand.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;
using Welvidex.Bim.Tools.Managed;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion

namespace AlveRo.Gui
{
    /// <summary>
    /// Tooltip for when the string translator is enabled
    /// </summary>
	public class SuperTooltip : UserControl
	{
        #region Private Members
        /// <summary>
        /// Created on the first Loaded that has details to show, and reused on later loads.
        /// </summary>
        DispatcherTimer dispatcherTimer = null;

        /// <summary>
        /// These elements are created in InitComponent and written by UpdateControls, so
        /// InitComponent must run first.
        /// </summary>
        TextBlock Header = null;
        TextBlock ShortDesc = null;

        StackPanel Details = null;
        TextBlock LongDesc = null;

        Image TheImage = null; // the displayed Image

        WrapPanel HelpBar = null;
        #endregion
        #region Public Methods

        /// <summary>
        /// Constructor that takes the STringTranslator ID and the encoded data
        /// </summary>
        /// <param name="TranslatorId"></param>
        /// <param name="encodedData"></param>
        public SuperTooltip(int TranslatorId, string encodedData)
        {
            InitComponent();

            // set the data
            var stData = new SuperTooltipData(TranslatorId, encodedData);
            // A tagged string without any tags is decoded as a plain short description.
            UpdateControls(stData);
        }

        /// <summary>
        /// Constructor that takes a SuperToolTipData as parameter
        /// </summary>
        /// <param name="stData"></param>
        public SuperTooltip(SuperTooltipData stData)
        {
            InitComponent();
            
            UpdateControls(stData);
        }
        #endregion
        /// <summary>
        /// Builds a vertical stack: Header and ShortDesc, then a Details panel holding LongDesc,
        /// the image, a separator line and the help bar. Details is the part that Loaded reveals
        /// after a delay.
        /// </summary>
        public void InitComponent()
        {
            MaxWidth = 330;

            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            StackPanel mainPanel = new StackPanel();
            Content = mainPanel;

            Header = new TextBlock();
            Header.TextWrapping = TextWrapping.Wrap;
            Header.FontWeight = FontWeights.Bold;
            Header.Margin = new Thickness(0, 0, 0, 4);
            mainPanel.Children.Add(Header);

            ShortDesc = new TextBlock();
            ShortDesc.TextWrapping = TextWrapping.Wrap;
            mainPanel.Children.Add(ShortDesc);

            Details = new StackPanel();
            Details.Margin = new Thickness(0, 10, 0, 0);
            mainPanel.Children.Add(Details);
            
            if (Details != null)
            {
                LongDesc = new TextBlock();
                LongDesc.TextWrapping = TextWrapping.Wrap;
                LongDesc.Margin = new Thickness(0, 0, 0, 5);
                Details.Children.Add(LongDesc);

                TheImage = new Image();
                TheImage.Margin = new Thickness(0, 0, 0, 5);
                TheImage.MaxWidth = 250;
                Details.Children.Add(TheImage);

                // With only a top border of 1, the Border draws a silver horizontal line above the
                // help bar.
                Border border = new Border();
                border.BorderBrush = Brushes.Silver;
                border.BorderThickness = new Thickness(0, 1, 0, 0);
                border.Margin = new Thickness(0, 8, 0, 0);
                Details.Children.Add(border);

                HelpBar = new WrapPanel();
                HelpBar.HorizontalAlignment = HorizontalAlignment.Right;
                HelpBar.Margin = new Thickness(0, 0, 5, 0);
                Details.Children.Add(HelpBar);

                if (HelpBar != null)
                {
                    System.Windows.Controls.Image hIcon = new System.Windows.Controls.Image();
                    hIcon.Height = 16;
                    hIcon.Margin = new Thickness(0, 0, 5, 0);
                    // The icon is loaded from a pack URI resource in the named assembly each time
                    // a tooltip is built.
                    hIcon.Source = new BitmapImage(new Uri("pack://application:,,,/AlveRo.v3;component/Controls/Images/Help16.png"));
                    HelpBar.Children.Add(hIcon);

                    TextBlock txtBlock = new TextBlock();
                    txtBlock.FontStyle = FontStyles.Italic;
                    txtBlock.Text = "Press F1 for more help";
                    HelpBar.Children.Add(txtBlock);
                }
            }
        }

        /// <summary>
        /// Fills in all the controls based on tooltip data
        /// </summary>
        /// <param name="stData"></param>
        private void UpdateControls(SuperTooltipData stData)
        {
            // A null data object leaves the controls as InitComponent created them.
            if (stData == null)
                return;

            // Null and empty values are normalised to string.Empty so UpdateControlsVisibility can
            // decide visibility from Text alone.
            Header.Text = string.IsNullOrEmpty(stData.Header) ? string.Empty : stData.Header;
            ShortDesc.Text = string.IsNullOrEmpty(stData.ShortDesc) ? string.Empty : stData.ShortDesc;
            LongDesc.Text = string.IsNullOrEmpty(stData.LongDesc) ? string.Empty : stData.LongDesc;
            // PictureFullPath may combine a bare file name with the images folder, so the file's
            // existence is checked here. A missing file gives no image rather than a failing
            // BitmapImage.
            TheImage.Source = (string.IsNullOrEmpty(stData.PictureFullPath) || !File.Exists(stData.PictureFullPath)) ? null : new BitmapImage(new Uri(stData.PictureFullPath, UriKind.Absolute));
            UpdateControlsVisibility();
            // Details start collapsed on every update; only the timer started in
            // UserControl_Loaded makes them visible.
            Details.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// With neither a long description nor an image there is nothing to reveal, so no timer is
        /// started and Details stay collapsed. Otherwise the timer fires once after 2 seconds.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(LongDesc.Text) && TheImage.Source == null)
                return; // nothing to show

            if (dispatcherTimer == null)
                dispatcherTimer = new DispatcherTimer();

            dispatcherTimer.Tick += dispatcherTimer_Tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 2);
            dispatcherTimer.Start();
        }
        /// <summary>
        /// Stopping the timer in its first tick makes the reveal a one-shot for each load.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            Details.Visibility = Visibility.Visible;

            if (dispatcherTimer != null)
                dispatcherTimer.Stop();
        }
        /// <summary>
        /// Collapsing on unload means the next time the tooltip opens the details wait the 2
        /// seconds again.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Details.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Empty parts are collapsed so they take no space. The help bar inside Details is not
        /// affected.
        /// </summary>
        private void UpdateControlsVisibility()
        {
            Header.Visibility = string.IsNullOrEmpty(Header.Text) ? Visibility.Collapsed : Visibility.Visible;
            ShortDesc.Visibility = string.IsNullOrEmpty(ShortDesc.Text) ? Visibility.Collapsed : Visibility.Visible;
            LongDesc.Visibility = string.IsNullOrEmpty(LongDesc.Text) ? Visibility.Collapsed : Visibility.Visible;
            TheImage.Visibility = TheImage.Source == null ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    /// <summary>
    /// Control for editing the tooltip
    /// </summary>
    public partial class EditTooltip : Window
    {
        /// <summary>
        /// The caller's object itself becomes the DataContext, not a copy. OnBrowse_Click writes
        /// Picture straight into it.
        /// </summary>
        public EditTooltip(SuperTooltipData sttData)
        {
            InitializeComponent();
            
            sttDataContext.DataContext = sttData;

            // update the preview control
            UpdatePreview(null, null);
        }

        /// <summary>
        /// Matches the routed-event signature so it can be wired as a handler. The constructor
        /// calls it with nulls. Each call builds a fresh SuperTooltip from the current data.
        /// </summary>
        private void UpdatePreview(object sender, RoutedEventArgs e)
        {
            PreviewButton.ToolTip = new SuperTooltip((SuperTooltipData)sttDataContext.DataContext);
        }

        private void OnSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
        private void OnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// CheckFileExists and single selection ensure one existing file. Its full path goes into
        /// Picture, which raises change notifications for both Picture and PictureFullPath.
        /// </summary>
        private void OnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.Title = "Choose a tooltip image";
            openFileDlg.Filter = "Image Files |*.jpg;*.jpeg;*.bmp;*.png;*.gif|All files (*.*)|*.*";

            openFileDlg.CheckFileExists = true;
            openFileDlg.Multiselect = false;

            if (openFileDlg.ShowDialog() != true)
                return;

            ((SuperTooltipData)sttDataContext.DataContext).Picture = openFileDlg.FileName;
        }

    }

	/// <summary>
    /// Hold the data for a Supre Tooltip and serializes/deserializes it 
	/// </summary>
	public class SuperTooltipData : INotifyPropertyChanged
	{
        #region Members
        /// <summary>
        /// The recognised tags. HasTokens and NextTokenIndex use them to find where any field
        /// begins.
        /// </summary>
        private static string[] stTags = new string[] { "<H>", "<SD>", "<LD>", "<P>" };

        /// <summary>
        /// Static cache from translator id to images folder, shared by every instance. Entries are
        /// checked for existence before reuse.
        /// </summary>
        private static Dictionary<int, string> mapTooltipImagesDirectory = new Dictionary<int, string>();

        private string _headerValue = string.Empty;
        private string _shortDescValue = string.Empty;
        private string _longDescValue = string.Empty;
        private string _pictureValue = string.Empty;

        /// <summary>
        /// Set only by the constructors; it selects which string translator's images folder
        /// PictureFullPath resolves against.
        /// </summary>
        private int TranslatorId = -1;  // the string translator id
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string porpName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot make the call fail.
            var propChanged = PropertyChanged;
            if (propChanged != null)
                propChanged(this, new PropertyChangedEventArgs(porpName));
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setters raise PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string Header
        {
            get { return _headerValue; }
            set
            {
                _headerValue = value;
                OnPropertyChanged("Header");
            }
        }

        public string ShortDesc
        {
            get { return _shortDescValue; }
            set
            {
                _shortDescValue = value;
                OnPropertyChanged("ShortDesc");
            }
        }

        public string LongDesc
        {
            get { return _longDescValue; }
            set
            {
                _longDescValue = value;
                OnPropertyChanged("LongDesc");
            }
        }

        public string Picture
        {
            get { return _pictureValue; }
            set
            {
                _pictureValue = value;
                OnPropertyChanged("Picture");
                // PictureFullPath is derived from Picture, so its change is announced too.
                OnPropertyChanged("PictureFullPath");
            }
        }
        /// <summary>
        /// An empty Picture, or one naming an existing file, is returned unchanged. Anything else
        /// is taken as a name inside the translator's images folder: "a.png" with folder
        /// X\Tooltips\db gives X\Tooltips\db\a.png. The combined file's existence is not checked
        /// here, and the folder lookup can create the directory.
        /// </summary>
        public string PictureFullPath
        {
            get
            {
                // return the full path only if it is different - so no other string translator instance can overwrite the database loaded one
                if (string.IsNullOrEmpty(Picture) || File.Exists(Picture))
                    return Picture;

                var stPic = GetSTTImagesPath(TranslatorId);
                if (stPic == null || !Directory.Exists(stPic))
                    return null;

                return Path.Combine(stPic, Picture);
            }
        }
        #endregion

        #region Public Methods
        public SuperTooltipData(int TranslatorId)
        {
            this.TranslatorId = TranslatorId;
        }
        public SuperTooltipData(int TranslatorId, string encodedData)
        {
            this.TranslatorId = TranslatorId;
            DecodeData(encodedData);
        }

        /// <summary>
        /// Always returns true, since DecodeData never returns anything else.
        /// </summary>
        public bool SetData(string encodedData)
        {
            return DecodeData(encodedData);
        }

        /// <summary>
        /// String representation of the tooltip with all data encoded using the token system
        /// </summary>
        /// <returns></returns>
        public string EncodeData()
        {
            string str = string.Empty;

            // if no fancy data is present, just return the ShortDesc as a simple string
            if (string.IsNullOrEmpty(Header) && string.IsNullOrEmpty(LongDesc) && string.IsNullOrEmpty(Picture) && !string.IsNullOrEmpty(ShortDesc))
            {
                return ShortDesc;
            }

            if (!String.IsNullOrEmpty(Header))
            {
                // Only fields after the first one written get a leading newline.
                if (!string.IsNullOrEmpty(str))
                    str += Environment.NewLine;
                str += "<H>" + Header;
            }

            if (!String.IsNullOrEmpty(ShortDesc))
            {
                if (!string.IsNullOrEmpty(str))
                    str += Environment.NewLine;
                str += "<SD>" + ShortDesc;
            }

            if (!String.IsNullOrEmpty(LongDesc))
            {
                if (!string.IsNullOrEmpty(str))
                    str += Environment.NewLine;
                str += "<LD>" + LongDesc;
            }

            if (!String.IsNullOrEmpty(Picture))
            {
                if (!string.IsNullOrEmpty(str))
                    str += Environment.NewLine;
                str += "<P>" + Picture;
            }
            return str;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Extracts all kinds of data using the token system and reurns true if any data was recognized
        /// </summary>
        /// <param name="encodedData"></param>
        /// <returns></returns>
        private bool DecodeData(string encodedData)
        {
            // Each field is extracted on its own. A missing tag gives null, so properties can
            // become null rather than empty after decoding. Untagged input sets ShortDesc to the
            // whole string and the other fields to null.
            Header = ExtractToken(encodedData, "<H>");
            ShortDesc = ExtractToken(encodedData, "<SD>");
            LongDesc = ExtractToken(encodedData, "<LD>");
            Picture = ExtractToken(encodedData, "<P>");

            return true;
        }

        /// <summary>
        /// Extracts the data found in 'encodedData' between the token 'stToken' and the next found token
        /// </summary>
        /// <param name="encodedData"></param>
        /// <param name="stToken"></param>
        /// <returns></returns>
        public static string ExtractToken(string encodedData, string stToken)
        {
            // Null or empty input gives null for every field.
            if (string.IsNullOrEmpty(encodedData) || string.IsNullOrEmpty(stToken))
                return null;

            // Only the first occurrence of the tag is used.
            var indexToken = encodedData.IndexOf(stToken);

            if (indexToken < 0)
            {
                // there is a chance that the tooltip is a simple text without any tokens - in this case just return it
                if (stToken.Equals("<SD>") && HasTokens(encodedData) == false)
                    return encodedData;

                return null;
            }

            indexToken += stToken.Length;
            // The value runs up to the nearest following tag of any kind, whatever order the tags
            // appear in.
            var indexEndToken = NextTokenIndex(encodedData, indexToken);
            
            if (indexEndToken < 0) // no other tokens were found
                indexEndToken = encodedData.Length;
            
            // Example: for "<H>Title\r\n<SD>Short" and "<H>", the value starts at 3 and the next
            // tag is at 10, so the substring is "Title\r\n". Trim removes the newline that
            // EncodeData inserted.
            string str = encodedData.Substring(indexToken, indexEndToken - indexToken);
            str = str.Trim();
            return str;
        }

        /// <summary>
        /// returns true if any of the known tokens were found
        /// </summary>
        /// <param name="encodedData"></param>
        /// <returns></returns>
        public static bool HasTokens(string encodedData)
        {
            if (string.IsNullOrEmpty(encodedData))
                return false;

            // A string without '<' cannot contain a tag, so the four searches are skipped.
            if (encodedData.Contains('<') == false)
                return false;
            
            for (var index = 0; index < SuperTooltipData.stTags.Length; ++index)
            {
                if (encodedData.Contains(SuperTooltipData.stTags[index]))
                    return true;
            }
            return false;
        }

        private static int NextTokenIndex(string encodedData, int startIndex)
        {
            if (string.IsNullOrEmpty(encodedData))
                return -1;

            // The string length serves as a "none found" sentinel. A tag can never start there, so
            // it is turned into -1 below.
            int nextIndex = encodedData.Length;
            for (var index = 0; index < SuperTooltipData.stTags.Length; ++index)
            {
                // Searches start at the value's first character, so the tag that opened this value
                // is not found again.
                var indexOfTag = encodedData.IndexOf(SuperTooltipData.stTags[index], startIndex);
                
                if (indexOfTag < 0) // not found
                    continue;
                
                if (indexOfTag < nextIndex)
                    nextIndex = indexOfTag;
            }
            if (nextIndex == encodedData.Length)
                nextIndex = -1;
            return nextIndex;
        }

        /// <summary>
        /// Returns the image path where the toolips should store the images related to the current string translator
        /// </summary>
        /// <param name="TranslatorId"></param>
        /// <returns></returns>
        public static string GetSTTImagesPath(int TranslatorId)
        {
            // A cached folder is used only while it still exists; otherwise it is recomputed and
            // re-cached below.
            if (SuperTooltipData.mapTooltipImagesDirectory.ContainsKey(TranslatorId) && Directory.Exists(mapTooltipImagesDirectory[TranslatorId]))
                return SuperTooltipData.mapTooltipImagesDirectory[TranslatorId];

            StringTranslatorCs objStringTranslator = StringTranslatorCs.GetInstance(TranslatorId);
            if (objStringTranslator == null)
                return null;

            // Without a translator instance or an existing database file there is no folder, and
            // PictureFullPath then returns null.
            string strDBPath = objStringTranslator.GetDatabaseFullPath();
            if (string.IsNullOrEmpty(strDBPath) || !File.Exists(strDBPath))
                return null;

            string strDBName = Path.GetFileNameWithoutExtension(strDBPath);
            // The images folder sits beside the database's own folder. A database at
            // C:\Data\Db\strings.db gives C:\Data\Tooltips\strings.
            string strDBDirPath = Directory.GetParent(Path.GetDirectoryName(strDBPath)).FullName;
            strDBDirPath = Path.Combine(strDBDirPath, "Tooltips");
            strDBDirPath = Path.Combine(strDBDirPath, strDBName);

            // The folder is created on demand, so merely reading PictureFullPath can create
            // directories.
            if (!Directory.Exists(strDBDirPath))
                Directory.CreateDirectory(strDBDirPath);

            return SuperTooltipData.mapTooltipImagesDirectory[TranslatorId] = strDBDirPath;
        }

        /// <summary>
        /// Builds a new translator-1 sample with fixed texts and an absolute picture path; it
        /// neither reads nor changes this instance.
        /// </summary>
        public SuperTooltipData CreateTestSTD()
        {
            var stt = new SuperTooltipData(1);
            stt.Header = "Generate report";
            stt.ShortDesc = "Create a report document for the current element and bla bla boring bla bla.";
            stt.LongDesc = "A simplified or a detailed report will be created with the possibility to choose different chapters. Data is collected from the current model and calculations, so make sure you have updated calculations of the model.";
            stt.LongDesc = stt.LongDesc + Environment.NewLine + "Exporting the report to a file (docx, pdf, etc) is also available after the report is loaded in the preview window.";
            stt.Picture = @"d:\TFS\StructuralDesign\Main\DevModules\ModulesGUI\WelvidexFootingGui\Controls Assumptions\User Controls\Images\ConcreteCovers_FootingTop.png";
            
            return stt;
        }
        #endregion
	}

    /// <summary>
    /// Supports various Command methods that a window can implement, it uses delegates to execute methods
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CommandHelper<T> : System.Windows.Input.ICommand where T : class
    {
        protected Action<T> _execute;

        protected Func<T, bool> _canExecute;

        /// <summary>
        /// Init command
        /// </summary>
        /// <param name="exe">Execute method delegate</param>
        /// <param name="canExecute">CanExecute method delegate</param>
        public CommandHelper(Action<T> exe = null, Func<T, bool> canExecute = null)
        {
            _execute = exe;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Execute method delegate
        /// </summary>
        public Action<T> ExecuteMethod
        {
            get
            {
                return _execute;
            }
        }

        /// <summary>
        /// CanExecute method delegate
        /// </summary>
        public Func<T, bool> CanExecuteMethod
        {
            get
            {
                return _canExecute;
            }
        }

        /// <summary>
        /// Check if the command can execute - wrapped into a try catch because command targets can be elemenents like datagrid and the cell data can errors can occur
        /// and we don not want the app to crash because of the Can Execute method
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            if (_canExecute != null)
            {
                try
                {
                    return _canExecute(parameter as T);
                }
                catch
                {
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Raised through OnCanExecuteChanged when the result of CanExecute may have changed
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raises the CanExecuteChanged event
        /// </summary>
        public void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Call Execute delegate
        /// </summary>
        /// <param name="parameter"></param>
        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            if (_execute != null)
            {
                _execute(parameter as T);
            }
        }
    }
}
