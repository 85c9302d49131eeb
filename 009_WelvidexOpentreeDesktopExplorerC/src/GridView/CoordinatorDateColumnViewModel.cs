using System.Linq;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents coordinator date column properties.
    /// </summary>
    internal class CoordinatorDateColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CoordinatorDateColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinatorDateColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CoordinatorDateColumnViewModelInput(CoordinatorDateColumnDefinition columnDefinition)
        {
            // A null definition is rejected at construction.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents coordinator date column view model.
    /// </summary>
    [IocType]
    internal class CoordinatorDateColumnViewModel : AbstractColumnViewModel, ICoordinatorDateColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName => string.Empty;

        private readonly ICoordinatorDateColumnViewModelAggregateService _ioc;
        private readonly CoordinatorDateColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinatorDateColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CoordinatorDateColumnViewModel(ICoordinatorDateColumnViewModelAggregateService ioc, CoordinatorDateColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            // Width is taken once from the definition.
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be the row's DataWrapper with loaded Data.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // This column reuses a date cell owned by this column instance, not a text cell.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // The date cell factory runs only when no cell exists yet. The result is added to
                // the row's list so later conversions return the same instance.
                dateCellValue = _ioc.CreateCellValue.Invoke(new DateCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
