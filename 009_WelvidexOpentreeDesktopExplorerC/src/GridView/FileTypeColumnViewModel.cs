/*
 * Supplies a grid column titled by a translated label whose cells are simple text cell values
 * stored on each row. The constructor copies the width from the file type definition held by the
 * input object. ConvertImpl looks up the row's text cell that belongs to this column. If there is
 * none, it creates one through the aggregate service and adds it to the row, so repeated
 * conversions share one cell.
 */
using System;
using System.Globalization;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [IocType(IocTypeScope.SingleInstance, Resolve = IocTypeResolve.AutoResolve)]
    internal class FileTypeColumnViewModel : AbstractColumnViewModel, IFileTypeColumnViewModel
    {
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName
        {
            get
            {
                string str = null;
                // The label comes back through the ref argument, and str stays null if the call
                // does not assign it. "File Type" and "C271" are passed as they stand.
                StringTranslatorCs.StaticTranslateStringFromMdb("File Type", "C271", (long)TranslatorId.CommandLine, ref str);
                return str;
            }
        }

        public FileTypeColumnViewModel(IFileTypeColumnViewModelAggregateService ioc, FileTypeColumnViewModelInput input)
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
            // Reference equality on this column keeps cells of different columns apart
            // even when their types match.
            var cell = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (cell == null)
            {
                cell = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Without this add, each conversion of the same row would build a fresh cell.
                wrapper.Data.CellValue.Add(cell);
            }
            return cell;
        }

        private readonly IFileTypeColumnViewModelAggregateService _ioc;
        private readonly FileTypeColumnViewModelInput _input;
    }
}
