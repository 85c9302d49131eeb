/*
 * Pair of instance and document ids that identifies one document, with value equality.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentIdDto
    {
        /// <summary>
        /// The Instance Id
        /// </summary>
        public long InstanceId { get; set; }
        /// <summary>
        /// The Document Id
        /// </summary>
        public long DocumentId { get; set; }

        public override int GetHashCode()
        {
            // Sums the two ids' hashes, so equal pairs hash alike, but swapped values collide:
            // (1,2) and (2,1) both give 3.
            return this.InstanceId.GetHashCode() + DocumentId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is DocumentIdDto dto && dto.InstanceId == this.InstanceId && dto.DocumentId == this.DocumentId;
        }
    }
}
