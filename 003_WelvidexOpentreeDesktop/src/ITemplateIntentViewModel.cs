using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Tree node for a template intent; its children are the intents and templates below it.
    /// </summary>
    public interface ITemplateIntentViewModel : ITreeNodeWithChildrenViewModel
    {
    }
}
