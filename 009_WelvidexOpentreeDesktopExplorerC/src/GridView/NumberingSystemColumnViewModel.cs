/*
 * Supplies the numbering-system grid column with a translated header and per-row simple-text
 * cells. The input object carries the typed definition. The view model exposes it as the base
 * ColumnDefinition and takes its width once. In ConvertImpl it resolves each row wrapper to a cell
 * value held in that row's cell-value list, asking the aggregate service for a new one only when
 * the list lacks it.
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
    /// Exists to pass the typed definition to the view model's constructor; a null definition
    /// throws ArgumentNullException here, before the view model is built.
    /// </summary>
    internal class NumberingSystemColumnViewModelInput
    {
        public NumberingSystemColumnDefinition ColumnDefinition { get; }

        public NumberingSystemColumnViewModelInput(NumberingSystemColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class NumberingSystemColumnViewModel : AbstractColumnViewModel, INumberingSystemColumnViewModel
    {
        #region Fields

        /// <summary>
        /// Used only by ConvertImpl to create a missing cell value.
        /// </summary>
        private readonly INumberingSystemColumnViewModelAggregateService _ioc;
        private readonly NumberingSystemColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                string translatedString = null;
                // Called on every read of DisplayName; the result is not stored, and a
                // translatedString left null is returned as null.
                StringTranslatorCs.StaticTranslateStringFromMdb("Numbering System", "C281", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public NumberingSystemColumnViewModel(INumberingSystemColumnViewModelAggregateService ioc, NumberingSystemColumnViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Width = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Cell values are matched by this column's reference; when none is found, one
        /// is created and added, so each row keeps a single value per column.
        /// </summary>
        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value not of type DataWrapper<IRowItemViewModel> throws InvalidCastException at
            // this cast, and a null value throws once wrapper.Data is read.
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
