/*
 * Attached IsGray property for any FrameworkElement; each change of the value replaces the
 * element's Effect and Opacity.
 */
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{


    public static class GrayEffectAttachedBehaviour
    {
        public static object GetIsGray(FrameworkElement cp)
        {
            return cp.GetValue(IsGrayProperty);
        }

        public static void SetIsGray(FrameworkElement cp, bool value)
        {
            cp.SetValue(IsGrayProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsGray.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsGrayProperty =
            DependencyProperty.RegisterAttached("IsGray", typeof(bool), typeof(GrayEffectAttachedBehaviour), new PropertyMetadata(true, IsGrayChanged));

        /// <summary>
        /// Runs only when the value actually changes, so the default of true applies nothing until
        /// a different value is set.
        /// </summary>
        public static void IsGrayChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var target = (FrameworkElement)sender;
            var state = (bool)e.NewValue;

            // True gives full desaturation at opacity 1, false gives no desaturation at opacity
            // 0.3; any Effect already set is replaced.
            target.Effect = new GrayscaleEffect { DesaturationFactor = state ? 1 : 0 };
            target.Opacity = state ? 1 : 0.3;
        }
    }
}
