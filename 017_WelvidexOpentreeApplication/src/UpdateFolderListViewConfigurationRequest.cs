/*
 * Carries a folder list view's configuration source and the column configuration to apply.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateFolderListViewConfigurationRequest
    {
        public ContainerConfigurationSourceDto ListViewSource { get; set; }

        public ColumnConfiguration Configuration { get; set; }
    }
}
