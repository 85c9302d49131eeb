/*
 * Event data that reduces the left and right MouseButtonState values to booleans (true only for
 * Pressed) and carries an arbitrary data context object.
 */
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
  public class MouseClickArgs : EventArgs
  {
    public bool LeftButtonPressed { get; }
    public bool RightButtonPressed { get; }
    public object DataContext { get; }

    public MouseClickArgs(MouseButtonState leftButton, MouseButtonState rightButton, object dataContext)
    {
      LeftButtonPressed = leftButton == MouseButtonState.Pressed;
      RightButtonPressed = rightButton == MouseButtonState.Pressed;
      DataContext = dataContext;
    }
  }
}
