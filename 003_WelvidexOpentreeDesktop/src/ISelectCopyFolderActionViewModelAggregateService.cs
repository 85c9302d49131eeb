/*
 * Dependencies of the select-copy-folder action. It matches the copy-document bundle, with the
 * messenger, the clipboard and a post unit of work, but adds a cancel-user-task unit of work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCopyFolderActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IClipboard Clipboard { get; set; }

        Func<PostSelectCopyFolderActionUowInput, Owned<IPostSelectCopyFolderActionUow>> PostSelectCopyFolderActionUow { get; set; }

        Func<CancelUserTaskUowInput, Owned<ICancelUserTaskUow>> CancelUserTaskUow { get; set; }
    }
}
