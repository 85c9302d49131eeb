/*
 * Supplies a fixed-width icon column with an empty header. Unlike the text columns, ConvertImpl
 * caches nothing on the row. Each call asks the aggregate service for a new icon cell value built
 * from this column and the wrapped row.
 */
using System;
using System.Globalization;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [IocType(IocTypeScope.SingleInstance, Resolve = IocTypeResolve.AutoResolve)]
    internal class IconColumnViewModel : AbstractColumnViewModel, IIconColumnViewModel
    {
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;

        public IconColumnViewModel(
            IIconColumnViewModelAggregateService ioc,
            IconColumnViewModelInput input)

        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The width is the constant 24, not a value read from the name column definition.
            Width = 24;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
        }

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws InvalidCastException for any other bound type, and every call yields
            // a new cell.
            return _ioc.CreateCellValue(new IconCelllValueInput(this, (DataWrapper<IRowItemViewModel>) value));
        }

        private readonly IIconColumnViewModelAggregateService _ioc;
        private readonly IconColumnViewModelInput _input;
    }
}
