namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Interaction logic for GenericGroupItem.xaml
    /// </summary>
    public partial class GenericGroupItem
    {
        /// <summary>
        /// The XAML for this RibbonGroupBox declares no content; InitializeComponent applies only
        /// that markup.
        /// </summary>
        public GenericGroupItem()
        {
            InitializeComponent();
        }
    }
}
