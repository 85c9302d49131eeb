// Stand-in for MahApps.Metro (MetroWindow, WindowCommands, ProgressRing, TreeHelper), which no
// registry serves here: only the members that the parts call, on WPF's own Window and controls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A window with commands at the right of its title: its template docks them to the top right,
    /// above the window's content.
    /// </summary>
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty RightWindowCommandsProperty = DependencyProperty.Register(
            nameof(RightWindowCommands), typeof(WindowCommands), typeof(MetroWindow), new PropertyMetadata(null));

        public MetroWindow()
        {
            var commands = new FrameworkElementFactory(typeof(ContentControl));
            commands.SetValue(DockPanel.DockProperty, Dock.Top);
            commands.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            commands.SetBinding(ContentProperty,
                new Binding(nameof(RightWindowCommands)) { RelativeSource = RelativeSource.TemplatedParent });
            var content = new FrameworkElementFactory(typeof(AdornerDecorator));
            content.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var frame = new FrameworkElementFactory(typeof(DockPanel));
            frame.SetValue(Panel.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            frame.AppendChild(commands);
            frame.AppendChild(content);
            Template = new ControlTemplate(typeof(MetroWindow)) { VisualTree = frame };
        }

        public WindowCommands RightWindowCommands
        {
            get => (WindowCommands)GetValue(RightWindowCommandsProperty);
            set => SetValue(RightWindowCommandsProperty, value);
        }
    }

    /// <summary>
    /// The controls shown in a window's title bar, side by side.
    /// </summary>
    public class WindowCommands : ItemsControl
    {
        public WindowCommands()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)));
            ItemsPanel.VisualTree.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        }
    }

    /// <summary>
    /// A busy indicator.
    /// </summary>
    public class ProgressRing : Control
    {
    }

    public static class TreeHelper
    {
        /// <summary>
        /// The first element of type T named childName below parent in the visual tree, depth
        /// first, or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            for (var i = 0; parent != null && i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (child as FrameworkElement)?.Name == childName)
                    return found;
                var descendant = FindChild<T>(child, childName);
                if (descendant != null)
                    return descendant;
            }

            return null;
        }
    }
}
