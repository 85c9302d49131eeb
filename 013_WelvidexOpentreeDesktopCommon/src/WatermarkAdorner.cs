/*
 * Adorner that draws a watermark over a control at half opacity inside a single ContentPresenter,
 * sized to the control's render size and shown only while the control is visible. Clicks pass
 * through it to the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    public class WatermarkAdorner : Adorner
    {
        private readonly ContentPresenter _contentPresenter;

        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// The adorned element must be a Control, or this cast throws once the constructor reaches
        /// the ItemsControl check.
        /// </summary>
        private Control Control => (Control)AdornedElement;

        public WatermarkAdorner(FrameworkElement adornedElement, object watermark)
            : base(adornedElement)
        {
            IsHitTestVisible = false;
            IsClipEnabled = true;

            // The presenter's DataContext is the control itself, while a FrameworkElement
            // watermark gets the control's DataContext, so its bindings resolve against the
            // control's data.
            _contentPresenter = new ContentPresenter
            {
                Content = watermark,
                Opacity = 0.5,
                DataContext = adornedElement
            };

            if (watermark is FrameworkElement frameworkElement)
            {
                frameworkElement.DataContext = adornedElement.DataContext;
            }

            // ItemsControls other than ComboBox get the watermark centred; other controls keep the
            // presenter's default alignment.
            if (Control is ItemsControl && !(Control is ComboBox))
            {
                _contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                _contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            // IsVisible false maps to Collapsed, so the watermark hides with its control.
            SetBinding(VisibilityProperty, new Binding("IsVisible")
            {
                Source = adornedElement,
                Converter = new BooleanToVisibilityConverter()
            });
        }

        protected override Visual GetVisualChild(int index)
        {
            return _contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _contentPresenter.Measure(Control.RenderSize);
            return Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
