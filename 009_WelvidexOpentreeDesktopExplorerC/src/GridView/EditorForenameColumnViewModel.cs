/*
 * Provides a grid column whose simple text cell values live on each row, and the input object that
 * carries its column definition. ConvertImpl returns the row's existing cell for this column or
 * builds one through the aggregate service and appends it, so the row keeps that cell for later
 * conversions. The header is the empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class EditorForenameColumnViewModel : AbstractColumnViewModel, IEditorForenameColumnViewModel
	{
		public EditorForenameColumnViewModel(IEditorForenameColumnViewModelAggregateService ioc, EditorForenameColumnViewModelInput input)
		{
			// Both arguments are checked before the constructor reads
			// _input.ColumnDefinition.Width, so a null input gives ArgumentNullException.
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // A value of another type throws InvalidCastException; a null value ends in a
            // NullReferenceException when Data is read.
            var item = (DataWrapper<IRowItemViewModel>)value;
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
        private readonly IEditorForenameColumnViewModelAggregateService _ioc;
        private readonly EditorForenameColumnViewModelInput _input;
        #endregion
    }
    internal class EditorForenameColumnViewModelInput
    {
        public EditorForenameColumnViewModelInput(EditorForenameColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public EditorForenameColumnDefinition ColumnDefinition { get; }
    }
}
