/*
 * Adds focus, Enter-key and sizing behaviour to a TextBox, driven by bindable commands and flags.
 * Attaching only moves the caret to the end and subscribes to Loaded and Unloaded. Loaded wires
 * the text box's focus, key, size and text events, a mouse-up handler on the enclosing Window and
 * a size handler on a chosen container. Unloaded removes them again through the stored delegates.
 * Focus changes update IsFocused and run GotFocusCommand or LostFocusCommand, Enter runs
 * EnterKeyCommand, and Width follows the container's width minus margins and padding.
 */
using Microsoft.Xaml.Behaviors;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Signleline: A behaviour that will allow to detect the OnFocus and LostFocus of a textbox
    /// and will then execute GotFocusCommand or LostFocusCommand
    /// This is necessary to disable the short-key of OpenTree while typing in a ComboBox.
    /// MultilineText: A behaviour that will allow to set Height property of textbox (to NaN based on text)
    /// Set property TextWrapping (to Wrap) and AcceptsReturn (to True) and AcceptsTab (to True)
    /// </summary>
    public class TextBoxBehavior : Behavior<TextBox>
    {
        #region Fields

        /// <summary>
        /// The container whose width the text box follows. It is chosen in OnLoaded, and its
        /// SizeChanged handler is removed in OnUnloaded.
        /// </summary>
        private FrameworkElement _parent;
        /// <summary>
        /// The enclosing Window, kept so that OnUnloaded can remove the mouse-up handler from the
        /// same instance it was added to.
        /// </summary>
        private ContentControl _window;
        /// <summary>
        /// The handler delegates are stored because RemoveHandler and event removal need the same
        /// delegate instance that was added.
        /// </summary>
        private MouseButtonEventHandler _parentMouseLeftButtonUp;
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private RoutedEventHandler _lostFocus;
        private RoutedEventHandler _gotFocus;
        private DependencyPropertyChangedEventHandler _isVisibleChanged;
        private KeyEventHandler _textextBoxKeyUp;
        private SizeChangedEventHandler _parentSizeChanged;
        private SizeChangedEventHandler _textSizeChanged;
        private TextChangedEventHandler _textChanged;

        #endregion

        #region Properties

        public static readonly DependencyProperty GotFocusCommandProperty = DependencyProperty.Register("GotFocusCommand", typeof(ICommand), typeof(TextBoxBehavior),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty LostFocusCommandProperty = DependencyProperty.Register("LostFocusCommand", typeof(ICommand), typeof(TextBoxBehavior),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty MultilineTextProperty = DependencyProperty.Register("MultilineText", typeof(bool), typeof(TextBoxBehavior),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty EnterKeyCommandProperty = DependencyProperty.Register("EnterKeyCommand", typeof(ICommand), typeof(TextBoxBehavior), new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TextBoxBehavior), new PropertyMetadata(default(object)));

        /// <summary>
        /// The callback runs only when the value changes. True moves focus to the associated text
        /// box, and false clears keyboard focus altogether. The default of true is also read once
        /// per Loaded to focus the box.
        /// </summary>
        public static readonly DependencyProperty SetFocusProperty = DependencyProperty.Register("SetFocus", typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(true,
            (s, e) =>
            {
                if (s is TextBoxBehavior t)
                {
                    if (e.NewValue is bool focus)
                    {
                        if (focus)
                        {
                            t.AssociatedObject.Focus();
                        }
                        else
                        {
                            Keyboard.ClearFocus();
                        }
                    }
                }
            }));

        /// <summary>
        /// Binds two-way by default so that a bound source sees the focus state. OnGotFocus and
        /// OnLostFocus write it, and the behaviour itself never reads it.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.Register("IsFocused", typeof(bool), typeof(TextBoxBehavior), new FrameworkPropertyMetadata(
            false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Set the focus on the textbox control at the initial work
        /// </summary>
        /// 
        public bool SetFocus
        {
            get => (bool)GetValue(SetFocusProperty);
            set => SetValue(SetFocusProperty, value);
        }
        /// <summary>
        /// TextBoxBehavior.IsFocused
        /// Check if textbox control is focused
        /// </summary>
        public bool IsFocused
        {
            get => (bool)GetValue(IsFocusedProperty);
            set => SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// Allow to change the height of textbox according to the text
        /// </summary>
        public bool MultilineText
        {
            get => (bool)GetValue(MultilineTextProperty);
            set => SetValue(MultilineTextProperty, value);
        }

        public ICommand GotFocusCommand
        {
            get => (ICommand)GetValue(GotFocusCommandProperty);
            set => SetValue(GotFocusCommandProperty, value);
        }
        public ICommand LostFocusCommand
        {
            get => (ICommand)GetValue(LostFocusCommandProperty);
            set => SetValue(LostFocusCommandProperty, value);
        }

        public ICommand EnterKeyCommand
        {
            get => (ICommand)GetValue(EnterKeyCommandProperty);
            set => SetValue(EnterKeyCommandProperty, value);
        }
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        #endregion

        protected override void OnAttached()
        {
            var textBox = AssociatedObject;
            if (textBox != null)
            {
                // Text on a TextBox defaults to an empty string, so an empty box puts the caret at
                // index 0.
                textBox.CaretIndex = textBox.Text.Length;

                _textextBoxKeyUp = OnTextBoxKeyUp;
                _parentMouseLeftButtonUp = OnParentMouseLeftButtonUp;

                // All other wiring waits for Loaded and is undone on Unloaded, because a text box
                // can load and unload several times while the behaviour stays attached.
                textBox.Loaded += _loaded = OnLoaded;
                textBox.Unloaded += _unLoaded = OnUnloaded;
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            var textBox = AssociatedObject;
            if (textBox != null)
            {
                textBox.Loaded -= _loaded;
                textBox.Unloaded -= _unLoaded;
            }

            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.CaretIndex = textBox.Text.Length;
                textBox.IsVisibleChanged += _isVisibleChanged = OnIsVisibleChanged;
                // handledEventsToo makes these handlers run even after the TextBox or another
                // handler has marked the event handled.
                textBox.AddHandler(FrameworkElement.SizeChangedEvent, _textSizeChanged = OnTextSizeChanged, handledEventsToo: true);
                textBox.AddHandler(TextBoxBase.TextChangedEvent, _textChanged = OnTextChanged, handledEventsToo: true);
                textBox.AddHandler(UIElement.LostFocusEvent, _lostFocus = OnLostFocus, handledEventsToo: true);
                textBox.AddHandler(UIElement.GotFocusEvent, _gotFocus = OnGotFocus, handledEventsToo: true);
                textBox.AddHandler(UIElement.KeyUpEvent, _textextBoxKeyUp, handledEventsToo: true);

                // The Window is found by walking the visual tree. This handler is added without
                // handledEventsToo, so mouse-ups already marked handled do not reach it.
                var window = FindParent<Window>(textBox);
                if (window != null)
                {
                    _window = window;
                    _window.AddHandler(UIElement.MouseLeftButtonUpEvent, _parentMouseLeftButtonUp);
                }

                // The width source is picked in order: an ExpanderControl ancestor, then a direct
                // Panel parent, then the nearest ContentControl above the parent, and finally the
                // parent itself. When the logical Parent is not a FrameworkElement, no width
                // tracking is set up and _parent keeps any earlier value.
                if (textBox.Parent is FrameworkElement parent)
                {
                    var expander = FindParent<ExpanderControl>(textBox);
                    if (expander != null)
                    {
                        _parent = expander;
                    }
                    else if (parent is Panel)
                    {
                        _parent = parent;
                    }
                    else
                    {
                        _parent = FindParent<ContentControl>(parent) ?? parent;
                    }

                    // The starting width comes from the container's current ActualWidth;
                    // OnParentSizeChanged keeps it in step afterwards.
                    textBox.Width = GetTextBoxWidth(textBox, _parent.ActualWidth);
                    _parent.AddHandler(FrameworkElement.SizeChangedEvent, _parentSizeChanged = OnParentSizeChanged, true);
                }

                if (SetFocus)
                {
                    textBox.Focus();
                }

                if (MultilineText)
                {
                    // A NaN Height lets the box grow and shrink with its wrapped lines instead of
                    // keeping a fixed height.
                    textBox.Height = double.NaN;
                    textBox.TextWrapping = TextWrapping.Wrap;
                    textBox.AcceptsReturn = true;
                    textBox.AcceptsTab = true;
                }
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // These removals mirror OnLoaded so that the next Loaded does not add a second
                // copy of each handler.
                textBox.IsVisibleChanged -= _isVisibleChanged;
                textBox.RemoveHandler(FrameworkElement.SizeChangedEvent, _textSizeChanged);
                textBox.RemoveHandler(TextBoxBase.TextChangedEvent, _textChanged);
                textBox.RemoveHandler(UIElement.LostFocusEvent, _lostFocus);
                textBox.RemoveHandler(UIElement.GotFocusEvent, _gotFocus);
                textBox.RemoveHandler(UIElement.KeyUpEvent, _textextBoxKeyUp);

                if (_window != null)
                {
                    _window.RemoveHandler(UIElement.MouseLeftButtonUpEvent, _parentMouseLeftButtonUp);
                    _window = null;
                }

                if (_parent != null)
                {
                    _parent.RemoveHandler(FrameworkElement.SizeChangedEvent, _parentSizeChanged);
                }
            }
        }

        /// <summary>
        /// The current text is the argument to both CanExecute and Execute; CommandParameter is not
        /// used here.
        /// </summary>
        private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (EnterKeyCommand?.CanExecute(AssociatedObject.Text) == true)
                {
                    EnterKeyCommand?.Execute(AssociatedObject.Text);
                }
            }
        }

        /// <summary>
        /// Becoming visible moves focus into the box, which in turn raises GotFocus and runs
        /// OnGotFocus.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                if (sender is TextBox textBox)
                {
                    textBox.Focus();
                }
            }
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Boxes that are Hidden or Collapsed are ignored, so neither IsFocused nor the command
            // changes for them.
            if (sender is TextBox textBox && textBox.Visibility == Visibility.Visible)
            {
                IsFocused = true;
                // Focus selects the whole text. For "abc" the selection runs from index 0 with a
                // length of 3.
                textBox.CaretIndex = textBox.Text.Length;
                textBox.SelectionStart = 0;
                textBox.SelectionLength = textBox.Text.Length;
                if (GotFocusCommand?.CanExecute(AssociatedObject.Text) == true)
                {
                    GotFocusCommand?.Execute(AssociatedObject.Text);
                }
            }
        }
        /// <summary>
        /// CanExecute is asked with the text, but Execute gets CommandParameter whenever it is
        /// non-null and falls back to the text only when it is null.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox && textBox.Visibility == Visibility.Visible)
            {
                IsFocused = false;
                if (LostFocusCommand?.CanExecute(AssociatedObject.Text) == true)
                {
                    LostFocusCommand.Execute(CommandParameter ?? AssociatedObject.Text);
                }
            }
        }

        /// <summary>
        /// A left mouse-up anywhere in the window, while the box still has an active selection (it
        /// holds focus), runs LostFocusCommand as if focus had been lost. IsFocused is left
        /// unchanged.
        /// </summary>
        private void OnParentMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var textBox = AssociatedObject;
            if (textBox != null)
            {
                if (textBox.IsSelectionActive && textBox.Visibility == Visibility.Visible)
                {
 
                    if (LostFocusCommand?.CanExecute(AssociatedObject.Text) == true)
                    {
                        LostFocusCommand.Execute(CommandParameter ?? AssociatedObject.Text);
                    }
                }
            }
        }


        /// <summary>
        /// The box is resized to the container's new width each time that width changes.
        /// </summary>
        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var textBox = AssociatedObject;
            if (textBox == null)
            {
                return;
            }

            textBox.Width = GetTextBoxWidth(textBox, e.NewSize.Width);
        }

        private void OnTextSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var textbox = AssociatedObject;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
        }

        /// <summary>
        /// Example: for a parent 300 wide, box margins 5 and 5, and padding 2 and 2, the width is
        /// 286. If _parent is a ContentControl whose content has margins 10 and 10 and the
        /// scrollbar width is 17, it becomes 286 − 37 = 249.
        /// </summary>
        private double GetTextBoxWidth(TextBox textBox, double parentActualWidth)
        {
            var width = parentActualWidth - textBox.Margin.Left - textBox.Margin.Right - textBox.Padding.Left - textBox.Padding.Right;
            if (_parent is ContentControl c && c.Content is FrameworkElement f)
            {
                width -= f.Margin.Left + f.Margin.Right + SystemParameters.VerticalScrollBarWidth;
            }

            // A result of zero or less keeps the current Width, which may be NaN, so a collapsed
            // container never sets a negative width.
            return width > 0 ? width : textBox.Width;
        }

        private (double charWidth, double charHeight) GetCharSize(TextBox textBox, string text)
        {
            var ftxt = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(textBox.FontFamily, textBox.FontStyle, textBox.FontWeight, textBox.FontStretch),
                textBox.FontSize,
                Brushes.Black, new NumberSubstitution(), 1);
            var charWidth = ftxt.Width > 0 ? ftxt.Width / text.Length : 0;

            return (charWidth, ftxt.Height);
        }

        [SuppressMessage("Style", "IDE0019:Use pattern matching", Justification = "Generic needed")]
        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject is null)
            {
                return null;
            }

            if (!(parentObject is T parent))
            {
                return FindParent<T>(parentObject);
            }

            return parent;
        }
    }
}
