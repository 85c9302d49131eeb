/*
 * Context menu item contract exposing one WPF command.
 */
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
   using ICommand = System.Windows.Input.ICommand;

   public interface ICommandContextMenuItem
   {
      ICommand Command { get; }
   }
}
