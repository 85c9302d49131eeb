/*
 * Holds the Intent column: an input type carrying its typed definition, and a view model that
 * reads width and definition from that input and hands out one simple-text cell value per row.
 * ConvertImpl searches the row's cell-value list for a value belonging to this column and, on a
 * miss, builds one through the aggregate service and appends it, so the same object comes back on
 * later calls for that row.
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
    /// <summary>
    /// Wraps the typed definition so the view model's constructor can receive it as a single
    /// object; a null definition is rejected here with ArgumentNullException.
    /// </summary>
    internal class IntentColumnViewModelInput
    {
        public IntentColumnDefinition ColumnDefinition { get; }

        public IntentColumnViewModelInput(IntentColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class IntentColumnViewModel : AbstractColumnViewModel, IIntentColumnViewModel
    {
        #region Fields

        private readonly IIntentColumnViewModelAggregateService _ioc;
        private readonly IntentColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                string translatedString = null;
                // Nothing here is cached, so every read of DisplayName performs the translation
                // again; if translatedString stays null, the getter returns null.
                StringTranslatorCs.StaticTranslateStringFromMdb("Intent", "C276", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public IntentColumnViewModel(IIntentColumnViewModelAggregateService ioc, IntentColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Cell values are matched by reference to this column, so two columns never share a cell
        /// value.
        /// </summary>
        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes this cast but then throws NullReferenceException on
            // wrapper.Data.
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
