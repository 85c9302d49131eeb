/*
 * Defines the name grid column, which gets a translated header and a width of at least 200. At
 * construction, the view model compares its built-in default with the definition's width and keeps
 * the larger. ConvertImpl then maps a row wrapper to this column's simple-text cell value, reusing
 * the one in the row's cell-value list or creating one through the aggregate service and appending
 * it.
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
    /// Unlike the other input classes in these files, this one is public.
    /// </summary>
    public class NameColumnViewModelInput
    {
        public NameColumnDefinition ColumnDefinition { get; }

        public NameColumnViewModelInput(NameColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class NameColumnViewModel : AbstractColumnViewModel, INameColumnViewModel
    {
        #region Fields

        private readonly NameColumnViewModelInput _input;
        private readonly INameColumnViewModelAggregateService _ioc;
        /// <summary>
        /// Set only in the constructor and read only to compute Width.
        /// </summary>
        private readonly int _defaultWidth;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                string translatedString = null;
                StringTranslatorCs.StaticTranslateStringFromMdb("Name", "C280", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public NameColumnViewModel(INameColumnViewModelAggregateService ioc, NameColumnViewModelInput input)
        {
            _defaultWidth = 200;
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Keeps the larger of 200 and the definition's width: a definition width of 150 gives
            // 200, 320 gives 320, and exactly 200 gives 200.
            Width = _defaultWidth > _input.ColumnDefinition.Width ? _defaultWidth : _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        #endregion Constructors

        #region Methods

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not a DataWrapper<IRowItemViewModel> throw InvalidCastException at
            // this cast.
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
