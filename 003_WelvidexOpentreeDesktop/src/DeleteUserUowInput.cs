/*
 * Carries the arguments for deleting a user: the numeric user Id, a required cluster connection
 * and a cancellation token.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop;

public class DeleteUserUowInput
{
    /// <summary>
    /// The Id is not range-checked, so zero or negative Ids pass through.
    /// </summary>
    public long UserId {get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public DeleteUserUowInput(long userId, IClusterModel connection,
        CancellationToken cancellationToken)
    {
        UserId = userId;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}
