/*
 * Provides a grid column that keeps its simple text cell values on each row, and the input object
 * that carries its column definition. ConvertImpl receives a wrapped row and returns the cell for
 * this column, creating it through the aggregate service the first time it is missing. The header
 * text is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorSurnameColumnViewModel : AbstractColumnViewModel, ICreatorSurnameColumnViewModel
	{
		public CreatorSurnameColumnViewModel(ICreatorSurnameColumnViewModelAggregateService ioc, CreatorSurnameColumnViewModelInput input)
		{
			// Both arguments are checked before _input is dereferenced on the next lines, so a
			// null input fails with ArgumentNullException rather than a NullReferenceException.
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            // The row's list can hold cells of other types and other columns; the type filter and
            // the Column check pick out this column's text cell.
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                // The cell is attached to the row, so a later lookup for this column
                // finds it.
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly ICreatorSurnameColumnViewModelAggregateService _ioc;
        private readonly CreatorSurnameColumnViewModelInput _input;
        #endregion
    }
    internal class CreatorSurnameColumnViewModelInput
    {
        public CreatorSurnameColumnViewModelInput(CreatorSurnameColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public CreatorSurnameColumnDefinition ColumnDefinition { get; }
    }
}
