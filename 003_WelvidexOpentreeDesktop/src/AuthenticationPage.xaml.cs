/*
 * Refreshes the page's visuals through ControlManager.UpdateVisual each time the control loads,
 * passing the command-line translator id as a long.
 */
using AlveRo.Gui;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Interaction logic for AuthenticationPage.xaml
    /// </summary>
    public partial class AuthenticationPage : UserControl
    {
        public AuthenticationPage()
        {
            InitializeComponent();

            // This runs on Loaded rather than in the constructor, so the update sees the loaded
            // visual tree, and it repeats whenever WPF raises Loaded again.
            this.Loaded += (o, s) =>
            {
                ControlManager.UpdateVisual(this, (long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine);
            };
        }
    }
}
