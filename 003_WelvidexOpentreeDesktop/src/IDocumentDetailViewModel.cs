/*
 * Side panel contract for document details, exposing filename and file type, with an awaitable
 * Initialise and Dispose.
 */
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;

namespace Welvidex.Opentree.Desktop
{
	public interface IDocumentDetailViewModel : IDisplayInSidePanelViewModel, System.IDisposable
	{
		public string Filename { get; }

		public string Filetype { get; }

		Task Initialise();
	}
}
