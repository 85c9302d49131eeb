using Welvidex.Opentree.Core;
using Microsoft.Xaml.Behaviors;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Represents an attached behavior that sets a counter value inside the associated dependency property.
    /// </summary>
    public class TextBlockNumberBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(int), typeof(TextBlockNumberBehavior),
                new FrameworkPropertyMetadata(-1, (o, e) => { if (o is TextBlockNumberBehavior textblock) { textblock.UpdateText(); } }));

        /// <summary>
        /// Called when the Loaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _loaded;

        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _unLoaded;
        
        /// <summary>
        /// Stores the reference text.
        /// </summary>
        private string _referenceText;

        /// <summary>
        /// Gets or sets the value of the associated TextBlock.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Called after the behavior is attached to the AssociatedObject.
        /// </summary>
        /// <remarks>Override this to hook up functionality to the AssociatedObject.</remarks>
        protected override void OnAttached()
        {
            if (AssociatedObject is TextBlock textBlock)
            {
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
                // The text is captured once on load as the template; later text changes are
                // replaced by the filled-in value.
                if (_referenceText == null)
                {
                    _referenceText = textBlock.Text;
                }
                UpdateText();
            }
        }

        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Updates the text displayed inside the associated TextBlock.
        /// </summary>
        private void UpdateText()
        {
            TextBlock textBlock = AssociatedObject;
            // Value changes that arrive before Loaded are skipped because no template has been
            // captured yet; OnLoaded applies the current value then.
            if (textBlock != null && _referenceText != null)
            {
                // Every "[0]" in the template is replaced; with the default Value of -1, "Items
                // [0]" shows as "Items -1".
                textBlock.Text = _referenceText.Replace("[0]", Value.ToString());
                // The layout update is forced so sizes that depend on the new text are current
                // straight away.
                textBlock.UpdateLayout();
            }
        }
    }
}
