using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Label and Watermark are arbitrary elements for the template to place. ValidateText binds
    /// two-way by default.
    /// </summary>
    public class ValidationTextBox : UserControl
    {
        private TextBox _textBox;

        /// <summary>
        /// Dependency property instance of the Label property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.RegisterAttached("Label", typeof(FrameworkElement), typeof(ValidationTextBox), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Dependency property instance of the ValidateText property.
        /// </summary>
        public static readonly DependencyProperty ValidateTextProperty = DependencyProperty.RegisterAttached("ValidateText", typeof(IValidateText), typeof(ValidationTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Dependency property instance of the Watermark property.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached("Watermark", typeof(FrameworkElement), typeof(ValidationTextBox), new FrameworkPropertyMetadata(null));

        /// <summary>
        ///  Dependency property instance of the FocusCommand property.
        /// </summary>
        public static readonly DependencyProperty FocusCommandProperty = DependencyProperty.Register("FocusCommand", typeof(ICommand), typeof(ValidationTextBox), new UIPropertyMetadata(null));

        /// <summary>
        /// Dependency property instance of the KeyUpCommand property.
        /// </summary>
        public static readonly DependencyProperty KeyUpCommandProperty = DependencyProperty.Register("KeyUpCommand", typeof(ICommand), typeof(ValidationTextBox), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets and sets the Label property.
        /// </summary>
        public FrameworkElement Label
        {
            get => (FrameworkElement)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        /// <summary>
        /// Gets and sets the validation Text.
        /// </summary>
        public IValidateText ValidateText
        {
            get => (IValidateText)GetValue(ValidateTextProperty);
            set => SetValue(ValidateTextProperty, value);
        }

        /// <summary>
        /// Gets and sets the Watermark property.
        /// </summary>
        public FrameworkElement Watermark
        {
            get => (FrameworkElement)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        /// <summary>
        /// Gets and sets the FocusCommand property.
        /// </summary>
        public ICommand FocusCommand
        {
            get => (ICommand)GetValue(FocusCommandProperty);
            set => SetValue(FocusCommandProperty, value);
        }

        /// <summary>
        /// Gets and sets the KeyUpCommand property.
        /// </summary>
        public ICommand KeyUpCommand
        {
            get => (ICommand)GetValue(KeyUpCommandProperty);
            set => SetValue(KeyUpCommandProperty, value);
        }

        static ValidationTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ValidationTextBox), new FrameworkPropertyMetadata(typeof(ValidationTextBox), FrameworkPropertyMetadataOptions.Inherits));
        }
        public ValidationTextBox()
        {
            DefaultStyleKey = typeof(ValidationTextBox);
        }

        ///  When overridden in a derived class, is invoked whenever application 
        /// code or internal processes (such as a rebuilding layout pass) call
        /// System.Windows.Controls.Control.ApplyTemplate(). In simplest terms, this
        /// means the method is called just before a UI element displays in an
        /// application.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a TextBox named "_textBox". If it is absent, the
            // subscriptions below throw.
            _textBox = (TextBox)Template.FindName("_textBox", this);

            // The handlers read the command properties when each event fires, so commands assigned
            // after the template is applied are still used. Lost focus sends false, gained focus
            // sends true, and key up sends the Key, which is what AbstractValidateText's commands
            // accept.
            _textBox.LostFocus += (s, e) => FocusCommand?.Execute(false);

            _textBox.GotFocus += (s, e) => FocusCommand?.Execute(true);

            _textBox.KeyUp += (s, e) => KeyUpCommand?.Execute(e.Key);

            // Commands set explicitly on the control take precedence, and only unset ones fall
            // back to those of ValidateText. This runs once per template application, so a later
            // change of ValidateText does not replace commands already taken from the previous
            // one.
            if (FocusCommand == null)
                FocusCommand = ValidateText?.FocusCommand;

            if (KeyUpCommand == null)
                KeyUpCommand = ValidateText?.KeyUpCommand;
        }
    }
}
