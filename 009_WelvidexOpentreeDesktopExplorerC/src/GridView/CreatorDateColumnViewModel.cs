/*
 * Supplies a grid column whose cells are date cell values stored on each row, and the input object
 * that hands it a column definition. ConvertImpl returns the row's date cell for this column. On a
 * miss it builds one through the aggregate service and adds it to the row, so the row keeps that
 * cell for this column from then on. DisplayName asks the translator for its header text on every
 * read.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class CreatorDateColumnViewModel : AbstractColumnViewModel, ICreatorDateColumnViewModel
	{
		public CreatorDateColumnViewModel(ICreatorDateColumnViewModelAggregateService ioc, CreatorDateColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            // Only IDateCellValue entries are searched; the Column check separates this column's
            // cell from other columns' cells in the same list.
            var excistingItem =  item.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                excistingItem = _ioc.CreateCellValue(new DateCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName 
        {
            get
            {
                string text = null;
                // If the call leaves the ref variable unassigned, the property returns null.
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Creator Date", "C269", (long)Bim.Tools.Managed.TranslatorId.CommandLine, ref text);
                return text;
            }
        }
        #endregion
        #region Private members
        private readonly ICreatorDateColumnViewModelAggregateService _ioc;
        private readonly CreatorDateColumnViewModelInput _input;
        #endregion
    }
    internal class CreatorDateColumnViewModelInput
    {
        public CreatorDateColumnViewModelInput(CreatorDateColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public CreatorDateColumnDefinition ColumnDefinition { get; }
    }
}
