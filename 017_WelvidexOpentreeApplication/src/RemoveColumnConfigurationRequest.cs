/*
 * Identifies a container by instance, folder and set ids, plus the configuration Guid and the
 * source it belongs to.
 */
using System;

namespace Welvidex.Opentree.Application;

public class RemoveColumnConfigurationRequest
{
    public long InstanceId { get; set; }
    public long FolderId { get; set; }
    public long SetId { get; set; }
    public Guid ConfigurationId { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
}
