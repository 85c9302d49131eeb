/*
 * Overview action contract for the download-to-client action, exposing a details view model.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
   public interface IDownloadDocumentToClientActionViewModel : IOverviewActionViewModel
   {
      IViewModel Details { get; }
   }
}
