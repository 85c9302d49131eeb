/*
 * A content control whose templated button opens a popup for PopupItems and closes it when the
 * user clicks or scrolls elsewhere in the window. OnApplyTemplate finds the named Popup and Button
 * parts. Button clicks toggle the popup only while PopupItems yields at least one element. Once
 * the control is loaded, it records the nearest Window ancestor. While the popup is open, preview
 * mouse-down and wheel handlers on that window call ClosePopup, which walks up the visual tree
 * from the event source. It keeps the popup open only when it reaches an element whose logical
 * Parent is the popup.
 */
using Serilog;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
  [TemplatePart(Name = PopupName, Type = typeof(Popup))]
  [TemplatePart(Name = ButtonName, Type = typeof(Button))]
  public class PopupButtonControl : ContentControl
  {
    private const string PopupName = "_popup";
    private const string ButtonName = "_button";

    public static readonly DependencyProperty PopupItemsProperty =
        DependencyProperty.RegisterAttached("PopupItems", typeof(IEnumerable), typeof(PopupButtonControl), new FrameworkPropertyMetadata(null));

    public IEnumerable PopupItems
    {
      get => (IEnumerable)this.GetValue(PopupItemsProperty);
      set => this.SetValue(PopupItemsProperty, value);
    }

    public static readonly DependencyProperty PopupItemProperty =
      DependencyProperty.RegisterAttached("PopupItem", typeof(object), typeof(PopupButtonControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal));

    public object PopupItem
    {
      get => this.GetValue(PopupItemProperty);
      set => this.SetValue(PopupItemProperty, value); 
    }

    /// <summary>
    /// Registered as object with a default of -1, so the getter's cast to int also works before a
    /// value is set.
    /// </summary>
    public static readonly DependencyProperty PopupIndexProperty =
      DependencyProperty.RegisterAttached("PopupIndex", typeof(object), typeof(PopupButtonControl), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.Journal));

    public int PopupIndex
    {
      get => (int)this.GetValue(PopupIndexProperty);
      set => this.SetValue(PopupIndexProperty, value);
    }

    public static readonly DependencyProperty PopupWidthProperty =
        DependencyProperty.RegisterAttached("PopupWidth", typeof(double), typeof(PopupButtonControl), new FrameworkPropertyMetadata((double)100));

    public double PopupWidth
    {
      get => (double)this.GetValue(PopupWidthProperty);
      set => this.SetValue(PopupWidthProperty, value);
    }

    public static readonly DependencyProperty PopupHeightProperty =
        DependencyProperty.RegisterAttached("PopupHeight", typeof(double), typeof(PopupButtonControl), new FrameworkPropertyMetadata((double)100));

    public double PopupHeight
    {
      get => (double)this.GetValue(PopupHeightProperty);
      set => this.SetValue(PopupHeightProperty, value);
    }

    static PopupButtonControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupButtonControl), new FrameworkPropertyMetadata(typeof(PopupButtonControl), FrameworkPropertyMetadataOptions.Inherits));
    }

    public PopupButtonControl()
    {
      this.DefaultStyleKey = typeof(PopupButtonControl);
    }

    private Popup _popup;
    private Button _button;
    private ContentControl _popupContainer;

    public override void OnApplyTemplate()
    {
      _popup = (Popup)this.Template.FindName(PopupName, this);
      _button = (Button)this.Template.FindName(ButtonName, this);

      // The cursor is decided once, when the template is applied; setting PopupItems later does
      // not change it.
      if(this.PopupItems != null)
      {
        _button.Cursor = Cursors.Pen;
      }

      _button.Click += (s, e) => 
      {
        // A null PopupItems makes the comparison null > 0, which is false, so a null or empty
        // source never opens the popup.
        if(this.PopupItems?.Cast<object>()?.Count() > 0)
        {
          _popup.IsOpen = !_popup.IsOpen; 
        }
      };

      // The window is hooked only while the popup is open, and Closed removes the same handlers.
      // _popupContainer is assigned on Loaded, so the popup must not open before the control has
      // loaded.
      _popup.Opened += (s, e) => 
      {
        _popupContainer.PreviewMouseDown += OnPopupContainerPreviewMouseDown;
        _popupContainer.PreviewMouseWheel += OnPopupContainerPreviewMouseWheel;
      };

      _popup.Closed += (s, e) => 
      {
        _popupContainer.PreviewMouseDown -= OnPopupContainerPreviewMouseDown;
        _popupContainer.PreviewMouseWheel -= OnPopupContainerPreviewMouseWheel;
      };

      this.Loaded += (s, e) =>
      {
        // FindRootParent throws if no Window ancestor exists, for example when the control is
        // hosted outside a Window.
        _popupContainer = FindRootParent<Window>(this);
      };
    }

    private void OnPopupContainerPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      ClosePopup(e.OriginalSource);
    }

    private void OnPopupContainerPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      ClosePopup(e.OriginalSource);
    }

    private void ClosePopup(object source)
    {
      // Clicks and wheel turns while the popup is closed are ignored.
      if(!_popup.IsOpen)
      {
        return;
      }

      if(source == null)
      {
        throw new ArgumentNullException(nameof(source));
      }

      // The walk starts at the source's visual parent. For example, a click on a TextBlock whose
      // parent Border is the popup's child matches on the first check and leaves the popup open.
      var currentElem = VisualTreeHelper.GetParent(source as FrameworkElement) as FrameworkElement;

      if(currentElem != null)
      { 
        while(currentElem != null)
        {
          // The check runs before and after each step up, so the ancestor that was just fetched is
          // tested before the loop condition ends the walk at the top of the tree.
          if(currentElem.Parent == _popup)
          {
            return;
          }

          currentElem = (FrameworkElement)VisualTreeHelper.GetParent(currentElem);

          if(currentElem?.Parent == _popup)
          { 
            return;
          }     
        }
      }

      // Reached only when no ancestor's Parent is the popup, meaning the input came from outside
      // it.
      _popup.IsOpen = false;
    }

    /// <summary>
    /// Returns the nearest ancestor of type T, not necessarily the topmost one. It recurses one
    /// visual parent at a time and throws once the tree runs out without a match.
    /// </summary>
    private static T FindRootParent<T>(DependencyObject dependancyObject) where T : DependencyObject
    {
      var parent = VisualTreeHelper.GetParent(dependancyObject);
      if (parent != null)
      {
        if (parent is T)
        {
          return parent as T;
        }

        return FindRootParent<T>(parent);
      }
      else
      {
        throw new Exception("Parent Container not found");
      }
    }
  }
}
