/*
 * Identifies a container by instance, folder and set ids plus a source; ids that are not set stay
 * 0.
 */
namespace Welvidex.Opentree.Application;

public class GetContainerColumnConfigurationRequest
{
    public long InstanceId { get; set; }
    public long FolderId { get; set; }
    public long SetId { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
}
