/*
 * A content-less templated control whose appearance comes entirely from the style keyed by its own
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
  public class BusyControl : UserControl
  {
    static BusyControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyControl), new FrameworkPropertyMetadata(typeof(BusyControl)));
    }

    public BusyControl()
    {
      this.DefaultStyleKey = typeof(BusyControl);
    }
  }
}
