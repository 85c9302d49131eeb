/*
 * Builds the Availability column of the explorer grid and the availability cell shown for each
 * row. AvailabilityColumnViewModelInput carries the column definition, which the view model
 * exposes as ColumnDefinition and reads once for its Width. When the grid converts a row wrapper,
 * ConvertImpl looks in that row's CellValue list for an availability cell tied to this column. If
 * there is none, it creates one through the aggregate service and adds it to the list, so later
 * conversions of the same row reuse it.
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
    /// Represents availability column properties.
    /// </summary>
    public class AvailabilityColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public AvailabilityColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AvailabilityColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public AvailabilityColumnViewModelInput(AvailabilityColumnDefinition columnDefinition)
        {
            // Null is rejected here, so the view model can read ColumnDefinition.Width without a
            // check.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents availability column view model.
    /// </summary>
    [IocType]
    internal class AvailabilityColumnViewModel : AbstractColumnViewModel, IAvailabilityColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // Starts null and is filled by the translator through the ref parameter. Whatever
                // it holds afterwards is returned, and the lookup runs again on every read of
                // DisplayName.
                string availability = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Availability", "C263", (long)TranslatorId.CommandLine,
                    ref availability);
                return availability;
            }
        }
        /// <summary>
        /// Supplies the factory that ConvertImpl uses to create missing availability cells.
        /// </summary>
        private readonly IAvailabilityColumnViewModelAggregateService _ioc;
        private readonly AvailabilityColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="AvailabilityColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public AvailabilityColumnViewModel(IAvailabilityColumnViewModelAggregateService ioc, AvailabilityColumnViewModelInput input)
        {
            // Both arguments are checked before Width is read, so a null input fails with
            // ArgumentNullException rather than a NullReferenceException on the Width line.
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a DataWrapper of a row item, and any other type throws
            // InvalidCastException. The null-forgiving operator only affects the compiler, so a
            // null value fails when Data is read.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // Matching on Column keeps this column's cell apart from availability cells that
            // belong to other columns of the same row.
            var statusCellValue = itemWrapper.Data.CellValue.OfType<IAvailabilityCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (statusCellValue == null)
            {
                // On the first conversion of a row, the cell is created and stored on the row. For
                // example, converting row A twice creates one cell on the first call, and the
                // second call finds it in the lookup above.
                statusCellValue = _ioc.CreateAvailabilityCellValue(new AvailabilityCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(statusCellValue);
            }

            return statusCellValue;
        }
    }
}
