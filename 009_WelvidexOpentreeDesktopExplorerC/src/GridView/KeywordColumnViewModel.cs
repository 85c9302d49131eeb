/*
 * Defines a keyword grid column whose header is the definition's own name rather than a translated
 * string. The view model reads width and name from its input's definition. ConvertImpl maps each
 * row wrapper to an IKeywordCellValue for this column, finding it in the row's cell-value list or
 * having the aggregate service build one and appending it there.
 */
using Welvidex.Opentree.Desktop.Common;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class KeywordColumnViewModelInput
    {
        public KeywordColumnDefinition ColumnDefinition { get; }

        /// <summary>
        /// The definition is null-checked here, so the view model's later reads of Width and Name
        /// never meet a null definition.
        /// </summary>
        public KeywordColumnViewModelInput(KeywordColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class KeywordColumnViewModel : AbstractColumnViewModel, IKeywordColumnViewModel
    {
        #region Fields

        private readonly IKeywordColumnViewModelAggregateService _ioc;
        private readonly KeywordColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        /// <summary>
        /// Read from the definition on each access with no translation, so the header follows
        /// whatever Name the definition holds.
        /// </summary>
        public string DisplayName => _input.ColumnDefinition.Name;
        #endregion

        #endregion Properties

        #region Constructors

        public KeywordColumnViewModel(IKeywordColumnViewModelAggregateService ioc, KeywordColumnViewModelInput input)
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
            // Only IKeywordCellValue entries are searched here, unlike the simple-text columns, so
            // a simple-text value in the same row never matches.
            var cellValue = wrapper.Data.CellValue.OfType<IKeywordCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            if (cellValue == null)
            {
                cellValue = _ioc.CreateCellValue(new KeywordCellValueInput(this, wrapper));
                wrapper.Data.CellValue.Add(cellValue);
            }

            return cellValue;
        }

        #endregion Methods
    }
}
