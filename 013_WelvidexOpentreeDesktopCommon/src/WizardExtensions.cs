using System;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Wizard extensions.
    /// </summary>
    public static class WizardExtensions
    {
        /// <summary>
        /// Wizard has more pages available.
        /// </summary>
        /// <param name="wizard">Wizard.</param>
        /// <returns>True if there are more pages available.</returns>
        public static bool MorePagesAvailable(this IAbstractWizardViewModel wizard)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            // With five pages the indexes run 0 to 4, so this is true while CurrentPageIndex is 0
            // to 3 and false on the last page. An empty Pages list gives a limit of -1, so the
            // result is false.
            return wizard.CurrentPageIndex < wizard.Pages.Count - 1;
        }

        /// <summary>Remove pages by type from the wizard.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <typeparam name="TPageType">Page type.</typeparam>
        public static void RemovePagesByType<TPageType>(this IAbstractWizardViewModel wizard) where TPageType : IAbstractWizardPageViewModel
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            // The matches are copied into a list first because removing pages while enumerating
            // Pages would break the enumeration. OfType also matches subclasses and implementers
            // of TPageType.
            var toRemove = wizard.Pages.OfType<TPageType>().ToList();

            if (toRemove.Any())
            {
                foreach (var page in toRemove)
                {
                    wizard.Pages.Remove(page);
                }
            }
        }

        /// <summary>Remove pages by type from the wizard.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="types">Page types.</param>
        public static void RemovePagesByType(this IAbstractWizardViewModel wizard, params Type[] types)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            // IsAssignableFrom matches each given type and anything derived from or implementing
            // it. An empty types array matches nothing, so no page is removed.
            List<IAbstractWizardPageViewModel> toRemove = wizard.Pages.Where(p => types.Any(t => t.IsAssignableFrom(p.GetType()))).ToList();

            if (toRemove.Any())
            {
                foreach (var page in toRemove)
                {
                    wizard.Pages.Remove(page);
                }
            }
        }

        /// <summary>Removes all pages before the specified one from the wizard.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="page">Page id.</param>
        public static void RemoveAllPagesBefore(this IAbstractWizardViewModel wizard, IAbstractWizardPageViewModel page)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            int indexOfPage = wizard.Pages.IndexOf(page);
            // -1 means the page is not in the wizard and 0 means it is already first. In both
            // cases the pages are left untouched.
            if (indexOfPage <= 0)
            {
                return;
            }

            // Take(indexOfPage) picks exactly the pages in front of the given one, so index 3
            // removes pages 0 to 2. They are copied first because each removal shifts the
            // remaining indexes.
            List<IAbstractWizardPageViewModel> toRemove = wizard.Pages.Take(indexOfPage).ToList();

            foreach (var p in toRemove)
            {
                wizard.Pages.Remove(p);
            }
        }

        /// <summary>Removes all pages after the specified one from the wizard.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="page">Page id.</param>
        public static void RemoveAllPagesAfter(this IAbstractWizardViewModel wizard, IAbstractWizardPageViewModel page)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // The removal starts one past the given page. When that page is last, the start equals
            // Count and there is nothing to remove.
            int indexOfPage = wizard.Pages.IndexOf(page) + 1;
            if (indexOfPage == 0 || indexOfPage >= wizard.Pages.Count)
            {
                return;
            }

            // Example: with 6 pages and the given page at 2, the start is 3 and Count - 3 = 3
            // pages are taken (3, 4, 5).
            List<IAbstractWizardPageViewModel> toRemove = wizard.Pages.Skip(indexOfPage).Take(wizard.Pages.Count - indexOfPage).ToList();
            foreach (var p in toRemove)
            {
                wizard.Pages.Remove(p);
            }
        }

        /// <summary>Add a page to the wizard and navigate forwards.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="newPages">New pages.</param>
        public static void AddPageAndNavigateForwards(this IAbstractWizardViewModel wizard, IEnumerable<IAbstractWizardPageViewModel> newPages)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (newPages == null)
            {
                throw new ArgumentNullException(nameof(newPages));
            }

            // The wizard's current page is the insertion point.
            AddPageAndNavigateForwards(wizard, wizard.CurrentPage, newPages);
        }

        /// <summary>Add a page to the wizard and navigate forwards.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="newPage">New page.</param>
        public static void AddPageAndNavigateForwards(this IAbstractWizardViewModel wizard, IAbstractWizardPageViewModel newPage)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (newPage == null)
            {
                throw new ArgumentNullException(nameof(newPage));
            }

            AddPageAndNavigateForwards(wizard, wizard.CurrentPage, newPage);
        }

        /// <summary>Add a page to the wizard and navigate forwards.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="currentPage">Current page.</param>
        /// <param name="newPage">New page.</param>
        public static void AddPageAndNavigateForwards(this IAbstractWizardViewModel wizard, IAbstractWizardPageViewModel currentPage, IAbstractWizardPageViewModel newPage)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (newPage == null)
            {
                throw new ArgumentNullException(nameof(newPage));
            }

            AddPageAndNavigateForwards(wizard, currentPage, new List<IAbstractWizardPageViewModel> { newPage });
        }

        /// <summary>Add a page to the wizard and navigate forwards.</summary>
        /// <param name="wizard">Wizard.</param>
        /// <param name="currentPage">Current page.</param>
        /// <param name="newPages">New pages.</param>
        public static void AddPageAndNavigateForwards(this IAbstractWizardViewModel wizard, IAbstractWizardPageViewModel currentPage, IEnumerable<IAbstractWizardPageViewModel> newPages)
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            if (currentPage == null)
            {
                throw new ArgumentNullException(nameof(currentPage));
            }

            if (newPages == null)
            {
                throw new ArgumentNullException(nameof(newPages));
            }

            // The new pages go directly after currentPage and keep their given order, because each
            // insert moves the insertion point on by one. Pages already in the wizard are skipped
            // and do not move the insertion point.
            int indexOfCurrentPage = wizard.Pages.IndexOf(currentPage);

            foreach (var p in newPages)
            {
                if (!wizard.Pages.Contains(p))
                {
                    ++indexOfCurrentPage;
                    wizard.Pages.Insert(indexOfCurrentPage, p);
                }
            }

            // Set before executing NavigateForwards, so that pages now follow and completing is
            // turned off while moving on is allowed. This runs even when newPages was empty.
            wizard.CanComplete = false;
            wizard.CanGoForwards = true;
            wizard.NavigateForwards.Execute(null);
        }

        /// <summary>Gets the next page (if there is one).</summary>
        /// <param name="wizard">Wizard.</param>
        /// <typeparam name="TPageType">Type of page.</typeparam>
        /// <returns>The next page, if found, otherwise null.</returns>
        public static TPageType NextPage<TPageType>(this IAbstractWizardViewModel wizard) where TPageType : IAbstractWizardPageViewModel
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            int indexOfCurrentPage = wizard.Pages.IndexOf(wizard.CurrentPage);

            // Returns default on the last page. Otherwise the cast throws InvalidCastException if
            // the next page is not a TPageType.
            if (wizard.Pages.Count <= wizard.CurrentPageIndex + 1)
            {
                return default(TPageType);
            }
            else
            {
                return (TPageType)wizard.Pages[wizard.CurrentPageIndex + 1];
            }
        }

        /// <summary>Gets the previous page (if there is one).</summary>
        /// <param name="wizard">Wizard.</param>
        /// <typeparam name="TPageType">Type of page.</typeparam>
        /// <returns>The previous page, if found, otherwise null.</returns>
        public static TPageType PreviousPage<TPageType>(this IAbstractWizardViewModel wizard) where TPageType : IAbstractWizardPageViewModel
        {
            if (wizard == null)
            {
                throw new ArgumentNullException(nameof(wizard));
            }

            int indexOfCurrentPage = wizard.Pages.IndexOf(wizard.CurrentPage);

            // Returns default when the current page is first or is not in Pages.
            if (indexOfCurrentPage <= 0)
            {
                return default(TPageType);
            }
            else
            {
                return (TPageType)wizard.Pages[wizard.CurrentPageIndex - 1];
            }
        }
    }
}
