/*
 * Targets a container by instance, folder and set ids and carries the configuration and source to
 * apply to it.
 */
namespace Welvidex.Opentree.Application;

public class UpdateContainerColumnConfigurationRequest
{
    public long InstanceId { get; set; }
    public long FolderId { get; set; }
    public long SetId { get; set; }
    public ColumnConfiguration Configuration { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
}
