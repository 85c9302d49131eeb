/*
 * Base view model for a search criterion that belongs to one container. The constructor rejects a
 * null container and stores itself as that container's CriteriaItem, so the two point at each
 * other. By default an item has no display value and always counts as a valid search value.
 */
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public abstract class AbstractCriteriaItem : AbstractViewModel, ICriteriaItemViewModel
    {
        private IViewModel _displayValue;

        public ICriteriaContainerViewModel CriteriaContainer { get; private set; }

        public IViewModel DisplayValue
        {
            get => _displayValue;
            set
            {
                _displayValue = value;
                OnPropertyChanged(nameof(DisplayValue));
            }
        }

        public AbstractCriteriaItem(ICriteriaContainerViewModel container)
        {
            CriteriaContainer = container ?? throw new ArgumentNullException(nameof(container));
            CriteriaContainer.CriteriaItem = this;
        }

        public virtual IViewModel GetDisplayValue()
        {
            return null;
        }

        public virtual bool HasValidSearchValue()
        {
            return true;
        }
    }
}
