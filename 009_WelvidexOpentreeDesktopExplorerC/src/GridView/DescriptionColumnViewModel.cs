/*
 * Supplies a grid column with a translated header. Each row gets a simple text cell value for this
 * column, created on first conversion through the aggregate service and kept on the row
 * afterwards. The input class carries the column definition.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class DescriptionColumnViewModel : AbstractColumnViewModel, IDescriptionViewModel
	{
		public DescriptionColumnViewModel(IDescriptionColumnViewModelAggregateService ioc, DescriptionColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		/// <summary>
		/// Looks up the existing text cell whose Column is this column. On a miss it creates one
		/// through the aggregate service and stores it.
		/// </summary>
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
            // On both paths the returned cell is the one now stored in the row's list.
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName 
        {
            get
            {
                // Translated on each read. The text is taken from the ref parameter.
                string text = null;
                // If the translator leaves the ref variable unassigned, null is returned as the
                // header.
                Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("Description", "C270", (long)Bim.Tools.Managed.TranslatorId.CommandLine, ref text);
                return text;
            }
        }
        #endregion
        #region Private members
        private readonly IDescriptionColumnViewModelAggregateService _ioc;
        private readonly DescriptionColumnViewModelInput _input;
        #endregion
    }
    public class DescriptionColumnViewModelInput
    {
        public DescriptionColumnViewModelInput(DescriptionColumnDefinition columnDefinition)
        {
            // The definition is fixed here: the property is get-only and null is rejected.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public DescriptionColumnDefinition ColumnDefinition { get; }
    }
}
