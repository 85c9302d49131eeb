/*
 * Carries the action information, task item, cluster connection and cancellation token needed to
 * fetch the post-copyout action. The constructor throws ArgumentNullException for any null
 * reference argument, so every instance holds non-null values. The token, being a struct, is taken
 * as is.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop;

public class GetPostCopyoutActionUowInput {
    public ActionInformation ActionInformation { get; }

    public ActionTaskItem Item { get; }

    public IClusterModel Connection { get; }

    public CancellationToken CancellationToken { get; }

    public GetPostCopyoutActionUowInput(
        ActionInformation actionInformation,
        ActionTaskItem item,
        IClusterModel connection,
        CancellationToken cancellationToken) {
        ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
        Item = item ?? throw new ArgumentNullException(nameof(item));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}
