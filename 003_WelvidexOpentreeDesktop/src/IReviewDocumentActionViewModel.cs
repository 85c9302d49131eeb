/*
 * Contract for a document review step, exposing the file name, PDF preview, active tool, other
 * users' responses, the initiator's comment and an editable YourResponse text. HasError reports a
 * failure state, and commands cover viewing markup, side panel resizing, annotation changes, going
 * back and retrying.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.PdfTron;
using Welvidex.Opentree.Desktop.PdfTron.Tools;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IReviewDocumentActionViewModel : IActionViewModel
	{
		string Filename { get; }

		PdfDocumentContainer Preview { get; }

		ToolManager.ToolType SelectTool { get; set; }

		ObservableCollection<UserCommentViewModel> OtherResponses { get; }

		UserCommentViewModel InitiatorComment { get; set; }

		string YourResponse { get; set; }

		ReviewPanelDto ReviewPanel { get; }

		bool HasError { get; }

		ICommand ViewMarkup { get; }

		ICommand SidePanelSizeChangedCommand { get; }

		ICommand AnnotationModificationCommand { get; }

		ICommand Back { get; }

		ICommand RetryCommand { get; }
	}
}
