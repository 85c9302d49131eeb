namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.ComponentModel;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// This interface exposes the <see cref="SearchComparisionTypeViewModel" />.
    /// </summary>
    public interface ISearchComparisionTypeViewModel : IViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the search Mode.
        /// </summary>
        public System.Enum ModeEnum { get; set; }

        /// <summary>
        /// Gets the display view model.
        /// </summary>
        public IViewModel DisplayValue { get; }
    }
}
