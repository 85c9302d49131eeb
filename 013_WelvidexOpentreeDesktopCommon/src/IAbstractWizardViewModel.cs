using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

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

        ICommand GoToStart { get; }

        ICommand GoToPage { get; }

        ICommand NavigateForwards { get; }

        ICommand NavigateBackwards { get; }

        Action<(object, bool)> CancelAction { get; set; }

        ICommand Cancel { get; }

        Action<object> FinishAction { get; set; }

        ICommand Finish { get; }

        Action<ValueTuple<IAbstractWizardPageViewModel, IAbstractWizardPageViewModel>> NavigateAction { get; set; }

        ObservableCollection<IAbstractWizardPageViewModel> Pages { get; }
    }
}
