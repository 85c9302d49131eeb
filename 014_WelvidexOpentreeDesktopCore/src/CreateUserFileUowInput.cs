/*
 * Carries the arguments for CreateUserFileUow. The identifiers, name, size and checksum are
 * settable, while the connection and token are fixed at construction.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.Core
{
    public class CreateUserFileUowInput
    {
        #region Properties

        public long InstanceId { get; set; }

        public long FolderId { get; set; }

        public string Filename { get; set; }

        public long Filesize { get; set; }

        public string Md5 { get; set; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public CreateUserFileUowInput(long instanceId, long folderId, string filename, long filesize, string md5, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty or whitespace name is rejected, reported as ArgumentNullException. Because
            // Filename has a public setter, this only holds for the value given to the
            // constructor.
            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException(nameof(filename));
            }

            this.InstanceId = instanceId;
            this.FolderId = folderId;
            this.Filename = filename;
            this.Filesize = filesize;
            // The checksum, size and both ids are stored without validation, so null or zero pass
            // through to the server.
            this.Md5 = md5;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
