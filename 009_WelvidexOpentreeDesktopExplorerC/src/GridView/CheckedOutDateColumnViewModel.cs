/*
 * Builds the Checked Out Date grid column and the date cell it shows for each row.
 * CheckedOutDateColumnViewModelInput carries the column definition, from which the view model
 * takes its Width and which it exposes as ColumnDefinition. For each row wrapper the grid
 * converts, ConvertImpl returns the row's date cell for this column. If the row has none yet, it
 * creates one via the aggregate service and appends it to the row's CellValue list, so one cell is
 * made per row and then reused.
 */
using System.Linq;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents checked out date column properties.
    /// </summary>
    internal class CheckedOutDateColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CheckedOutDateColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutDateColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CheckedOutDateColumnViewModelInput(CheckedOutDateColumnDefinition columnDefinition)
        {
            // A null definition fails here, before the view model reads its Width.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents checked out date column view model.
    /// </summary>
    [IocType]
    internal class CheckedOutDateColumnViewModel : AbstractColumnViewModel, ICheckedOutDateColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // The translator writes the header text into this variable through ref, and the
                // property returns it unchanged. Each read of DisplayName repeats the lookup.
                string checkedOutDate = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Checked Out Date", "C265", (long)TranslatorId.CommandLine,
                    ref checkedOutDate);
                return checkedOutDate;
            }
        }
        /// <summary>
        /// Source of CreateCellValue, which builds date cells from a DateCellValueInput.
        /// </summary>
        private readonly ICheckedOutDateColumnViewModelAggregateService _ioc;
        private readonly CheckedOutDateColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutDateColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CheckedOutDateColumnViewModel(ICheckedOutDateColumnViewModelAggregateService ioc, CheckedOutDateColumnViewModelInput input)
        {
            // Checked in this order so that a null input is reported by name before the Width
            // read.
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value has to be a DataWrapper of a row item, or the cast throws. A null value
            // fails when Data is accessed.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // Only date cells whose Column is this instance count, so date cells of other date
            // columns on the row are ignored.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // Storing the new cell on the row makes it the cell found by the lookup above on
                // every later conversion of that row. Without the Add, each conversion would build
                // a fresh cell.
                dateCellValue = _ioc.CreateCellValue(new DateCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
