/*
 * Contract for reviewing comments on a document. It exposes the file name, a PDF preview
 * container, a settable annotation tool, reviewer responses in an observable collection and the
 * initiator's comment. It also implements IDisplayFullscreenViewModel and offers commands to view
 * markup, react to side panel resizing, show fullscreen, close and finish.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.PdfTron;
using Welvidex.Opentree.Desktop.PdfTron.Tools;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IReviewCommentsActionViewModel : IActionViewModel, IDisplayFullscreenViewModel
	{
		string Filename { get; }

		PdfDocumentContainer Preview { get; }

		ToolManager.ToolType SelectTool { get; set; }

		ObservableCollection<ReviewerResponseViewModel> ReviewerResponses { get; }

		UserCommentViewModel InitiatorComment { get; set; }

		ReviewPanelDto ReviewPanel { get; }

		ICommand ViewMarkup { get; }

		ICommand SidePanelSizeChangedCommand { get; }

		ICommand ShowFullscreen { get; }

		ICommand Close { get; }

		ICommand Done { get; }
	}
}
