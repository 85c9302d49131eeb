/*
 * Overlays extra elements on top of a container element through the WPF adorner layer. Create
 * looks up the container's layer and reuses the first AdornerInterface already attached there, or
 * adds a new one. It then passes the element to Add, which stacks it into a single Grid held by a
 * ContentPresenter. That presenter is the adorner's only visual child. It is sized to the
 * container's actual size at construction and again on every render, so the overlays cover the
 * whole container.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
  public class AdornerInterface : Adorner
  {
    private readonly VisualCollection _visuals;
    private readonly ContentPresenter _contentPresenter;

    public static AdornerInterface Create(FrameworkElement containerElement, FrameworkElement element)
    {
      var layer = AdornerLayer.GetAdornerLayer(containerElement);
      if (layer == null)
        throw new InvalidOperationException("Adorner layer not found");

      // Because an existing adorner is reused, repeated calls for the same container pile their
      // elements into one shared Grid rather than creating separate layers.
      var existingAdorner = layer.GetAdorners(containerElement)?.OfType<AdornerInterface>().FirstOrDefault();

      if (existingAdorner == null)
      {
        existingAdorner = new AdornerInterface(containerElement);
        layer.Add(existingAdorner);
      }

      // The overlay's bindings resolve against the container element itself, not against the
      // container's own DataContext.
      element.DataContext = containerElement;
      existingAdorner.Add(element);

      return existingAdorner;
    }

    /// <summary>
    /// Draws nothing; it only resyncs the presenter to the container's current ActualWidth and
    /// ActualHeight, so the overlay follows the container when it resizes.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      _contentPresenter.Width = this.ParentElement.ActualWidth;
      _contentPresenter.Height = this.ParentElement.ActualHeight;
    }

    protected override Size MeasureOverride(Size constraint)
    {
      _contentPresenter.Measure(constraint);
      return _contentPresenter.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
      _contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
      return _contentPresenter.RenderSize;
    }

    protected override Visual GetVisualChild(int index)
    {
      return _visuals[index];
    }

    protected override int VisualChildrenCount => _visuals.Count;

    private AdornerInterface(UIElement adornedElement) : base(adornedElement)
    {
      this.FocusVisualStyle = null;
      _visuals = new VisualCollection(this);
      _contentPresenter = new ContentPresenter
      {
        Width = this.ParentElement.ActualWidth,
        Height = this.ParentElement.ActualHeight,
      };
      _visuals.Add(_contentPresenter);
    }

    private FrameworkElement ParentElement => this.AdornedElement as FrameworkElement;

    public void Add(FrameworkElement element)
    {
      // The first call finds no Grid and creates one; later calls find the Grid already set as
      // content and append to it.
      var grid = _contentPresenter.Content as Grid ?? new Grid();
      grid.Children.Add(element);
      _contentPresenter.Content = grid;
    }
  }
}
