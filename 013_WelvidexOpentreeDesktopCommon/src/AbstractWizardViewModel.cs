/*
 * Drives a multi-page wizard over the ordered Pages collection. Adding a page to Pages hands that
 * page this wizard as its owner. Each navigation command first offers the current page a
 * CancelEventArgs to veto the move. If the move is not vetoed, RefreshBasicNavigationRules sets
 * the Can* flags from the target index, and only then does CurrentPage change, which calls the
 * page's NavigatedTo. All flags start false, so forwards, backwards, finish and cancel stay
 * disabled until GoToStart or GoToPage has run once. Finish and Cancel ask every page and then
 * report through FinishAction or CancelAction, and Closing does the same when the window shuts
 * before either has happened.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    public abstract class AbstractWizardViewModel : AbstractViewModel, IAbstractWizardViewModel, IClosingNotify
    {
        #region Internal Properties

        internal IAbstractWizardViewModel Owner { get; set; }

        #endregion

        #region Public Properties

        private IAbstractWizardPageViewModel _currentPage;

        /// <summary>
        /// Setting the page it already holds returns early, so NavigatedTo is not called twice.
        /// NavigatedTo runs before the change is raised. InvalidateRequerySuggested makes WPF
        /// re-check the commands' CanExecute.
        /// </summary>
        public IAbstractWizardPageViewModel CurrentPage
        {
            get => _currentPage;
            set
            {
                if (_currentPage == value)
                    return;

                _currentPage = value;
                Log.Verbose($"{this}: Set current page to {_currentPage?.GetType()?.Name ?? "nothing"}");
                _currentPage?.NavigatedTo();

                OnPropertyChanged("CurrentPage");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool _canGoBackwards;
        /// <summary>
        /// This setter and the other Can* setters always raise the change and a requery, even when
        /// the value is unchanged, because the commands' CanExecute reads these flags.
        /// </summary>
        public bool CanGoBackwards
        {
            get => _canGoBackwards;
            set
            {
                _canGoBackwards = value;
                OnPropertyChanged("CanGoBackwards");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool _canGoForwards;
        public bool CanGoForwards
        {
            get => _canGoForwards;
            set
            {
                _canGoForwards = value;
                OnPropertyChanged("CanGoForwards");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool _canComplete;
        public bool CanComplete
        {
            get => _canComplete;
            set
            {
                _canComplete = value;
                OnPropertyChanged("CanComplete");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool _canCancel;
        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                _canCancel = value;
                OnPropertyChanged("CanCancel");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool _finished;

        /// <summary>
        /// Set only by Finish. Closing reads it, together with Cancelled, to skip asking the pages
        /// again.
        /// </summary>
        public bool Finished
        {
            get => _finished;
            private set
            {
                _finished = value;
                OnPropertyChanged("Finished");
            }
        }

        private bool _cancelled;

        public bool Cancelled
        {
            get => _cancelled;
            private set
            {
                _cancelled = value;
                OnPropertyChanged("Cancelled");
            }
        }

        /// <summary>
        /// Gives -1 when there is no current page, and also when the current page is no longer in
        /// Pages.
        /// </summary>
        public int CurrentPageIndex => _currentPage == null ? -1 : Pages.IndexOf(_currentPage);

        #endregion

        #region Protected Properties

        private readonly IList<IAbstractWizardPageViewModel> _history = new List<IAbstractWizardPageViewModel>();

        #endregion

        #region Commands

        private ICommand _finish;

        private ICommand _cancel;

        /// <summary>
        /// The command fields are protected so a derived class can supply its own command before
        /// the getter's ??= creates the default one.
        /// </summary>
        protected ICommand _goToStart;

        public virtual ICommand GoToStart
        {
            get
            {
                return _goToStart ??= new RelayCommand(o =>
                {
                    if (Pages.Count == 0)
                        return;

                    Log.Verbose($"{this}: Go to start");

                    var e = new CancelEventArgs();
                    // The page is told it is moving backwards only when it is not already the
                    // first page. A current page at index 0 cannot veto this move.
                    if (CurrentPage != null && CurrentPageIndex != 0)
                    {
                        Log.Verbose($"{this}: Notify page {CurrentPage.GetType().Name} of navigation");
                        CurrentPage.NavigateBackwards(e);
                    }
                    if (!e.Cancel)
                    {
                        RefreshBasicNavigationRules(0);
                        CurrentPage = Pages[0];
                    }
                });
            }
        }

        protected ICommand _goToPage;

        public virtual ICommand GoToPage
        {
            get
            {
                return _goToPage ??= new RelayCommand(o =>
                {
                    // The parameter must be a page, or the cast throws. A null parameter fails the
                    // Contains check and only logs a warning.
                    var page = (IAbstractWizardPageViewModel)o;
                    if (Pages.Count == 0)
                    {
                        Log.Warning($"{this}: Go to page: no pages available");
                        return;
                    }

                    if (!Pages.Contains(page))
                    {
                        Log.Warning($"{this}: Go to page: don't know about page");
                        return;
                    }

                    if (CurrentPage == page)
                    {
                        Log.Warning($"{this}: Go to page: Already there");
                        return;
                    }

                    var e = new CancelEventArgs();
                    var newIndex = Pages.IndexOf(page);
                    if (CurrentPage != null && CurrentPageIndex != 0)
                    {
                        // The direction comes from the index comparison. For example, going from
                        // index 1 to index 3 calls NavigateForwards, and going from 3 to 1 calls
                        // NavigateBackwards.
                        if (newIndex > CurrentPageIndex)
                        {
                            Log.Verbose($"{this}: Go to page: Notify page {CurrentPage.GetType().Name} of forwards navigation");
                            CurrentPage.NavigateForwards(e);
                        }
                        else
                        {
                            Log.Verbose($"{this}: Go to page: Notify page {CurrentPage.GetType().Name} of backwards navigation");
                            CurrentPage.NavigateBackwards(e);
                        }
                    }
                    if (!e.Cancel)
                    {
                        RefreshBasicNavigationRules(newIndex);
                        CurrentPage = page;
                    }
                });
            }
        }

        protected ICommand _navigateForwards;

        public virtual ICommand NavigateForwards
        {
            get
            {
                return _navigateForwards ??= new RelayCommand(o =>
                {
                    // This repeats the CanExecute check because Execute can be called directly.
                    if (!CanGoForwards)
                        return;

                    Log.Verbose($"{this}: Navigate forwards");

                    var e = new CancelEventArgs();
                    Log.Verbose($"{this}: Notify page {CurrentPage.GetType().Name} of navigation");
                    CurrentPage.NavigateForwards(e);

                    if (!e.Cancel)
                    {
                        // The flags are computed for the target before CurrentPage moves. For
                        // example, with 4 pages at index 2 the target is 3: CanGoForwards becomes
                        // false (4 < 4) and CanComplete becomes true. CurrentPageIndex still
                        // points at the old page, so both reads of Pages[CurrentPageIndex + 1]
                        // give the same target.
                        RefreshBasicNavigationRules(CurrentPageIndex + 1);

                        // The listener receives the (from, to) pair while the old page is still
                        // current.
                        NavigateAction?.Invoke((CurrentPage, Pages[CurrentPageIndex + 1]));
                        CurrentPage = Pages[CurrentPageIndex + 1];
                    }
                }, o => CanGoForwards);
            }
        }

        protected ICommand _navigateBackwards;

        public virtual ICommand NavigateBackwards
        {
            get
            {
                return _navigateBackwards ??= new RelayCommand(o =>
                {
                    if (!CanGoBackwards)
                        return;

                    Log.Verbose($"{this}: Navigate backwards");

                    var e = new CancelEventArgs();
                    Log.Verbose($"{this}: Notify page {CurrentPage.GetType().Name} of navigation");
                    CurrentPage.NavigateBackwards(e);

                    if (!e.Cancel)
                    {
                        // For example, going from index 1 to 0 sets CanGoBackwards false and
                        // CanGoForwards true when there are at least 2 pages.
                        RefreshBasicNavigationRules(CurrentPageIndex - 1);
                        CurrentPage = Pages[CurrentPageIndex - 1];
                    }
                }, o => CanGoBackwards);
            }
        }

        /// <summary>
        /// The first item is the sender: the command parameter from Cancel, or the wizard itself
        /// from Closing.
        /// </summary>
        public Action<(object, bool)> CancelAction { get; set; }

        public ICommand Cancel
        {
            get
            {
                return _cancel ??= new RelayCommand(o =>
                {
                    if (!CanCancel)
                        return;

                    var e = new CancelEventArgs();
                    // Every page gets the same arguments, so any one of them can veto. Later pages
                    // are still called after a veto and see e.Cancel already set.
                    foreach (var page in Pages)
                        page.Cancel(e);

                    if (!e.Cancel)
                    {
                        // Cancelled is set before CancelAction runs. Closing does these two steps
                        // in the reverse order.
                        Cancelled = true;
                        CancelAction?.Invoke((o, true));
                    }
                }, o => CanCancel);
            }
        }

        public Action<object> FinishAction { get; set; }

        public ICommand Finish
        {
            get
            {
                return _finish ??= new RelayCommand(o =>
                {
                    if (!CanComplete)
                        return;

                    Log.Verbose($"{this}: Finish");

                    var e = new CancelEventArgs();
                    // As with Cancel, every page is told to complete with shared arguments, and
                    // any page setting Cancel stops the finish.
                    foreach (var page in Pages)
                    {
                        Log.Verbose($"{this}: Notify page {page.GetType().Name} of complete");
                        page.Complete(e);
                    }
                    if (!e.Cancel)
                    {
                        Finished = true;

                        Log.Verbose($"{this}: Finishing..");
                        FinishAction?.Invoke(o);
                    }
                }, o => CanComplete);
            }
        }

        /// <summary>
        /// Raised only by NavigateForwards, with the page being left and the page being entered.
        /// </summary>
        public Action<ValueTuple<IAbstractWizardPageViewModel, IAbstractWizardPageViewModel>> NavigateAction { get; set; }

        #endregion

        #region Pages

        public ObservableCollection<IAbstractWizardPageViewModel> Pages { get; } = new ObservableCollection<IAbstractWizardPageViewModel>();
        #endregion

        /// <summary>
        /// Initializes a new instance of AbstractWizardViewModel.
        /// </summary>
        public AbstractWizardViewModel()
        {
            // ObservableCollection raises Add for both Add and Insert, so dynamically inserted
            // pages also get their owner here. Remove, Replace and Reset do not call
            // AddedToWizard.
            Pages.CollectionChanged += (o, s) =>
            {
                if (s.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    return;

                foreach (IAbstractWizardPageViewModel newPage in s.NewItems)
                {
                    Log.Verbose($"{this}: Add new page {newPage.GetType().Name}");
                    newPage.AddedToWizard(this);
                }
            };
        }
        public virtual void Closing(CancelEventArgs e)
        {
            Log.Verbose($"{this}: Closing");
            // When neither cancelling nor completing is allowed, the close is refused. This
            // includes a wizard that has never navigated, since all flags start false.
            if (!CanCancel && !CanComplete)
                e.Cancel = true;

            // After Finish or Cancel has already succeeded, closing goes ahead without asking the
            // pages again.
            if (!e.Cancel)
                if (!Cancelled && !Finished)
                {
                    foreach (var page in Pages)
                        page.Cancel(e);
                    if (!e.Cancel)
                    {
                        CancelAction?.Invoke((this, true));
                        Cancelled = true;
                    }
                }
        }

        /// <summary>
        /// If we are our basic pages, these rules are used.
        /// </summary>
        private void RefreshBasicNavigationRules(int pageIndex)
        {
            Log.Verbose($"{this}: Refresh navigation rules");

            // For example, index 0 of a single page gives forwards false, backwards false and
            // complete true. Index 1 of 3 pages gives forwards true, backwards true and complete
            // false. Cancel is always allowed once any navigation has run.
            CanGoForwards = pageIndex + 1 < Pages.Count;
            CanGoBackwards = pageIndex > 0;
            CanComplete = pageIndex + 1 == Pages.Count;
            CanCancel = true;
        }
    }
}
