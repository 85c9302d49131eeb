/*
 * Wizard page contract that adds an editable Url string.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
   public interface IConnectPageViewModel : IAbstractWizardPageViewModel
   {
      string Url { get; set; }
   }
}
