/*
 * Returns one tree node, which is null until the caller sets it.
 */
namespace Welvidex.Opentree.Application;

public class ExpandTreeNodeResponse
{
    public TreeNodeDto TreeNode { get; set; }
}
