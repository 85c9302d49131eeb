using System;
using System.Globalization;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Registered as a single instance, so one column object serves every row; per-row state lives
    /// in the row's CellValue list, not here.
    /// </summary>
    [IocType(IocTypeScope.SingleInstance, Resolve = IocTypeResolve.AutoResolve)]
    internal class EditorInitialsColumnViewModel : AbstractColumnViewModel, IEditorInitialsColumnViewModel
    {
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;


        public EditorInitialsColumnViewModel(
            IEditorInitialsColumnViewModelAggregateService ioc,
            EditorInitialsColumnViewModelInput input)

        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
        }

        /// <summary>
        /// Returns the cell for this row and column, creating it on first use and caching it on the
        /// row so later conversions reuse the same cell.
        /// </summary>
        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var ww = (DataWrapper<IRowItemViewModel>) value;
            // Matched by reference to this column's definition, so a cell for another column of
            // the same cell type is never picked up.
            var cell = ww.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => ReferenceEquals(i.Column, ColumnDefinition)).FirstOrDefault();
            if (cell == null)
            {
                // The new cell is added to the row before returning, so a second call for the same
                // row finds it instead of creating a duplicate.
                cell = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, ww));
                ww.Data.CellValue.Add(cell);
            }
            return cell;
        }

        private readonly IEditorInitialsColumnViewModelAggregateService _ioc;
        private readonly EditorInitialsColumnViewModelInput _input;
    }
}
