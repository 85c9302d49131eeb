/*
 * Provides a grid column that keeps one simple text cell value per row for itself, and the input
 * object that carries its column definition. ConvertImpl first searches the row's CellValue list.
 * Only when nothing matches does it ask the aggregate service for a new cell and append it to the
 * row, so repeated conversions of one row reuse a single cell. The header text is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorForenameColumnViewModel : AbstractColumnViewModel, ICreatorForenameColumnViewModel
	{
		public CreatorForenameColumnViewModel(ICreatorForenameColumnViewModelAggregateService ioc, CreatorForenameColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		/// <summary>
		/// The cast needs a DataWrapper&lt;IRowItemViewModel&gt;. The match compares Column
		/// with this column by reference.
		/// </summary>
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            // FirstOrDefault takes the first match, so if the list held two cells for this column
            // the later one would never be returned.
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        /// <summary>
        /// Returns the stored definition as its Application.ColumnDefinition base type.
        /// </summary>
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly ICreatorForenameColumnViewModelAggregateService _ioc;
        private readonly CreatorForenameColumnViewModelInput _input;
        #endregion
    }
    internal class CreatorForenameColumnViewModelInput
    {
        public CreatorForenameColumnViewModelInput(CreatorForenameColumnDefinition columnDefinition)
        {
            // A null definition fails here with ArgumentNullException.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public CreatorForenameColumnDefinition ColumnDefinition { get; }
    }
}
