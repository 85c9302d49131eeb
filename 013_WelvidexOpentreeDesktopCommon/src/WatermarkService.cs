/*
 * Attached property that shows a watermark adorner over a ComboBox, text box, PasswordBox or other
 * ItemsControl while it is empty and hides it once it has content. Setting Watermark on a Control
 * creates a WatermarkService for it, which turns a string into a styled TextBlock and hooks Loaded
 * and Unloaded. Loaded registers the instance in a static list and attaches content and focus
 * handlers for that control kind; each handler asks CanShowWatermark and then calls ShowWatermark
 * or RemoveWatermark. Unloaded drops the instance from the list and detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    public class WatermarkService
      {
          #region -- Fields --

          /// <summary>
          /// Static lists hold an instance, and so its control, until the control is unloaded; a
          /// control loaded again is added back.
          /// </summary>
          private static readonly List<WatermarkService> _controls = new List<WatermarkService>();
          /// <summary>
          /// Maps each ItemContainerGenerator to its ItemsControl, because ItemsChanged reports the
          /// generator, not the control, as sender.
          /// </summary>
          private static readonly Dictionary<object, ItemsControl> _itemsControls = new Dictionary<object, ItemsControl>();
          /// <summary>
          /// Defaults to null; each value change calls OnWatermarkChanged, which ignores targets
          /// that are not a Control.
          /// </summary>
          public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached("Watermark", typeof(object), typeof(WatermarkService), new FrameworkPropertyMetadata(null, OnWatermarkChanged));
          /// <summary>
          /// Handler delegates are kept as fields so OnLoaded and OnUnloaded add and remove the
          /// same instances.
          /// </summary>
          private RoutedEventHandler _loaded;
          private RoutedEventHandler _unLoaded;
          private KeyboardFocusChangedEventHandler _onGotKeyboardFocus;
          private KeyboardFocusChangedEventHandler _onComboBoxLostKeyboardFocus;
          private TextChangedEventHandler _onTextBoxTextChanged;
          private ItemsChangedEventHandler _onItemsChanged;
          private RoutedEventHandler _onPasswordBoxPasswordChanged;
          #endregion

          #region -- Properties --

          /// <summary>
          /// The control this instance serves; set once in the constructor and compared with Equals
          /// in OnWatermarkChanged.
          /// </summary>
          private Control SelectedControl { get; }

          #endregion

          /// <summary>
          /// Attached property accessors, which XAML reaches through the Watermark name.
          /// </summary>
          public static object GetWatermark(DependencyObject d)
          {
              return d.GetValue(WatermarkProperty);
          }

          public static void SetWatermark(DependencyObject d, object value)
          {
              d.SetValue(WatermarkProperty, value);
          }

          /// <summary>
          /// Builds an instance only when no instance in the list holds this control; later value
          /// changes on that control create nothing.
          /// </summary>
          private static void OnWatermarkChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
          {
              if (dependencyObject is Control ctrl)
              {
                  // 1. Did WatermarkService instance already register for this control?
                  var isExist = _controls.Any(v => v.SelectedControl.Equals(ctrl));

                  if (!isExist)
                  {
                      // 2. Add the incoming dependency object instance
                      _controls.Add(new WatermarkService(ctrl));
                  }
              }
          }

          public WatermarkService(Control ctrl)
          {
              SelectedControl = ctrl;

              // A string watermark is replaced with a TextBlock showing it; that TextBlock, or one
              // set directly, takes the style under the application resource key if that resource
              // is a Style.
              if (GetWatermark(ctrl) is string s)
              {
                  SetWatermark(ctrl, new TextBlock { Text = s });
              }

              if (GetWatermark(ctrl) is TextBlock textBlock)
              {
                  if (System.Windows.Application.Current.Resources["Welvidex.Opentree.TextBlock.WatermarkService"] is Style style)
                  {
                      textBlock.Style = style;
                  }
              }

              _onGotKeyboardFocus = OnGotKeyboardFocus;
              _onComboBoxLostKeyboardFocus = OnComboBoxLostKeyboardFocus;
              _onTextBoxTextChanged = OnTextBoxTextChanged;
              _onPasswordBoxPasswordChanged = OnPasswordBoxPasswordChanged;
              _onItemsChanged = OnItemsChanged;

              // Passing true runs the handlers even for events already marked handled; each
              // AddHandler below uses the same flag.
              SelectedControl.AddHandler(FrameworkElement.LoadedEvent, _loaded = OnLoaded, true);
              SelectedControl.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = OnUnloaded, true);
          }

          private void OnLoaded(object sender, RoutedEventArgs e)
          {
              if (sender is Control control)
              {
                  if (!_controls.Contains(this))
                  {
                      _controls.Add(this);
                  }

                  if (CanShowWatermark(control))
                  {
                      ShowWatermark(control);
                  }

                  // A ComboBox gets no text-change handler, so its watermark is rechecked only on
                  // focus gain and loss; text and password boxes are also rechecked on every
                  // content change.
                  if (control is ComboBox comboBox)
                  {
                      comboBox.AddHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus, true);
                      comboBox.AddHandler(UIElement.LostKeyboardFocusEvent, _onComboBoxLostKeyboardFocus, true);
                  }
                  else if (control is TextBoxBase textBoxBase)
                  {
                      textBoxBase.AddHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus, true);
                      textBoxBase.AddHandler(TextBoxBase.TextChangedEvent, _onTextBoxTextChanged, true);
                  }
                  else if (control is PasswordBox passwordBox)
                  {
                      passwordBox.AddHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus, true);
                      passwordBox.AddHandler(PasswordBox.PasswordChangedEvent, _onPasswordBoxPasswordChanged, true);
                  }

                  // ComboBox is excluded because it is an ItemsControl whose emptiness is judged
                  // by its text, not its item count.
                  if (control is ItemsControl itemsControl && !(control is ComboBox))
                  {
                      // for ItemsControl, we watch the ItemContainerGenerator
                      // for when the items change
                      itemsControl.ItemContainerGenerator.ItemsChanged += _onItemsChanged;
                      // Add throws if the same generator is already a key; unload removes it.
                      _itemsControls.Add(itemsControl.ItemContainerGenerator, itemsControl);

                      // when the ItemsSource is set/changed, we need to watch for collection changed event.
                      var dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, itemsControl.GetType());
                      // Registered through a property descriptor, which keeps a strong reference
                      // to the control until unload removes it.
                      dependencyPropertyDescriptor.AddValueChanged(itemsControl, ItemsSourceChanged);
                  }
              }
          }

          private void OnUnloaded(object sender, RoutedEventArgs e)
          {
              if (sender is Control control)
              {
                  // Loaded stays, so a control loaded again gets hint updates back.
                  _controls.Remove(this);

                  // ComboBox is tested before ItemsControl so it does not take the ItemsControl
                  // branch; each branch removes what OnLoaded attached for that kind.
                  if (control is ComboBox comboBox)
                  {
                      comboBox.RemoveHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus);
                      comboBox.RemoveHandler(UIElement.LostKeyboardFocusEvent, _onComboBoxLostKeyboardFocus);
                  }
                  else if (control is ItemsControl itemsControl)
                  {
                      itemsControl.ItemContainerGenerator.ItemsChanged -= _onItemsChanged;
                      _itemsControls.Remove(itemsControl.ItemContainerGenerator);
                      DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, itemsControl.GetType()).RemoveValueChanged(itemsControl, ItemsSourceChanged);
                  }
                  else if (control is TextBoxBase textBoxBase)
                  {
                      textBoxBase.RemoveHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus);
                      textBoxBase.RemoveHandler(TextBoxBase.TextChangedEvent, _onTextBoxTextChanged);
                  }
                  else if (control is PasswordBox passwordBox)
                  {
                      passwordBox.RemoveHandler(UIElement.GotKeyboardFocusEvent, _onGotKeyboardFocus);
                      passwordBox.RemoveHandler(PasswordBox.PasswordChangedEvent, _onPasswordBoxPasswordChanged);
                  }
              }
          }

          /// <summary>
          /// Gaining focus does not by itself hide the watermark; it is shown or removed only by
          /// whether the control is empty.
          /// </summary>
          private void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
          {
              if (sender is Control control)
              {
                  if (CanShowWatermark(control))
                  {
                      ShowWatermark(control);
                  }
                  else
                  {
                      RemoveWatermark(control);
                  }
              }
          }

          private void OnComboBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
          {
              OnControlLoaded(sender, e);
          }

          private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
          {
              OnControlLoaded(sender, e);
          }

          private void OnPasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
          {
              OnControlLoaded(sender, e);
          }

          /// <summary>
          /// Shared by the ComboBox lost-focus, TextChanged and PasswordChanged handlers: shows the
          /// watermark when the control is empty and removes it otherwise.
          /// </summary>
          private void OnControlLoaded(object sender, RoutedEventArgs e)
          {
              if (sender is Control control)
              {
                  if (CanShowWatermark(control))
                  {
                      ShowWatermark(control);
                  }
                  else
                  {
                      RemoveWatermark(control);
                  }
              }
          }

          /// <summary>
          /// Runs for any ItemsControl registered in OnLoaded; a non-null source is judged by
          /// Items.Count, so setting an empty list shows the watermark and a list with items
          /// removes it.
          /// </summary>
          private void ItemsSourceChanged(object sender, EventArgs e)
          {
              if (sender is ItemsControl itemsControl)
              {
                  if (itemsControl.ItemsSource != null)
                  {
                      if (CanShowWatermark(itemsControl))
                      {
                          ShowWatermark(itemsControl);
                      }
                      else
                      {
                          RemoveWatermark(itemsControl);
                      }
                  }
                  else
                  {
                      // the user set the ItemsSource to null
                      ShowWatermark(itemsControl);
                  }
              }
          }

          /// <summary>
          /// Senders not in the map, such as a generator whose control has unloaded, are ignored.
          /// </summary>
          private void OnItemsChanged(object sender, ItemsChangedEventArgs e)
          {
              if (_itemsControls.TryGetValue(sender, out var itemsControl))
              {
                  // the ItemsControl's items changed, check the items count
                  if (CanShowWatermark(itemsControl))
                  {
                      ShowWatermark(itemsControl);
                  }
                  else
                  {
                      RemoveWatermark(itemsControl);
                  }
              }
          }

          /// <summary>
          /// Only WatermarkAdorner instances are collapsed and removed; other adorners on the
          /// control stay.
          /// </summary>
          private void RemoveWatermark(UIElement control)
          {
              var layer = AdornerLayer.GetAdornerLayer(control);

              // layer could be null if control is no longer in the visual tree
              var adorners = layer?.GetAdorners(control);

              if (adorners == null)
              {
                  return;
              }

              foreach (var adorner in adorners.OfType<WatermarkAdorner>())
              {
                  adorner.Visibility = Visibility.Collapsed;
                  layer.Remove(adorner);
              }
          }

          /// <summary>
          /// Without an adorner layer, as when no AdornerDecorator is above the control, nothing is
          /// shown; otherwise an existing WatermarkAdorner is made visible again, or a new one is
          /// built from the current Watermark value.
          /// </summary>
          private void ShowWatermark(Control control)
          {
              var layer = AdornerLayer.GetAdornerLayer(control);

              if (layer != null)
              {
                  var adorners = layer.GetAdorners(control);
                  var hasAdorner = adorners != null && adorners.OfType<WatermarkAdorner>().Any();

                  if (!hasAdorner)
                  {
                      // create a new watermarkadorner
                      layer.Add(new WatermarkAdorner(control, GetWatermark(control)));
                  }
                  else
                  {
                      // show the watermark
                      adorners.OfType<WatermarkAdorner>().First().Visibility = Visibility.Visible;
                  }
              }
          }

          /// <summary>
          /// ComboBox is checked before ItemsControl, since it is one, and is judged by Text; e.g.
          /// a ListBox with 0 items gives true, a TextBox holding "a" false, and any other control
          /// false, so it never gets a watermark.
          /// </summary>
          private bool CanShowWatermark(Control control)
          {
              // PasswordBox doesn't have Text property
              if (control is ComboBox comboBox)
              {
                  return comboBox.Text == string.Empty;
              }

              // A RichTextBox derives from TextBoxBase but is not a TextBox, so it has no Text
              // property and falls through to the checks below.
              if (control is TextBox textBox)
              {
                  // Text is compared with string.Empty, so whitespace-only text counts as content
                  // and hides the watermark.
                  return textBox.Text == string.Empty;
              }

              if (control is ItemsControl itemsControl)
              {
                  // Items.Count counts items coming from ItemsSource as well as ones added
                  // directly.
                  return itemsControl.Items.Count == 0;
              }

              if (control is PasswordBox passwordBox)
              {
                  return passwordBox.Password == string.Empty;
              }

              return false;
          }
      }
}
