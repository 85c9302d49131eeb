/*
 * Builds the Checked Out By grid column, which shows its rows as simple text cells.
 * CheckedOutByColumnViewModelInput holds the column definition; the view model takes its Width
 * from it and exposes it as ColumnDefinition. ConvertImpl receives a row wrapper, searches that
 * row's CellValue list for a simple text cell owned by this column, and creates and stores one
 * through the aggregate service when none exists. The stored cell is then returned on later
 * conversions of the same row.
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
    /// Represents checked out by column properties.
    /// </summary>
    internal class CheckedOutByColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CheckedOutByColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutByColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CheckedOutByColumnViewModelInput(CheckedOutByColumnDefinition columnDefinition)
        {
            // Rejecting null here guarantees ColumnDefinition is set for the Width read in the
            // view model constructor.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents checked out by column view model.
    /// </summary>
    [IocType]
    internal class CheckedOutByColumnViewModel : AbstractColumnViewModel, ICheckedOutByColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // Filled through the ref argument by the translator call below. The header text is
                // looked up again on each read of the property, not cached.
                string checkedOutBy = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Checked Out By", "C264", (long)TranslatorId.CommandLine,
                    ref checkedOutBy);
                return checkedOutBy;
            }
        }

        /// <summary>
        /// Provides CreateCellValue, the only way this column creates simple text cells.
        /// </summary>
        private readonly ICheckedOutByColumnViewModelAggregateService _ioc;
        private readonly CheckedOutByColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutByColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CheckedOutByColumnViewModel(ICheckedOutByColumnViewModelAggregateService ioc, CheckedOutByColumnViewModelInput input)
        {
            // The null checks must come before the Width line, which dereferences the input.
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws InvalidCastException unless the bound value is a DataWrapper of a row item. A
            // null value gets past the cast and fails at Data.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // Several columns can put simple text cells on the same row, so the Column comparison
            // selects only the cell owned by this instance.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // The new cell is added to the row so later conversions find it in the lookup
                // above instead of creating another. For example, rendering row A three times
                // yields one cell.
                dateCellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
