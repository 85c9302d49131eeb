/*
 * Provides a grid column that stores its simple text cell values on each row, and the input object
 * that carries its column definition. ConvertImpl reuses the row's cell whose Column is this
 * column, or creates one through the aggregate service and appends it, so later conversions of
 * that row return the same cell. The column header is the empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorInitialsColumnViewModel : AbstractColumnViewModel, ICreatorInitialsColumnViewModel
	{
		public CreatorInitialsColumnViewModel(ICreatorInitialsColumnViewModelAggregateService ioc, CreatorInitialsColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            // Render is a WPF DispatcherPriority level, stored in the base class's
            // DispatcherPriority property.
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // Example: with an empty CellValue list, the first call creates cell A and adds
                // it; the next call finds A.
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly ICreatorInitialsColumnViewModelAggregateService _ioc;
        private readonly CreatorInitialsColumnViewModelInput _input;
        #endregion
    }
    internal class CreatorInitialsColumnViewModelInput
    {
        public CreatorInitialsColumnViewModelInput(CreatorInitialsColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public CreatorInitialsColumnDefinition ColumnDefinition { get; }
    }
}
