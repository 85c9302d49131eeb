/*
 * Dependencies of the file import action. Every unit of work comes in Owned, and they create and
 * delete user files, upload, and get and post the import selection.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectFilesForImportActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewMediator ViewMediator { get; set; }

        Func<CreateUserFileUowInput, Owned<ICreateUserFileUow>> CreateUserFileUow { get; set; }

        Func<DeleteUserFileUowInput, Owned<IDeleteUserFileUow>> DeleteUserFileUow { get; set; }

        Func<UploadUowInput, Owned<IUploadUow>> UploadUow { get; set; }

        /// <summary>
        /// Cancel and close tickets come from separate units of work, so the view model has to
        /// choose which one to run.
        /// </summary>
        Func<CancelTicketUowInput, Owned<ICancelTicketUow>> CancelTicketUow { get; set; }

        Func<CloseTicketUowInput, Owned<ICloseTicketUow>> CloseTicketUow { get; set; }

        Func<GetSelectFilesForImportUowInput, Owned<IGetSelectFilesForImportUow>> GetSelectFilesForImportUow { get; set; }

        Func<PostSelectFilesForImportUowInput, Owned<IPostSelectFilesForImportUow>> PostSelectFilesForImportUow { get; set; }
    }
}
