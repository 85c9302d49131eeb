using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Represents an attached behavior that automatically selects and focuses an element at startup.
    /// </summary>
    public class SelectElementBehavior
    {
        /// <summary>
        /// Identifies the AtStartUp dependency property.
        /// </summary>
        public static readonly DependencyProperty AtStartUpProperty =
            DependencyProperty.RegisterAttached("AtStartUp", typeof(bool), typeof(SelectElementBehavior), new FrameworkPropertyMetadata(false, OnEnableChanged));

        /// <summary>
        /// Stores selected element behaviors.
        /// </summary>
        private static readonly List<SelectElementBehavior> _selectedElements = new List<SelectElementBehavior>();

        /// <summary>
        /// Called when the Loaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _loaded;
        
        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private RoutedEventHandler _unLoaded;
        
        /// <summary>
        /// Called when text changed on the associated object.
        /// </summary>
        private TextChangedEventHandler _onTextChanged;

        public static bool GetAtStartUp(DependencyObject obj)
        {
            return (bool)obj.GetValue(AtStartUpProperty);
        }

        public static void SetAtStartUp(DependencyObject obj, bool value)
        {
            obj.SetValue(AtStartUpProperty, value);
        }

        /// <summary>
        /// Called when password changed.
        /// </summary>
        private RoutedEventHandler _onPasswordChanged;
        
        /// <summary>
        /// Gets or sets a value indicating whether to atStartUp.
        /// </summary>
        private bool AtStartUp
        {
            get
            {
                return GetAtStartUp(SelectedObject);
            }
            set
            {
                SetAtStartUp(SelectedObject, value);
            }
        }

        /// <summary>
        /// Creates a new stack element behavior for a specified element.
        /// </summary>
        /// <param name="element">The element for which to create the behavior.</param>
        private SelectElementBehavior(FrameworkElement element)
        {
            // SelectedObject must be set before any handler runs, because AtStartUp reads the
            // attached value through it.
            SelectedObject = element;

            // The handler instances are kept in fields so the same delegates can be removed again
            // in OnUnloaded.
            element.Loaded += _loaded = new RoutedEventHandler(OnLoaded);
            element.Unloaded += _unLoaded = new RoutedEventHandler(OnUnloaded);
        }

        /// <summary>
        /// Called when the Unloaded event is raised on the associated object.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element != null)
            {
                // Unhooking Loaded here means a control that is unloaded and loaded again is not
                // focused a second time by this instance.
                element.Loaded -= _loaded;
                element.Unloaded -= _unLoaded;
                _selectedElements.Remove(this);

                if (_onTextChanged != null)
                {
                    // The text handler is only removed when the sender is a TextBox, so the field
                    // stays set for any other element type.
                    if (element is TextBox textBox)
                    {
                        textBox.TextChanged -= _onTextChanged;
                        _onTextChanged = null;
                    }
                }

                if (_onPasswordChanged != null)
                {
                    if (element is PasswordBox passwordBox)
                    {
                        passwordBox.PasswordChanged -= _onPasswordChanged;
                        _onPasswordChanged = null;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the Loaded event is raised on the associated object.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded is hooked whenever the property changes, including to false, so the current
            // value is checked again at load time.
            if (!AtStartUp)
            {
                return;
            }

            if (sender is TextBox textBox)
            {
                // Selection is deferred to the first text change, so text that arrives after
                // Loaded, for example through a binding, gets the caret placed after it.
                textBox.TextChanged += _onTextChanged = new TextChangedEventHandler(OnTextChanged);
                textBox.Focus();
                return;
            }
            if (sender is PasswordBox passwordBox)
            {
                // A password box has no caret index to set, so its first change selects the whole
                // entry instead.
                passwordBox.PasswordChanged += _onPasswordChanged = new RoutedEventHandler(OnPasswordChanged);
                passwordBox.Focus();
            }
        }

        /// <summary>
        /// Called when password changed.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox passwordBox)
            {
                passwordBox.Focus();
                passwordBox.SelectAll();
                // The handler removes itself after the first change, so later typing does not move
                // the selection again.
                passwordBox.PasswordChanged -= _onPasswordChanged;
                _onPasswordChanged = null;
            }
        }

        /// <summary>
        /// Called when text changed on the associated object.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.Focus();
                // Placing the caret at Text.Length puts it after the last character; for "abc" the
                // index is 3.
                textBox.CaretIndex = textBox.Text.Length;
                textBox.TextChanged -= _onTextChanged;
                _onTextChanged = null;
            }
        }

        /// <summary>
        /// Called when enable changed.
        /// </summary>
        private static void OnEnableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Only one behavior is created per element until it is unloaded, however often the
            // property changes; entries are removed from the static list when their element is
            // unloaded.
            if (!_selectedElements.Any(v => v.SelectedObject.Equals(sender)))
            {
                // Elements that are not FrameworkElement have no Loaded event and are ignored.
                if (sender is FrameworkElement element)
                {
                    _selectedElements.Add(new SelectElementBehavior(element));
                }
            }
        }

        private DependencyObject SelectedObject { get; }
    }
}
