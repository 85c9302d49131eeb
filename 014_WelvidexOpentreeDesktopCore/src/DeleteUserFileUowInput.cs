/*
 * Holds the file id, connection and cancellation token for DeleteUserFileUow.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.Core
{
    public class DeleteUserFileUowInput
    {
        #region Properties

        public Guid FileId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public DeleteUserFileUowInput(Guid fileId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty is treated like a missing id and rejected with ArgumentNullException, so
            // Run never sends an empty id.
            if (fileId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(fileId));
            }

            this.FileId = fileId;
            // A null connection also fails here rather than later inside Run.
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
