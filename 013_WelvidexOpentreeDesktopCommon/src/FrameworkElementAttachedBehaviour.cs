/*
 * Provides attached properties that copy sizes and size limits onto a FrameworkElement and move
 * keyboard focus to an element from XAML. The six size properties are typed object with a boxed
 * int 0 default. Both their setters and the shared SizePropertyChanged callback copy a boxed
 * double onto the matching FrameworkElement property, and they do nothing in the designer or for
 * any other value type. IsFocused posts a focus request to the dispatcher when it becomes true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    public static class FrameworkElementAttachedBehaviour
    {
        #region private fileds...
        #endregion
        #region public properties...

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
            "IsFocused",
            typeof(bool),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(false, IsFocusedPropertyChanged));

        /// <summary>
        /// Typed object rather than double, so the default 0 is an int and a XAML text value stays
        /// a string. Only values that arrive as double reach the element.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty =
            DependencyProperty.RegisterAttached(
            "MinWidth",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));

        public static readonly DependencyProperty MinHeightProperty =
            DependencyProperty.RegisterAttached(
            "MinHeight",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));


        public static readonly DependencyProperty MaxHeightProperty =
            DependencyProperty.RegisterAttached(
            "MaxHeight",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));

        public static readonly DependencyProperty MaxWidthProperty =
            DependencyProperty.RegisterAttached(
            "MaxWidth",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.RegisterAttached(
            "Width",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));

        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.RegisterAttached(
            "Height",
            typeof(object),
            typeof(FrameworkElementAttachedBehaviour),
            new FrameworkPropertyMetadata(0, SizePropertyChanged));

        public static object GetWidth(FrameworkElement obj)
        {
            return obj.GetValue(WidthProperty);
        }

        public static void SetWidth(DependencyObject obj, object value)
        {
            // XAML bindings set the attached value directly and skip this setter; the property
            // change callback resizes the element in that case.
            obj.SetValue(WidthProperty, value);
            // In design mode the value is only stored as the attached value, and the element's own
            // Width stays untouched.
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double width)
            {
                e.Width = width;

            }
        }


        public static object GetHeight(DependencyObject obj)
        {
            return obj.GetValue(HeightProperty);
        }

        public static void SetHeight(DependencyObject obj, object value)
        {
            // As in SetWidth, the direct assignment also runs when the new value equals the stored
            // one, a case where SetValue raises no change callback.
            obj.SetValue(HeightProperty, value);
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double height)
            {
                e.Height = height;
            }
        }

        public static object GetMaxWidth(FrameworkElement obj) =>
            obj.GetValue(MaxWidthProperty);

        public static void SetMaxWidth(DependencyObject obj, object value)
        {
            obj.SetValue(MaxWidthProperty, value);
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double maxWidth)
            {
                e.MaxWidth = maxWidth;
            }
        }

        public static object GetMaxHeight(DependencyObject obj) =>
            obj.GetValue(MaxHeightProperty);

        public static void SetMaxHeight(DependencyObject obj, object value)
        {
            obj.SetValue(MaxHeightProperty, value);
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double maxHeight)
            {
                e.MaxHeight = maxHeight;
            }
        }

        public static object GetMinWidth(FrameworkElement obj) =>
            obj.GetValue(MinWidthProperty);

        public static void SetMinWidth(DependencyObject obj, object value)
        {
            obj.SetValue(MinWidthProperty, value);
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double minWidth)
            {
                e.MinWidth = minWidth;
            }
        }

        public static object GetMinHeight(DependencyObject obj) => obj.GetValue(MinHeightProperty);

        public static void SetMinHeight(DependencyObject obj, object value)
        {
            obj.SetValue(MinHeightProperty, value);
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && value is double minHeight)
            {
                e.MinHeight = minHeight;
            }
        }

        public static bool GetIsFocused(DependencyObject obj) =>
            (bool)obj.GetValue(IsFocusedProperty);

        public static void SetIsFocused(DependencyObject obj, bool value) =>
            obj.SetValue(IsFocusedProperty, value);
        #endregion
        #region private properties...
        #endregion
        #region public methods...
        private static void IsFocusedPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the value changes to true. Setting false does nothing, and the value
            // must return to false before another true posts a second focus request.
            if ((bool)e.NewValue && obj is UIElement element)
            {
                // Focus is posted rather than called directly, so it runs after the work the
                // dispatcher is currently doing. CurrentDispatcher is the dispatcher of the thread
                // raising the change.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => element.Focus()));
            }
        }
        #endregion
        #region private methods...
        private static void SizePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // args.Property decides which of the six element properties receives the value.
            // Example: Width set to 120.0 in code assigns e.Width = 120.0, while the int default 0
            // or the string "120" fails the double pattern and is skipped.
            if (!DesignerProperties.GetIsInDesignMode(obj) && obj is FrameworkElement e && args.NewValue is double value)
            {
                if (args.Property == WidthProperty) e.Width = value;
                else if (args.Property == HeightProperty) e.Height = value;
                else if (args.Property == MinWidthProperty) e.MinWidth = value;
                else if (args.Property == MinHeightProperty) e.MinHeight = value;
                else if (args.Property == MaxWidthProperty) e.MaxWidth = value;
                else if (args.Property == MaxHeightProperty) e.MaxHeight = value;
            }
        }
        #endregion
    }
}
