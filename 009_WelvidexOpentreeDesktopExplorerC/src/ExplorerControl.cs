/*
 * A WPF user control whose only added behaviour is its static constructor; the template, render
 * and size overrides each just call the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    public class ExplorerControl : UserControl
    {
        static ExplorerControl()
        {
            // Using its own type as the default style key makes WPF pick the style keyed by
            // ExplorerControl rather than the UserControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExplorerControl), new FrameworkPropertyMetadata(typeof(ExplorerControl), FrameworkPropertyMetadataOptions.Inherits));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext) =>
            base.OnRender(drawingContext);

        protected override void OnChildDesiredSizeChanged(UIElement child) =>
            base.OnChildDesiredSizeChanged(child);

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) =>
            base.OnRenderSizeChanged(sizeInfo);
    }
}
