/*
 * A user control that takes its look from a theme style keyed by the Wizard type rather than the
 * UserControl default.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Wizard.
    /// </summary>
    public class Wizard : UserControl
    {
        /// <summary>
        /// Static constructor
        /// </summary>
        static Wizard()
        {
            // Makes Wizard the default style key for every instance of the class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard), FrameworkPropertyMetadataOptions.Inherits));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Wizard()
        {
            // Also sets the key as a local value on each instance.
            DefaultStyleKey = typeof(Wizard);
        }
    }
}
