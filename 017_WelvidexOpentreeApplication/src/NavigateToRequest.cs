/*
 * Names a target by instance, folder and set ids, each 0 by default.
 */
namespace Welvidex.Opentree.Application;

public class NavigateToRequest
{
    public long InstanceId { get; set; }
    public long FolderId { get; set; }
    public long SetId { get; set; }
}
