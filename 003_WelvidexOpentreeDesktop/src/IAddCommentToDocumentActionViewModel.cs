/*
 * Action view model contract that adds one editable comment string.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IAddCommentToDocumentActionViewModel : IActionViewModel
    {
        string Comment { get; set; }
    }
}
