/*
 * Pairs a configuration source with its column configuration; both start null.
 */
namespace Welvidex.Opentree.Application;

public class ContainerStateDto 
{
    public ContainerConfigurationSourceDto Source { get; set; }
    public ColumnConfiguration Configuration { get; set; }
}
