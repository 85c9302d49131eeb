// Stand-in for Fluent.Ribbon (Ribbon, RibbonTabItem, RibbonGroupBox, RibbonContextualTabGroup),
// which no registry serves here: only the members that the parts call, on WPF's own tab and
// items controls.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]

namespace Fluent
{
    /// <summary>
    /// A tab control over Tabs. Minimized, it shows the tab headers only; a double click on a
    /// header minimizes or restores it.
    /// </summary>
    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(
            nameof(IsMinimized), typeof(bool), typeof(Ribbon),
            new PropertyMetadata(false, (d, e) => ((Ribbon)d).OnIsMinimizedChanged(e)));

        public Ribbon()
        {
            ItemsSource = Tabs;
        }

        public event DependencyPropertyChangedEventHandler IsMinimizedChanged;

        public bool IsMinimized
        {
            get => (bool)GetValue(IsMinimizedProperty);
            set => SetValue(IsMinimizedProperty, value);
        }

        public ObservableCollection<RibbonTabItem> Tabs { get; } = new ObservableCollection<RibbonTabItem>();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ShowSelectedContent();
        }

        private void OnIsMinimizedChanged(DependencyPropertyChangedEventArgs e)
        {
            ShowSelectedContent();
            IsMinimizedChanged?.Invoke(this, e);
        }

        private void ShowSelectedContent()
        {
            if (GetTemplateChild("PART_SelectedContentHost") is UIElement content)
            {
                content.Visibility = IsMinimized ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }

    /// <summary>
    /// A ribbon tab: its content is its Groups side by side.
    /// </summary>
    public class RibbonTabItem : TabItem
    {
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register(
            nameof(Group), typeof(RibbonContextualTabGroup), typeof(RibbonTabItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ActiveTabBackgroundProperty = DependencyProperty.Register(
            nameof(ActiveTabBackground), typeof(Brush), typeof(RibbonTabItem), new PropertyMetadata(null));

        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register(
            nameof(KeyTip), typeof(string), typeof(RibbonTabItem), new PropertyMetadata(null));

        public RibbonTabItem()
        {
            var groupsPanel = new ItemsControl
            {
                ItemsSource = Groups,
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)))
            };
            groupsPanel.ItemsPanel.VisualTree.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            Content = groupsPanel;
        }

        public ObservableCollection<RibbonGroupBox> Groups { get; } = new ObservableCollection<RibbonGroupBox>();

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (ItemsControl.ItemsControlFromItemContainer(this) is Ribbon ribbon)
            {
                ribbon.IsMinimized = !ribbon.IsMinimized;
            }
        }

        public RibbonContextualTabGroup Group
        {
            get => (RibbonContextualTabGroup)GetValue(GroupProperty);
            set => SetValue(GroupProperty, value);
        }

        public Brush ActiveTabBackground
        {
            get => (Brush)GetValue(ActiveTabBackgroundProperty);
            set => SetValue(ActiveTabBackgroundProperty, value);
        }

        public string KeyTip
        {
            get => (string)GetValue(KeyTipProperty);
            set => SetValue(KeyTipProperty, value);
        }
    }

    /// <summary>
    /// A titled group of controls on a ribbon tab.
    /// </summary>
    public class RibbonGroupBox : HeaderedItemsControl
    {
    }

    /// <summary>
    /// The group that contextual tabs belong to.
    /// </summary>
    public class RibbonContextualTabGroup : HeaderedContentControl
    {
    }
}
