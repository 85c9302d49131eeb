/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined content by
 * calling InitializeComponent.
 */
namespace Welvidex.Opentree.Desktop
{
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;
    using Autofac.Extras.Bootstrap;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for ConnectPage.xaml
    /// </summary>
    public partial class ConnectPage : UserControl
    {
        public ConnectPage()
        {
            InitializeComponent();
        }
    }
}
