using System.Linq;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents coordinator column properties.
    /// </summary>
    internal class CoordinatorColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CoordinatorColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinatorColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CoordinatorColumnViewModelInput(CoordinatorColumnDefinition columnDefinition)
        {
            // The definition is required, because Width and ColumnDefinition read from it.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents coordinator column view model.
    /// </summary>
    [IocType]
    internal class CoordinatorColumnViewModel : AbstractColumnViewModel, ICoordinatorColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName => string.Empty;

        private readonly ICoordinatorColumnViewModelAggregateService _ioc;
        private readonly CoordinatorColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinatorColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CoordinatorColumnViewModel(ICoordinatorColumnViewModelAggregateService ioc, CoordinatorColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            // The width is copied from the definition at construction only.
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast requires a row DataWrapper, and Data must be non-null because CellValue is
            // read directly.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // The existing text cell is matched by reference to this column instance.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // CreateCellValue is a factory delegate invoked here. The new cell is stored in
                // the row's list, so the factory runs at most once per row for this column.
                dateCellValue = _ioc.CreateCellValue.Invoke(new SimpleTextCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
