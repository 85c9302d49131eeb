// Stand-in for Fluent.Ribbon (ApplicationMenu, RibbonTitleBar, IRibbonWindow), which no registry
// serves here: only the members that the parts call, on WPF's own controls.
using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// The ribbon's application menu: a drop-down of ItemsSource with RightPaneContent beside it.
    /// </summary>
    public class ApplicationMenu : ItemsControl
    {
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            nameof(IsDropDownOpen), typeof(bool), typeof(ApplicationMenu), new PropertyMetadata(false));

        public static readonly DependencyProperty RightPaneContentProperty = DependencyProperty.Register(
            nameof(RightPaneContent), typeof(object), typeof(ApplicationMenu), new PropertyMetadata(null));

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }

        public object RightPaneContent
        {
            get => GetValue(RightPaneContentProperty);
            set => SetValue(RightPaneContentProperty, value);
        }
    }

    /// <summary>
    /// The title bar of a window that hosts a ribbon.
    /// </summary>
    public class RibbonTitleBar : HeaderedItemsControl
    {
    }

    /// <summary>
    /// A window that hosts a ribbon.
    /// </summary>
    public interface IRibbonWindow
    {
        RibbonTitleBar TitleBar { get; }
    }
}
