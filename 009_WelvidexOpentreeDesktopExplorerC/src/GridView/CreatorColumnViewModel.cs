/*
 * Supplies a grid column whose cells are simple text cell values stored on each row. ConvertImpl
 * receives a wrapped row and looks in the row's CellValue list for the cell that belongs to this
 * column. On a miss it builds one through the aggregate service and adds it, so later conversions
 * for the same row return the same object. DisplayName asks the translator for the header text on
 * every read.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorColumnViewModel : AbstractColumnViewModel, ICreatorColumnViewModel
	{
		public CreatorColumnViewModel(ICreatorColumnViewModelAggregateService ioc, CreatorColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			// Width is taken from the column definition once, here; the view model does not read
			// the definition's width again.
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		/// <summary>
		/// Casts value directly, so anything other than a DataWrapper&lt;IRowItemViewModel&gt;
		/// throws InvalidCastException. The first text cell whose Column is this column
		/// wins.
		/// </summary>
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // Example: the first call for a row creates cell A and adds it; the second call
                // finds A and returns it.
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName 
        {
            get
            {
                // The text comes back through the ref parameter, and that is what is returned.
                string text = null;
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Creator", "C268", (long)Bim.Tools.Managed.TranslatorId.CommandLine, ref text);
                return text;
            }
        }
        #endregion
        #region Private members
        private readonly ICreatorColumnViewModelAggregateService _ioc;
        private readonly CreatorColumnViewModelInput _input;
        #endregion
    }
}
