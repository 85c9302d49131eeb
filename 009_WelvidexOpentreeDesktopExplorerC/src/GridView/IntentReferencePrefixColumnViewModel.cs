/*
 * Backs the Intent Reference Prefix grid column. The input class holds the typed definition and
 * rejects null. The view model stores that input and the aggregate service, copies the
 * definition's width, and leaves the header name empty. ConvertImpl turns a row wrapper into this
 * column's simple-text cell value, reusing the one already in the row's cell-value list or
 * creating and appending a new one.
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
    internal class IntentReferencePrefixColumnViewModelInput
    {
        public IntentReferencePrefixColumnDefinition ColumnDefinition { get; }

        public IntentReferencePrefixColumnViewModelInput(IntentReferencePrefixColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class IntentReferencePrefixColumnViewModel : AbstractColumnViewModel, IIntentReferencePrefixColumnViewModel
    {
        #region Fields

        private readonly IIntentReferencePrefixColumnViewModelAggregateService _ioc;
        private readonly IntentReferencePrefixColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The typed IntentReferencePrefixColumnDefinition is handed out as the base
        /// ColumnDefinition and is read through the input on every access.
        /// </summary>
        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        public string DisplayName => string.Empty;

        #endregion Properties

        #region Constructors

        public IntentReferencePrefixColumnViewModel(IIntentReferencePrefixColumnViewModelAggregateService ioc, IntentReferencePrefixColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of any other type throws InvalidCastException at this cast; a null one fails
            // on wrapper.Data.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            // A value is created only when the search finds none; otherwise the existing entry is
            // returned unchanged.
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
