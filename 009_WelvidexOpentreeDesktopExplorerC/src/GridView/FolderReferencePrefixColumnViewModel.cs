/*
 * Supplies a grid column with an empty header whose cells are simple text cell values cached per
 * row. The constructor copies the width from the folder reference prefix definition in the input.
 * ConvertImpl treats the bound value as a wrapped row and returns the text cell already bound to
 * this column. Otherwise it creates that cell through the aggregate service and appends it to the
 * row.
 */
using System;
using System.Globalization;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [IocType(IocTypeScope.SingleInstance, Resolve = IocTypeResolve.AutoResolve)]
    internal class FolderReferencePrefixColumnViewModel : AbstractColumnViewModel, IFolderReferencePrefixColumnViewModel
    {
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;


        public FolderReferencePrefixColumnViewModel(
            IFolderReferencePrefixColumnViewModelAggregateService ioc,
            FolderReferencePrefixColumnViewModelInput input)

        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
        }

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws InvalidCastException if the bound value is any other type.
            var wrapper = (DataWrapper<IRowItemViewModel>) value;
            // Matched by reference to this column, so prefix and reference prefix
            // cells stay apart.
            var cell = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (cell == null)
            {
                cell = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Keeping the cell on the row avoids building a new one on every conversion of
                // that row.
                wrapper.Data.CellValue.Add(cell);
            }
            return cell;
        }

        private readonly IFolderReferencePrefixColumnViewModelAggregateService _ioc;
        private readonly FolderReferencePrefixColumnViewModelInput _input;
    }
}
