/*
 * Defines the Intent Prefix column, whose header text is always empty and whose cells are
 * simple-text values made once per row. The constructor takes the width from the definition.
 * ConvertImpl then looks in the row's cell-value list for this column's entry and, if it is
 * missing, creates one through the aggregate service and adds it to the list.
 */
using Welvidex.Opentree.Desktop.Common;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using Welvidex.Bim.Tools.Managed;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class IntentPrefixColumnViewModelInput
    {
        public IntentPrefixColumnDefinition ColumnDefinition { get; }

        public IntentPrefixColumnViewModelInput(IntentPrefixColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class IntentPrefixColumnViewModel : AbstractColumnViewModel, IIntentPrefixColumnViewModel
    {
        #region Fields

        private readonly IIntentPrefixColumnViewModelAggregateService _ioc;
        private readonly IntentPrefixColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// No translation is done for this column; the header name is always the empty string.
        /// </summary>
        public string DisplayName => string.Empty;

        #endregion Properties

        #region Constructors

        public IntentPrefixColumnViewModel(IIntentPrefixColumnViewModelAggregateService ioc, IntentPrefixColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            // Render is set here as this column's dispatcher priority, the same level every column
            // view model in these files uses.
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var wrapper = (DataWrapper<IRowItemViewModel>)value;
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            if (cellValue == null)
            {
                // The column and the row wrapper go into the input of the new value, and the value
                // is added to the row's list so the lookup above can see it on later calls.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                wrapper.Data.CellValue.Add(cellValue);
            }

            return cellValue;
        }

        #endregion Methods
    }
}
