/*
 * Carries a complete column configuration together with its source.
 */
namespace Welvidex.Opentree.Application;

public class UpdateColumnConfigurationRequest
{
    public ColumnConfiguration Configuration { get; set; }
    
    public ContainerConfigurationSourceDto Source { get; set; }
}
