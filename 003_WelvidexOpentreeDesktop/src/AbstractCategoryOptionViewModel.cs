/*
 * Abstract base for a settings category option: subclasses must supply the settings container view
 * model to open.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    public abstract class AbstractCategoryOptionViewModel : AbstractViewModel, ICategoryOptionViewModel
    {
        protected AbstractCategoryOptionViewModel()
        {
        }

        public abstract ISettingsContainerViewModel GetViewModel();
        /// <summary>
        /// Label and Description return null unless a subclass overrides them, because the get-only
        /// auto-properties are never assigned here.
        /// </summary>
        public virtual string Label { get; }
        public virtual string Description { get; }
        public virtual ICategoryViewModel Category { get; set; }
    }
}
