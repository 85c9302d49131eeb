/*
 * Base contract for a criterion's value editor. It carries a display value, a back-reference to
 * its container and a validity check.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface ICriteriaItemViewModel : IViewModel
    {
        IViewModel DisplayValue { get; set; }

        IViewModel GetDisplayValue();

        ICriteriaContainerViewModel CriteriaContainer { get; }

        bool HasValidSearchValue();
    }


    /// <summary>
    /// The generic form adds a typed Value and a picker dialog of the same type parameter, so the
    /// item's value and the picker's value share a type.
    /// </summary>
    public interface ICriteriaItemViewModel<TObjectType> : ICriteriaItemViewModel
    {
        TObjectType Value { get; set; }

        ICriteriaPicker<TObjectType> Dialog { get; }
    }
}
