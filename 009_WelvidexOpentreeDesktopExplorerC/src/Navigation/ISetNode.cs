using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Defines a node that points to a set (item or collection)
    /// </summary>
    public interface ISetNode : ITreeNodeViewModel
    {
        /// <summary>
        /// Value corresponding to a set (folder or item Id)
        /// </summary>
        public long InstanceId { get; }
    }
}
