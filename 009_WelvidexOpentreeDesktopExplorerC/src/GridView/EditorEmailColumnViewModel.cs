/*
 * Provides a grid column that stores a simple text cell value per row, and the input object that
 * carries its column definition. ConvertImpl looks for the row's cell for this column. If there is
 * none, it asks the aggregate service for one and adds it to the row, so later conversions reuse
 * it. The header text is always empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class EditorEmailColumnViewModel : AbstractColumnViewModel, IEditorEmailColumnViewModel
	{
		public EditorEmailColumnViewModel(IEditorEmailColumnViewModelAggregateService ioc, EditorEmailColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		/// <summary>
		/// The value must be a DataWrapper&lt;IRowItemViewModel&gt;, otherwise the cast throws. The
		/// match compares Column with this column.
		/// </summary>
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            // FirstOrDefault returns null when nothing matches, which drives the creation branch;
            // with two matches the first wins.
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // Example: the first call creates cell A and appends it; the second call finds A.
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly IEditorEmailColumnViewModelAggregateService _ioc;
        private readonly EditorEmailColumnViewModelInput _input;
        #endregion
    }
    internal class EditorEmailColumnViewModelInput
    {
        public EditorEmailColumnViewModelInput(EditorEmailColumnDefinition columnDefinition)
        {
            // Null is rejected, so the definition the view model reads through its input is not
            // null.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public EditorEmailColumnDefinition ColumnDefinition { get; }
    }
}
