namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The augmentor a task presenter falls back to when none is registered for its task.
    /// </summary>
    public interface IBasicTaskAugmentorViewModel : ITaskAugmentorViewModel
    {
    }
}
