using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A page of a wizard: told when it is added and navigated to, and asked before the wizard
    /// leaves it, completes or cancels (it may cancel those through the event arguments).
    /// </summary>
    public interface IAbstractWizardPageViewModel : IViewModel
    {
        IPageTitleViewModel PageTitle { get; set; }

        IAbstractWizardViewModel Owner { get; }

        void NavigateForwards(CancelEventArgs e);

        void NavigatedTo();

        void Complete(CancelEventArgs e);

        void Cancel(CancelEventArgs e);

        void NavigateBackwards(CancelEventArgs e);

        void AddedToWizard(IAbstractWizardViewModel owner);
    }
}
