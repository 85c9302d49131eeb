/*
 * Contract for a document preview shown in the side panel or full screen. It exposes the filename,
 * the current PdfDocumentContainer and an error flag, and lets callers get or set the selected
 * PdfTron tool. It offers previous, next and retry commands, with an awaitable Initialise and
 * Dispose.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Welvidex.Opentree.Desktop.PdfTron;
using static Welvidex.Opentree.Desktop.PdfTron.Tools.ToolManager;

using ToolType = Welvidex.Opentree.Desktop.PdfTron.Tools.ToolManager.ToolType;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IDocumentPreviewViewModel : IDisplayInSidePanelViewModel, IDisplayFullscreenViewModel, System.IDisposable
	{
		public string Filename { get; }

		public PdfDocumentContainer CurrentDocument { get; }

		public bool HasError { get; }

		public ToolType SelectTool { get; set; }

		public ICommand PreviousCommand { get; }

		public ICommand NextCommand { get; }

		public ICommand RetryCommand { get; }

		Task Initialise();
	}
}
