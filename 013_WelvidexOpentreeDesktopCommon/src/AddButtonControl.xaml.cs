/*
 * A templated control that adds no behavior of its own: it exposes an untyped Command and
 * CommandParameter for its default style to bind to, and all of its look comes from the style
 * found under its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
  public class AddButtonControl : UserControl
  {
    /// <summary>
    /// Registered as attached but read and written through the instance wrapper below; typed as
    /// object, so any value binds without conversion.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(object), typeof(AddButtonControl), new FrameworkPropertyMetadata(null));

    public object Command
    {
      get => this.GetValue(CommandProperty);
      set => this.SetValue(CommandProperty, value);
    }

    public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(AddButtonControl), new FrameworkPropertyMetadata(null));

    public object CommandParameter
    {
      get => this.GetValue(CommandParameterProperty);
      set => this.SetValue(CommandParameterProperty, value);
    }

    static AddButtonControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(AddButtonControl), new FrameworkPropertyMetadata(typeof(AddButtonControl), FrameworkPropertyMetadataOptions.Inherits));
    }

    public AddButtonControl()
    {
      this.DefaultStyleKey = typeof(AddButtonControl);
    }
  }
}
