using System.Linq;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents checked out by user id column properties.
    /// </summary>
    internal class CheckedOutByUserIdColumnViewModelInput
    {
        /// <summary>
        /// Gets column definition.
        /// </summary>
        public CheckedOutByUserIdColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutByUserIdColumnViewModelInput"/> class.
        /// </summary>
        /// <param name="columnDefinition">Column definition.</param>
        public CheckedOutByUserIdColumnViewModelInput(CheckedOutByUserIdColumnDefinition columnDefinition)
        {
            // The definition is required. It is the only source of this column's width and
            // definition.
            ColumnDefinition = columnDefinition ?? throw new System.ArgumentNullException(nameof(columnDefinition));
        }
    }

    /// <summary>
    /// Represents checked out by user id column view model.
    /// </summary>
    [IocType]
    internal class CheckedOutByUserIdColumnViewModel : AbstractColumnViewModel, ICheckedOutByUserIdColumnViewModel
    {
        /// <inheritdoc/>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <inheritdoc/>
        public string DisplayName
        {
            get
            {
                // This column has no header text. DisplayName is always empty.
                return string.Empty;
            }
        }

        private readonly ICheckedOutByUserIdColumnViewModelAggregateService _ioc;
        private readonly CheckedOutByUserIdColumnViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedOutByUserIdColumnViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Aggregate service.</param>
        /// <param name="input">Initialization input parameters.</param>
        public CheckedOutByUserIdColumnViewModel(ICheckedOutByUserIdColumnViewModelAggregateService ioc, CheckedOutByUserIdColumnViewModelInput input)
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
            // The cast throws for any value that is not a row DataWrapper. Data is dereferenced
            // without a check, so it must already be loaded.
            var itemWrapper = (DataWrapper<IRowItemViewModel>)value!;
            // Only text cells created by this very column instance match, because the comparison
            // is by reference.
            var dateCellValue = itemWrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (dateCellValue == null)
            {
                // The first conversion builds a text cell and adds it to the row's list. Every
                // later conversion returns that same cell.
                dateCellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, itemWrapper));
                itemWrapper.Data.CellValue.Add(dateCellValue);
            }
            
            return dateCellValue;
        }
    }
}
