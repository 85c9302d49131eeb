/*
 * Supplies a grid column with a translated header and one cell value per row, created on demand.
 * ConvertImpl takes a row wrapper, looks through that row's cell-value list for a simple-text
 * value tied to this column, and, when none is there, has the aggregate service build one and adds
 * it to the list. The row's list is the shared state that lets later calls return the same cell
 * value.
 */
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using Welvidex.Bim.Tools.Managed;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [IocType]
    internal class InstanceIdColumnViewModel : AbstractColumnViewModel, IInstanceIdColumnViewModel
    {
        #region Fields

        private readonly IInstanceIdColumnViewModelAggregateService _ioc;
        private readonly InstanceIdColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                // The English text is passed along with the key; the translated result comes back
                // through the ref parameter.
                string translatedString = null;
                // The lookup runs on every read of DisplayName, since nothing is cached.
                StringTranslatorCs.StaticTranslateStringFromMdb("Instance ID", "C275", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public InstanceIdColumnViewModel(IInstanceIdColumnViewModelAggregateService ioc, InstanceIdColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Width is copied from the definition once, here, while ColumnDefinition is read
            // through the input on each access.
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a DataWrapper<IRowItemViewModel> throws InvalidCastException
            // at this cast.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            if (cellValue == null)
            {
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                wrapper.Data.CellValue.Add(cellValue);
            }

            return cellValue;
        }

        #endregion Methods
    }
}
