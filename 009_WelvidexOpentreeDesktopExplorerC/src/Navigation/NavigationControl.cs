/*
 * WPF user control whose static constructor points the default style key at its own type, so its
 * look comes from a style keyed to NavigationControl.
 */
using System.Windows;
using System.Windows.Controls;

using Welvidex.Opentree.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class NavigationControl : UserControl
    {
        static NavigationControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationControl), new FrameworkPropertyMetadata(typeof(NavigationControl)));
        }
    }
}
