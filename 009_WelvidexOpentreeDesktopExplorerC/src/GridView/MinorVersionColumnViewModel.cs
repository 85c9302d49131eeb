/*
 * Backs the minor-version grid column with two types: an input object holding the typed
 * definition, and a view model with an empty header whose cells are simple-text values created
 * lazily per row. ConvertImpl checks the row's cell-value list for an entry owned by this column.
 * If there is none, it asks the aggregate service for a new one and adds it, so the row keeps it
 * for later calls.
 */
using Welvidex.Opentree.Desktop.Common;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using Welvidex.Bim.Tools.Managed;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class MinorVersionColumnViewModelInput
    {
        public MinorVersionColumnDefinition ColumnDefinition { get; }

        public MinorVersionColumnViewModelInput(MinorVersionColumnDefinition columnDefinition)
        {
            // Rejects a null definition, the only check this input performs.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class MinorVersionColumnViewModel : AbstractColumnViewModel, IMinorVersionColumnViewModel
    {
        #region Fields

        private readonly IMinorVersionColumnViewModelAggregateService _ioc;
        private readonly MinorVersionColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;

        #endregion Properties

        #region Constructors

        public MinorVersionColumnViewModel(IMinorVersionColumnViewModelAggregateService ioc, MinorVersionColumnViewModelInput input)
        {
            // Dependencies are checked in order, so when both are null the exception names ioc.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var wrapper = (DataWrapper<IRowItemViewModel>)value;
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            // Null here means no simple-text value for this column exists in the row yet.
            if (cellValue == null)
            {
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                wrapper.Data.CellValue.Add(cellValue);
            }

            return cellValue;
        }

        #endregion Methods
    }
}
