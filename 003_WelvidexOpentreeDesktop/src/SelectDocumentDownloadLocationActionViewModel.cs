/*
 * Lets the user pick a local folder and downloads the documents of every selected task item into
 * it. Initialise runs the get unit of work for the first item only, and SelectLocation opens a
 * folder browser that fills LocalPath. Next builds one new time-stamped subfolder under LocalPath
 * and runs the post unit of work once per item, in order, with that same subfolder. Both
 * Initialise and Next bracket their work with OperationStarted and OperationEnded. As a result,
 * IsBusy disables both commands while that work runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Logging;

namespace Welvidex.Opentree.Desktop
{
   using ICommand = System.Windows.Input.ICommand;

   [IocType(Key = "SelectDocumentDownloadLocationActionIdentifier")]
   internal class SelectDocumentDownloadLocationActionViewModel : AbstractViewModel, ISelectDocumentDownloadLocationActionViewModel
   {
       private readonly ISelectDocumentDownloadLocationActionViewModelAggregateService _ioc;

       private readonly ActionViewModelInput _input;

       public bool AllowAutoselect => true;

       public bool SupportsMultiple => true;

       public ActionInformation ActionInformation => _input.ActionInformation;

       public IList<ActionTaskItem> Items => _input.Items;

       public bool IsFinalAction => false;

       /// <summary>
       /// Holds the chosen folder. The setter raises change notification so the bound view
       /// refreshes, but it does no validation.
       /// </summary>
       private string _localPath;
       public string LocalPath
       {
           get => _localPath;
           set
           {
               _localPath = value;
               OnPropertyChanged(nameof(LocalPath));
           }
       }

       public ICommand SelectLocation { get; }

       public ICommand Back { get; }

       public ICommand Next { get; }

        /// <summary>
        /// Back is left unassigned here. Only Next and SelectLocation are created as commands.
        /// </summary>
        public SelectDocumentDownloadLocationActionViewModel(ISelectDocumentDownloadLocationActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next is enabled only when no operation is running and LocalPath has non-whitespace
            // text. For example, a path of "   " keeps it disabled.
            Next = new RelayCommand(async o => { await NextImpl(); }, o => !IsBusy && !string.IsNullOrWhiteSpace(LocalPath));
            SelectLocation = new RelayCommand(async o => { await SelectLocationImpl(); }, o => !IsBusy);
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Only the first item is used, so Items must not be empty, or First throws
                // InvalidOperationException.
                var workingCopyGetResponse = await _ioc.SelectDocumentDownloadLocationActionGetUow(new SelectDocumentDownloadLocationActionGetUowInput(ActionInformation, _input.Items.First(), _input.Connection, _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Opens the folder browser with a translated title. LocalPath changes only if the dialog
        /// is accepted, so cancelling keeps the earlier choice.
        /// </summary>
        private async Task SelectLocationImpl()
        {
            var title = string.Empty;
            StringTranslatorCs.StaticTranslateString("Select export location", ref title);
            var args = new FolderBrowserArgument
                       {
                           AllowNewFolderCreation = true,
                           Description = title
                       };
            // The dialog is shown through the dispatcher provider and honours the input's
            // cancellation token.
            var result = await _dispatcherProvider.InvokeAsync<FolderBrowserDialogResult>(() => _ioc.ViewMediator.ShowFolderBrowser(args), DispatcherPriority.Normal, _input.CancellationToken);
            if (result.DialogAccepted)
            {
                LocalPath = result.SelectedPath;
            }
        }

        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                var exportTime = string.Empty;
                StringTranslatorCs.StaticTranslateString("Exported From Opentree", ref exportTime);
                // The folder name is the translated export label, then a space and the local time
                // as yyyy-MM-dd HH-mm-ss. Seconds resolution means two exports in the same second
                // would collide, which the loop below handles.
                var targetPath = Path.Combine(LocalPath, $"{exportTime} {DateTime.Now:yyyy-MM-dd HH-mm-ss}");
                // When the name is taken, the counter starts at 1 and is appended in brackets with
                // no space, as "name(1)", then "name(2)", until an unused name is found. The
                // folder itself is not created here.
                if (Directory.Exists(targetPath))
                {
                    var targetPathBeforeFix = targetPath;
                    int i = 1;
                    while (Directory.Exists(targetPath))
                    {
                        targetPath = string.Format("{0}({1})", targetPathBeforeFix, i);
                        i++;
                    }
                }
                
                // Items are posted one after another, and all of them go to the same target
                // folder. An exception stops the remaining items, but the finally block still ends
                // the operation.
                foreach (var item in _input.Items)
                {
                    await _ioc.SelectDocumentDownloadLocationActionPostUow(new SelectDocumentDownloadLocationActionPostUowInput(ActionInformation, item, targetPath, _input.Connection, _input.CancellationToken)).Run();
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unregistering from the application messenger stops messages from reaching this instance
        /// after disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
   }
}
