using Microsoft.Xaml.Behaviors;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Represents an attached behavior that supports trimming text on a TextBlock.
    /// </summary>
    public class TextBlockBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// Identifies the LeftTrimmingText dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftTrimmingTextProperty =
            DependencyProperty.Register(nameof(LeftTrimmingText), typeof(string), typeof(TextBlockBehavior),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, e) => { if (o is TextBlockBehavior textBlockBehavior) { textBlockBehavior.ShowLeftTrimmingText(); } }));

        /// <summary>
        /// Identifies the RightTrimmingText dependency property.
        /// </summary>
        public static readonly DependencyProperty RightTrimmingTextProperty =
            DependencyProperty.Register(nameof(RightTrimmingText), typeof(string), typeof(TextBlockBehavior),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, e) => { if (o is TextBlockBehavior textBlockBehavior) { textBlockBehavior.ShowRightTrimmingText(); } }));
        
        /// <summary>
        /// Identifies the MultilineText dependency property.
        /// </summary>
        public static readonly DependencyProperty MultilineTextProperty =
            DependencyProperty.Register(nameof(MultilineText), typeof(bool), typeof(TextBlockBehavior),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, e) => { if (o is TextBlockBehavior textBlockBehavior) { textBlockBehavior.ShowRightTrimmingText(); } }));

        /// <summary>
        /// Ellipsis symbols.
        /// </summary>
        private const string WordEllipsis = "...";
        
        /// <summary>
        /// Called when the Loaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _loaded;
        
        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _unLoaded;
        
        /// <summary>
        /// Called when the SizeChanged event is raised on the associated object.
        /// </summary>
        private SizeChangedEventHandler _textSizeChanged;
        
        /// <summary>
        /// Called when the SizeChanged event is raised on the associated object's parent.
        /// </summary>
        private SizeChangedEventHandler _parentSizeChanged;
        
        /// <summary>
        /// Called when the SizeChanged event is raised on the window.
        /// </summary>
        private SizeChangedEventHandler _windowSizeChanged;
        
        /// <summary>
        /// Stores the parent.
        /// </summary>
        private FrameworkElement _parent;
        
        /// <summary>
        /// Stores the window.
        /// </summary>
        private ContentControl _window;

        /// <summary>
        /// Gets or sets the left trimming text of the associated TextBlock.
        /// </summary>
        public string LeftTrimmingText
        {
            get { return (string)GetValue(LeftTrimmingTextProperty); }
            set { SetValue(LeftTrimmingTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the right trimming text of the associated TextBlock.
        /// </summary>
        public string RightTrimmingText
        {
            get { return (string)GetValue(RightTrimmingTextProperty); }
            set { SetValue(RightTrimmingTextProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the multi-line flag to control the word-wrap mode.
        /// </summary>
        public bool MultilineText
        {
            get { return (bool)GetValue(MultilineTextProperty); }
            set { SetValue(MultilineTextProperty, value); }
        }

        /// <summary>
        /// Called after the behavior is attached to the AssociatedObject.
        /// </summary>
        /// <remarks>Override this to hook up functionality to the AssociatedObject.</remarks>
        protected override void OnAttached()
        {
            if (AssociatedObject is TextBlock textBlock)
            {
                // The handlers are registered with handledEventsToo set to true, so they still run
                // when another handler has already marked the event handled.
                textBlock.AddHandler(FrameworkElement.LoadedEvent, _loaded = new RoutedEventHandler(OnLoaded), true);
                textBlock.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = new RoutedEventHandler(OnUnloaded), true);
            }
            base.OnAttached();
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        /// <remarks>Override this to unhook functionality from the AssociatedObject.</remarks>
        protected override void OnDetaching()
        {
            if (AssociatedObject is TextBlock textBlock)
            {
                textBlock.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                textBlock.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
            }
            base.OnDetaching();
        }

        /// <summary>
        /// Called when the Loaded event is raised on the associated object.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                // The left text is shown before the size handlers are attached so the first layout
                // pass measures real content.
                ShowLeftTrimmingText();
                textBlock.AddHandler(FrameworkElement.SizeChangedEvent, _textSizeChanged = new SizeChangedEventHandler(OnTextSizeChanged), true);

                var window = FindParent<Window>(textBlock);
                if (window != null)
                {
                    _window = window;
                    _window.AddHandler(FrameworkElement.SizeChangedEvent, _windowSizeChanged = new SizeChangedEventHandler(OnWindowSizeChanged), true);
                }

                var parent = textBlock.Parent as FrameworkElement;
                if (parent != null)
                {
                    // The width reference prefers an enclosing ExpanderControl, then a
                    // ContentControl above the direct parent, and falls back to the direct parent.
                    _parent = FindParent<ExpanderControl>(textBlock) ?? FindParent<ContentControl>(parent) ?? parent;
                    _parent.AddHandler(FrameworkElement.SizeChangedEvent, _parentSizeChanged = new SizeChangedEventHandler(OnParentSizeChanged), true);
                }
                // Called with null arguments; OnTextSizeChanged does not read them.
                OnTextSizeChanged(textBlock, null);
            }
        }

        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                textBlock.RemoveHandler(FrameworkElement.SizeChangedEvent, _textSizeChanged);
                _window?.RemoveHandler(FrameworkElement.SizeChangedEvent, _windowSizeChanged);
                _parent?.RemoveHandler(FrameworkElement.SizeChangedEvent, _parentSizeChanged);
            }
        }

        /// <summary>
        /// Called when the SizeChanged event is raised on the window.
        /// </summary>
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!(AssociatedObject is TextBlock textBlock))
            {
                return;
            }

            // Only the change in window width is applied; a window growing from 800 to 900 adds
            // 100 to the container width.
            var sizeChange = e.NewSize.Width - e.PreviousSize.Width;

            var expanderControl = FindParent<ExpanderControl>(textBlock);
            if (expanderControl != null)
            {
                var width = expanderControl.ActualWidth + sizeChange;
                // Widths of zero or less are skipped, since a non-positive Width would be rejected
                // or collapse the container.
                if (width > 0)
                {
                    expanderControl.Width = width;
                }
            }
            else
            {
                var contentControl = FindParent<ContentControl>(textBlock);
                if (contentControl != null)
                {
                    // The control's own width is used, so margin or padding around the content is
                    // kept when the change is added.
                    var width = contentControl.ActualWidth + sizeChange;
                    if (width > 0)
                    {
                        contentControl.Width = width;
                    }
                }
            }

            // Clearing the text first stops the old, longer text from holding the measured size
            // while the new trim is computed.
            if ((!string.IsNullOrEmpty(LeftTrimmingText) && textBlock.Parent is FrameworkElement)
                || (string.IsNullOrEmpty(LeftTrimmingText) && !string.IsNullOrEmpty(RightTrimmingText) && _parent != null))
            {
                textBlock.Text = string.Empty;
            }
            // Left trimming takes priority; right trimming is applied only when no left text is
            // set.
            if (!string.IsNullOrEmpty(LeftTrimmingText))
            {
                ShowLeftTrimmingText();
                return;
            }
            if (!string.IsNullOrEmpty(RightTrimmingText))
            {
                ShowRightTrimmingText();
            }
        }

        /// <summary>
        /// Called when the SizeChanged event is raised on the associated object's parent.
        /// </summary>
        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!(AssociatedObject is TextBlock textBlock))
            {
                return;
            }

            if (!string.IsNullOrEmpty(LeftTrimmingText))
            {
                ShowLeftTrimmingText();
                return;
            }
            if (!string.IsNullOrEmpty(RightTrimmingText))
            {
                ShowRightTrimmingText();
            }
        }

        /// <summary>
        /// Called when the SizeChanged event is raised on the associated object.
        /// </summary>
        private void OnTextSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(LeftTrimmingText))
            {
                ShowLeftTrimmingText();
                return;
            }
            if (!string.IsNullOrEmpty(RightTrimmingText))
            {
                ShowRightTrimmingText();
            }
        }

        /// <summary>
        /// Updates the text displayed inside the associated TextBlock.
        /// </summary>
        private void ShowLeftTrimmingText()
        {
            var text = LeftTrimmingText;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var textBlock = AssociatedObject;
            if (textBlock != null && textBlock.Parent is FrameworkElement parent)
            {
                // Character width is averaged over the whole string, so proportional fonts are
                // only approximated.
                var charSize = GetCharSize(textBlock, text).Item1;
                // For example, a parent 200 wide with an average width of 8 gives 25 characters; a
                // 40 character text then gives a startIndex of 15.
                var numChars = parent.ActualWidth / charSize;
                var startIndex = text.Length - (int)numChars;
                // The trim only happens when more than the ellipsis fits and the text is longer
                // than the space; otherwise the full text is shown.
                if (numChars > WordEllipsis.Length && startIndex > 0)
                {
                    // Skipping three more characters keeps the ellipsis inside the available
                    // count; with startIndex 15 the text becomes "..." plus the characters from
                    // index 18 on.
                    textBlock.Text = WordEllipsis + text.Substring(startIndex + WordEllipsis.Length);
                    return;
                }
                textBlock.Text = text;
            }
        }

        /// <summary>
        /// Updates the text displayed inside the associated TextBlock.
        /// </summary>
        private void ShowRightTrimmingText()
        {
            var text = RightTrimmingText;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // _parent is only set in OnLoaded, so right trimming does nothing before the element
            // has loaded.
            if (_parent != null)
            {
                var textBlock = AssociatedObject;
                if (textBlock != null)
                {
                    var maxTextWidth = GetTextBoxWidth(textBlock, _parent.ActualWidth);
                    if (MultilineText)
                    {
                        textBlock.TextWrapping = TextWrapping.Wrap;
                        // A NaN height lets the wrapped text grow to as many lines as it needs.
                        textBlock.Height = double.NaN;
                        textBlock.Width = maxTextWidth;
                    }
                    else
                    {
                        var charSize = GetCharSize(textBlock, text);
                        var numChars = maxTextWidth / charSize.Item1;
                        // A negative value is the number of characters that do not fit; with 20
                        // fitting and a 30 character text it is -10.
                        var extraChars = (int)numChars - text.Length;
                        if (numChars > WordEllipsis.Length && extraChars < 0)
                        {
                            // With extraChars -10 on a 30 character text, the first 20 characters
                            // are kept and "..." is appended, so the result is slightly wider than
                            // the computed fit.
                            text = text.Substring(0, text.Length + extraChars) + WordEllipsis;
                        }
                    }

                    textBlock.Text = text;
                }
            }
        }

        /// <summary>
        /// Gets the text box width.
        /// </summary>
        /// <param name="textBlock">The text block.</param>
        /// <param name="parentActualWidth">Actual width of the parent.</param>
        /// <returns>Returns the text box width.</returns>
        private double GetTextBoxWidth(TextBlock textBlock, double parentActualWidth)
        {
            var textBoxWidth = parentActualWidth - textBlock.Margin.Left - textBlock.Margin.Right - textBlock.Padding.Left - textBlock.Padding.Right;
            if (_parent is ContentControl contentControl)
            {
                if (contentControl.Content is FrameworkElement content)
                {
                    // Room for a vertical scroll bar is always reserved inside a ContentControl,
                    // whether or not one is shown.
                    textBoxWidth -= content.Margin.Left + content.Margin.Right + SystemParameters.VerticalScrollBarWidth;
                }
            }
            // When no positive width remains, the TextBlock's own Width is used, which may be NaN.
            return textBoxWidth > 0 ? textBoxWidth : textBlock.Width;
        }

        /// <summary>
        /// Gets the char size.
        /// </summary>
        /// <param name="textBlock">The text block.</param>
        /// <param name="text">The text.</param>
        /// <returns>Returns the char size.</returns>
        private (double, double) GetCharSize(TextBlock textBlock, string text)
        {
            var formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch), textBlock.FontSize, Brushes.Black, new NumberSubstitution(), 1.0);
            // A zero width makes the average 0, and a later division by it gives infinity, which
            // turns off trimming.
            var width = formattedText.Width > 0 ? formattedText.Width / text.Length : 0;
            return (width, formattedText.Height);
        }

        /// <summary>
        /// Finds the first parent from the child element using the template tree.
        /// </summary>
        /// <typeparam name="T">The parent type.</typeparam>
        /// <param name="child">The child element.</param>
        /// <returns>Returns the first parent from the child element using the template tree.</returns>
        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject != null)
            {
                // Walks the visual tree upward recursively and returns the nearest ancestor of
                // type T, or null at the root.
                return parentObject is T parent ? parent : FindParent<T>(parentObject);
            }
            return default(T);
        }
    }
}
