/*
 * Builds the Context grid column, which displays each row as a simple text cell.
 * ContextColumnViewModelInput holds the column definition; the view model exposes it and copies
 * its Width at construction. ConvertImpl maps a row wrapper to the simple text cell this column
 * owns on that row. On first use it creates the cell through the aggregate service and adds it to
 * the row's CellValue list, so repeated conversions return the same cell.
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
    /// Represents context column properties.
    /// </summary>
    internal class ContextColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public ContextColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public ContextColumnViewModelInput(ContextColumnDefinition columnDefinition)
        {
            // Ensures ColumnDefinition is non-null for the Width read that follows in the view
            // model.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents context column view model.
    /// </summary>
    [IocType]
    internal class ContextColumnViewModel : AbstractColumnViewModel, IContextColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // Set through ref by the translator; the getter returns it and runs the lookup
                // again each time.
                string context = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Context", "C267", (long)TranslatorId.CommandLine,
                    ref context);
                return context;
            }
        }
        /// <summary>
        /// Factory source for the simple text cells ConvertImpl adds to rows.
        /// </summary>
        private readonly IContextColumnViewModelAggregateService _ioc;
        private readonly ContextColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public ContextColumnViewModel(IContextColumnViewModelAggregateService ioc, ContextColumnViewModelInput input)
        {
            // Both arguments are validated before the input is dereferenced for Width.
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        /// <inheritdoc/>
        public override object ConvertImpl(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a DataWrapper of a row item; other types throw, and null
            // throws at Data.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // Restricting the match to this column avoids returning a simple text cell that
            // belongs to another column on the row.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // Added to the row so this cell, not a new one, is found on the next conversion of
                // the row.
                dateCellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }

            return dateCellValue;
        }
    }
}
