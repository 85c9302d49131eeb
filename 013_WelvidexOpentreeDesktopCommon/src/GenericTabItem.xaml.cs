namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Interaction logic for GenericTabItem.xaml
    /// </summary>
    public partial class GenericTabItem
    {
        /// <summary>
        /// The XAML for this RibbonTabItem declares no content; InitializeComponent applies only
        /// that markup.
        /// </summary>
        public GenericTabItem()
        {
            InitializeComponent();
        }
    }
}
