using System;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A wizard: its pages, the current one, and the commands that move between them, finish or
    /// cancel.
    /// </summary>
    public interface IAbstractWizardViewModel : IViewModel
    {
        IAbstractWizardPageViewModel CurrentPage { get; set; }

        bool CanGoBackwards { get; set; }

        bool CanGoForwards { get; set; }

        bool CanComplete { get; set; }

        bool CanCancel { get; set; }

        bool Finished { get; }

        bool Cancelled { get; }

        int CurrentPageIndex { get; }

        System.Windows.Input.ICommand GoToStart { get; }

        System.Windows.Input.ICommand GoToPage { get; }

        System.Windows.Input.ICommand NavigateForwards { get; }

        System.Windows.Input.ICommand NavigateBackwards { get; }

        Action<(object, bool)> CancelAction { get; set; }

        System.Windows.Input.ICommand Cancel { get; }

        Action<object> FinishAction { get; set; }

        System.Windows.Input.ICommand Finish { get; }

        Action<ValueTuple<IAbstractWizardPageViewModel, IAbstractWizardPageViewModel>> NavigateAction { get; set; }

        ObservableCollection<IAbstractWizardPageViewModel> Pages { get; }
    }
}
