/*
 * Provides the Intent Path grid column: its input object carries the typed definition, and the
 * view model exposes it as the base ColumnDefinition, takes its width and sets a render-level
 * dispatcher priority. ConvertImpl yields a per-row simple-text cell value. The row's cell-value
 * list acts as a cache searched by column: the first conversion for a row creates and stores the
 * value, and later ones find it there.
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
    internal class IntentPathColumnViewModelInput
    {
        public IntentPathColumnDefinition ColumnDefinition { get; }

        public IntentPathColumnViewModelInput(IntentPathColumnDefinition columnDefinition)
        {
            // Null is refused at construction, so ColumnDefinition on a built input is never null.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class IntentPathColumnViewModel : AbstractColumnViewModel, IIntentPathColumnViewModel
    {
        #region Fields

        /// <summary>
        /// Used in one place only: ConvertImpl calls its CreateCellValue when a row lacks this
        /// column's value.
        /// </summary>
        private readonly IIntentPathColumnViewModelAggregateService _ioc;
        private readonly IntentPathColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                string translatedString = null;
                StringTranslatorCs.StaticTranslateStringFromMdb("Intent Path", "C277", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public IntentPathColumnViewModel(IIntentPathColumnViewModelAggregateService ioc, IntentPathColumnViewModelInput input)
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
            var wrapper = (DataWrapper<IRowItemViewModel>)value;
            // OfType skips cell values of other kinds before the column test, so a row's list may
            // hold values of any type; FirstOrDefault returns null when no match exists.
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
