/*
 * Runs the select-copy-document step with no user choice. Initialise pops a document from the
 * clipboard and posts its child id as the selected document for the first item through
 * PostSelectCopyDocumentActionUow. OperationStarted and OperationEnded bracket the work, and a
 * failed pop or post is only logged.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "SelectCopyDocumentActionIdentifier")]
    internal class SelectCopyDocumentActionViewModel : AbstractViewModel, ISelectCopyDocumentActionViewModel
    {
        private readonly ISelectCopyDocumentActionViewModelAggregateService _ioc;

        private readonly ActionViewModelInput _input;

        public SelectCopyDocumentActionViewModel(ISelectCopyDocumentActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }


        public bool AllowAutoselect => true;


        public bool SupportsMultiple => false;


        public ActionInformation ActionInformation => _input.ActionInformation;


        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;


        public bool IsFinalAction => false;


        public ICommand Back { get; }


        public ICommand Next { get; }


        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                // Select the item from the clipboard
                var document = await _ioc.Clipboard.PopAsync(ObjectType.Document, _input.CancellationToken);

                // Only Items.First() is used, in line with SupportsMultiple being false; an empty
                // Items list throws InvalidOperationException, which the catch below logs.
                await _ioc.PostSelectCopyDocumentActionUow(new PostSelectCopyDocumentActionUowInput(ActionInformation, Items.First(), document.TaskItem.ChildId, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so Initialise completes normally for its
                // caller whatever happens inside the try.
                Log.Warning($"{this}: An error occurred selecting paste document");
                Log.Error(e.ToString());
            }
            finally
            {
                // Running this in finally matches every OperationStarted with an OperationEnded,
                // on success or failure.
                OperationEnded();
            }
        }
    }
}
