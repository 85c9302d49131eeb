/*
 * Chooses the copy source folder without showing a form. Initialise takes a folder entry from the
 * clipboard. If there is none, it cancels the user task through the cancel unit of work. Otherwise
 * it posts the clipboard entry's ChildId as the chosen folder through
 * PostSelectCopyFolderActionUow. Errors are logged and not rethrown.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "SelectCopyFolderActionIdentifier")]
    internal class SelectCopyFolderActionViewModel : AbstractViewModel, ISelectCopyFolderActionViewModel
    {
        private readonly ISelectCopyFolderActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        /// <summary>
        /// IsFinalAction is false, so this step reports that more actions follow.
        /// </summary>
        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;
        public bool IsFinalAction => false;


        public ICommand Back { get; }
        public ICommand Next { get; }

        public SelectCopyFolderActionViewModel(ISelectCopyFolderActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // The request is restricted to the Folder object type and honours the input's
                // cancellation token.
                var clipboardItem = await _ioc.Clipboard.PopAsync(ObjectType.Folder, _input.CancellationToken);
                if (clipboardItem == null)
                {
                    // An empty clipboard cancels the whole user task by its id instead of posting
                    // a selection.
                    await _ioc.CancelUserTaskUow(new CancelUserTaskUowInput(ActionInformation.UserTaskId, 
                        _input.Connection, _input.CancellationToken)).Run();
                    return;
                }

                // Only the first task item is sent, together with the clipboard entry's child id
                // as the folder id.
                await _ioc.PostSelectCopyFolderActionUow(new PostSelectCopyFolderActionUowInput(ActionInformation, Items.First(), 
                    clipboardItem.TaskItem.ChildId, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                // Unlike the sibling view models, this catch does not rethrow, so callers of
                // Initialise see it complete normally after a failure.
                Log.Warning($"{this}: An error occurred selecting paste document");
                Log.Error(e.ToString());
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
