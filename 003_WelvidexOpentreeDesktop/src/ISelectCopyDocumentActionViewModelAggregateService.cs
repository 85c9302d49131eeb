/*
 * Dependencies of the select-copy-document action: the messenger, the clipboard, and a factory for
 * the post unit of work, returned in Owned so the caller disposes it.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectCopyDocumentActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IClipboard Clipboard { get; set; }

        Func<PostSelectCopyDocumentActionUowInput, Owned<IPostSelectCopyDocumentActionUow>> PostSelectCopyDocumentActionUow { get; set; }
    }
}
