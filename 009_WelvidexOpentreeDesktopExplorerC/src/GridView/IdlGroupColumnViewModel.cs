/*
 * Supplies a grid column titled by a translated label whose cells are simple text cell values
 * stored per row. The constructor sets the width from the IDL group definition held in the input.
 * ConvertImpl finds the wrapped row's text cell whose column is this instance. If there is none,
 * it creates one through the aggregate service and adds it to the row's cell list, so each row's
 * cell for this column is built once by this path.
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
    internal class IdlGroupColumnViewModel : AbstractColumnViewModel, IIdlGroupColumnViewModel
    {
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName
        {
            get
            {
                string str = null;
                // The translated label arrives through the ref argument, and str remains null if
                // the call leaves it unset.
                StringTranslatorCs.StaticTranslateStringFromMdb("IDL", "C273", (long)TranslatorId.CommandLine, ref str);
                return str;
            }
        }

        public IdlGroupColumnViewModel(IIdlGroupColumnViewModelAggregateService ioc, IdlGroupColumnViewModelInput input)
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
            // Matched by reference to this column instance.
            var cell = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (cell == null)
            {
                cell = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Without this add, the lookup would miss on every call and a new cell would be
                // built each time.
                wrapper.Data.CellValue.Add(cell);
            }
            return cell;
        }

        private readonly IIdlGroupColumnViewModelAggregateService _ioc;
        private readonly IdlGroupColumnViewModelInput _input;
    }
}
