/*
 * A UserControl whose default style key is its own type, so a style keyed on KeywordControl is
 * applied.
 */
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    public class KeywordControl : UserControl
    {
        static KeywordControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KeywordControl), new System.Windows.FrameworkPropertyMetadata(typeof(KeywordControl), System.Windows.FrameworkPropertyMetadataOptions.Inherits));
        }
    }
}
