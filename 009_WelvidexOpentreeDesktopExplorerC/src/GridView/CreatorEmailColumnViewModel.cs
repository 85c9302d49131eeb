/*
 * Supplies a grid column whose cells are simple text cell values stored on each row, together with
 * the input that wraps its column definition. ConvertImpl returns the row's cell for this column,
 * or builds one through the aggregate service and adds it to the row so the next conversion finds
 * it. The header text is always the empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorEmailColumnViewModel : AbstractColumnViewModel, ICreatorEmailColumnViewModel
	{
		public CreatorEmailColumnViewModel(ICreatorEmailColumnViewModelAggregateService ioc, CreatorEmailColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // Any value other than a DataWrapper<IRowItemViewModel> throws InvalidCastException
            // here, and a null value ends in a NullReferenceException once Data is read.
            var item = (DataWrapper<IRowItemViewModel>)value;
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly ICreatorEmailColumnViewModelAggregateService _ioc;
        private readonly CreatorEmailColumnViewModelInput _input;
        #endregion
    }
    internal class CreatorEmailColumnViewModelInput
    {
        public CreatorEmailColumnViewModelInput(CreatorEmailColumnDefinition columnDefinition)
        {
            // Rejecting null here keeps ColumnDefinition and the view model's Width read from
            // hitting a null definition.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public CreatorEmailColumnDefinition ColumnDefinition { get; }
    }
}
