using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Each navigation hook receives a CancelEventArgs, and setting Cancel stops the pending move,
    /// cancel or completion.
    /// </summary>
    public abstract class AbstractWizardPageViewModel : AbstractViewModel, IAbstractWizardPageViewModel
    {
        #region Local Variables

        private IPageTitleViewModel _pageTitle;

        #endregion

        #region Public Properties

        public IPageTitleViewModel PageTitle
        {
            get => _pageTitle;
            set
            {
                _pageTitle = value;
                OnPropertyChanged("PageTitle");
            }
        }

        public IAbstractWizardViewModel Owner { get; private set; }

        #endregion

        #region Protected Properties

        private readonly IList<IAbstractWizardPageViewModel> _pageCache = new List<IAbstractWizardPageViewModel>();

        #endregion

        /// <summary>
        /// Initialize a new instance of AbstractWizardPageViewModel.
        /// </summary>
        public AbstractWizardPageViewModel()
        {

        }

        /// <summary>
        /// Called when we are navigating forwards.
        /// </summary>
        public virtual void NavigateForwards(CancelEventArgs e)
        {

        }

        /// <summary>
        /// Called when the page has been navigated to.
        /// </summary>
        public virtual void NavigatedTo()
        {

        }

        /// <summary>
        /// Called when we are completing the whole wizard.
        /// </summary>
        public virtual void Complete(CancelEventArgs e)
        {

        }

        /// <summary>
        /// Called when we are cancelling the whole wizard.
        /// </summary>
        public virtual void Cancel(CancelEventArgs e)
        {

        }

        /// <summary>
        /// Called when we are navigating backwards.
        /// </summary>
        public virtual void NavigateBackwards(CancelEventArgs e)
        {

        }

        /// <summary>
        /// Looks up a dynamic page of the given type that already exists.
        /// </summary>
        protected TPageType GetDynamicPage<TPageType>() where TPageType : IAbstractWizardPageViewModel
        {
            return _pageCache.OfType<TPageType>().FirstOrDefault();
        }

        /// <summary>
        /// Adds or replaces a dynamic page to the wizard at the current point.
        /// </summary>
        protected void AddDynamicPage<TPageType>(TPageType page) where TPageType : IAbstractWizardPageViewModel
        {
            if (page == null)
                throw new ArgumentNullException("page");

            // The cache holds at most one page per type, and a newer page replaces an earlier one
            // of the same type. Only the cache is changed here; Owner.Pages keeps whatever it
            // already had.
            var existingPage = _pageCache.OfType<TPageType>().FirstOrDefault();
            if (existingPage != null)
                _pageCache.Remove(existingPage);
            _pageCache.Add(page);

            var currentIndex = Owner.Pages.IndexOf(this);
            // The new page is inserted right after this page, so moving forwards shows it next. For
            // example, with this page at 2, the new page takes 3. Owner must already be set, and
            // this page must be in Owner.Pages, or IndexOf gives -1 and the page goes first.
            Owner.Pages.Insert(currentIndex + 1, page);
        }

        /// <summary>
        /// Clears all dynamic pages.
        /// </summary>
        protected void ClearDynamicPages()
        {
            foreach (var page in _pageCache)
            {
                // Only cached pages still present in the wizard are removed, and the cache itself
                // is left as is.
                if (Owner.Pages.Contains(page))
                    Owner.Pages.Remove(page);
            }
        }

        /// <summary>
        /// When we are about to be added to the wizard.
        /// </summary>
        public void AddedToWizard(IAbstractWizardViewModel owner)
        {
            // Invoked by the wizard when this page is added to its Pages. Owner is set before
            // AddedToWizardImpl so that overrides can use it.
            Owner = owner ?? throw new ArgumentNullException("owner");
            AddedToWizardImpl();
        }

        /// <summary>
        /// When we are about to be added to the wizard.
        /// </summary>
        protected virtual void AddedToWizardImpl()
        {

        }
    }
}
