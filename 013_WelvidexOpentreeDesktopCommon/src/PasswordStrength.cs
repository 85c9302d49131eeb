/*
 * Shows a coloured bar and a label that rate a bound password. Changes to PasswordText pass
 * through the static change callback into CalculateStrength. That method sizes and colours the
 * StrengthIndicator rectangle found in the template and sets StrengthText. Nothing is drawn until
 * OnApplyTemplate has found the indicator. Widths are fractions of the control's ActualWidth at
 * the moment of the change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welvidex.Opentree.Desktop.Common
{
    [TemplatePart(Name = StrengthIndicatorName, Type = typeof(Rectangle))]
    [TemplatePart(Name = StrenghtTextName, Type = typeof(Rectangle))]
    public class PasswordStrength : UserControl
    {
        private const string StrengthIndicatorName = "StrengthIndicator";
        private const string StrenghtTextName = "StrenghtText";
        private Rectangle _strengthIndicator;
        private readonly TextBlock _strenghtText;
        #region Dependency Properties

        public string PasswordText
        {
            get { return (string)GetValue(PasswordTextProperty); }
            set { SetValue(PasswordTextProperty, value); }
        }
        public static readonly DependencyProperty PasswordTextProperty =
            DependencyProperty.RegisterAttached("PasswordText", typeof(string), typeof(PasswordStrength),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public string StrengthText
        {
            get { return (string)GetValue(StrengthTextProperty); }
            set { SetValue(StrengthTextProperty, value); }
        }

        /// <summary>
        /// StrengthText starts as Weak and is written by CalculateStrength. Its changes also reach
        /// OnValueChanged, but the switch there ignores them.
        /// </summary>
        public static readonly DependencyProperty StrengthTextProperty =
            DependencyProperty.RegisterAttached("StrengthText", typeof(string), typeof(PasswordStrength),
                new FrameworkPropertyMetadata("Weak", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        static PasswordStrength()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordStrength),
                new FrameworkPropertyMetadata(typeof(PasswordStrength), FrameworkPropertyMetadataOptions.Inherits));
        }

        public PasswordStrength()
        {
            DefaultStyleKey = typeof(PasswordStrength);
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Caches the indicator so CalculateStrength can resize it. Password changes made
            // before this runs are skipped.
            _strengthIndicator = (Rectangle)Template.FindName(StrengthIndicatorName, this);
        }

        #region DependencyProperties's methods

        /// <summary>
        /// Static dependency-property callbacks get the owner only as a DependencyObject, so this
        /// forwards to the instance overload.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PasswordStrength @this)
            {
                @this.OnValueChanged(e);
            }
        }

        private void OnValueChanged(DependencyPropertyChangedEventArgs e)
        {
            var propertyName = e.Property.Name;
            switch (propertyName)
            {
                case nameof(PasswordText):
                    CalculateStrength(PasswordText ?? string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Rates by length and by counts of digits and letters; other characters count toward
        /// neither. Up to three characters gives red at one third width, or 10 pixels when empty.
        /// Longer input gives one of three results. More than four digits and more than two letters
        /// give Very strong, green, full width. No digits or no letters give Weak, red, one third.
        /// Anything else gives Strong, yellow, two thirds. For example, abc12 has 2 digits and 3
        /// letters, so it is Strong. abc123456 has 6 digits and is Very strong.
        /// </summary>
        private void CalculateStrength(string txt)
        {
            if (_strengthIndicator == null)
                return;

            // With an ActualWidth of 300, each step is 100 pixels wide.
            var fractionSize = ActualWidth / 3;
            _strengthIndicator.Width = txt.Length > 0 ? fractionSize : 10;
            StrengthText = "weak";
            _strengthIndicator.Fill = Brushes.Red;

            if (txt.Length > 3)
            {
                int counter = 0;
                int letters = 0;
                foreach (char item in txt)
                {
                    if (char.IsDigit(item))
                        counter++;
                    else if (char.IsLetter(item))
                        letters++;
                }

                if (counter > 4 && letters > 2)
                {
                    StrengthText = "Very strong";
                    _strengthIndicator.Fill = (SolidColorBrush)new BrushConverter().ConvertFrom("#00FF00");
                    _strengthIndicator.Width = ActualWidth;
                    return;
                }
                if (counter.Equals(0) || letters.Equals(0))
                {
                    StrengthText = "Weak";
                    _strengthIndicator.Fill = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF0000");
                    _strengthIndicator.Width = fractionSize;
                    return;
                }
                StrengthText = "Strong";
                _strengthIndicator.Fill = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFF00");
                _strengthIndicator.Width = fractionSize * 2;
            }
        }

        #endregion
    }
}
