/*
 * Declares a WPF user control that takes its look from a style keyed on its own type.
 */
using System.Windows;
using System.Windows.Controls;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public class NumberingControl : UserControl
    {
        static NumberingControl()
        {
            // Without this override WPF would look up the UserControl default style instead.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumberingControl), new FrameworkPropertyMetadata(typeof(NumberingControl), FrameworkPropertyMetadataOptions.Inherits));
        }

        public NumberingControl()
        {
        }
    }
}
