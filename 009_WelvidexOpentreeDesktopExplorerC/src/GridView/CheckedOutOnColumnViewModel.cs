/*
 * Builds the Checked Out On grid column, whose rows are shown as simple text cells.
 * CheckedOutOnColumnViewModelInput carries the column definition, from which the view model takes
 * its Width. ConvertImpl takes a row wrapper and looks in the row's CellValue list for a simple
 * text cell owned by this column. If none is there, it creates one with the aggregate service and
 * adds it to the row, and that cell is returned again when the same row is converted later.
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
    /// Represents checked out on column properties.
    /// </summary>
    internal class CheckedOutOnColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CheckedOutOnColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutOnColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CheckedOutOnColumnViewModelInput(CheckedOutOnColumnDefinition columnDefinition)
        {
            // Null is refused, so the definition is always present for the constructor's Width
            // read.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents checked out on column view model.
    /// </summary>
    [IocType]
    internal class CheckedOutOnColumnViewModel : AbstractColumnViewModel, ICheckedOutOnColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // Receives the translated header through the ref argument. Its final content,
                // whatever the translator left, is what the getter returns.
                string checkedOutOn = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Checked Out On", "C266", (long)TranslatorId.CommandLine,
                    ref checkedOutOn);
                return checkedOutOn;
            }
        }
        /// <summary>
        /// Holds the CreateCellValue factory that ConvertImpl calls for rows without a cell.
        /// </summary>
        private readonly ICheckedOutOnColumnViewModelAggregateService _ioc;
        private readonly CheckedOutOnColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutOnColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CheckedOutOnColumnViewModel(ICheckedOutOnColumnViewModelAggregateService ioc, CheckedOutOnColumnViewModelInput input)
        {
            // Validation happens before the Width line, which would otherwise dereference a null
            // input.
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a DataWrapper of a row item throws InvalidCastException. Null
            // passes the cast and throws at Data.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // The Column check picks this column's cell from among simple text cells that other
            // columns may have stored on the same row.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // The created cell is appended to the row so that the lookup above returns it on
                // the next conversion. For example, the first render of row B creates the cell,
                // and scrolling back to B reuses it.
                dateCellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
