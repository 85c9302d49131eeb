using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Extra content that a task presenter shows beside its task, resolved by the task identifier's type name.
    /// </summary>
    public interface ITaskAugmentorViewModel : IViewModel
    {
    }
}
