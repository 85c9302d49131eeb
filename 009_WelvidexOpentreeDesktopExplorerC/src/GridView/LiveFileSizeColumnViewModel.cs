/*
 * Provides the file-size grid column. Its input carries a LiveFileSizeColumnDefinition. The view
 * model translates the header on each read, copies the width once, and through ConvertImpl maps a
 * row wrapper to an IFilesizeCellValue for this column. That value is looked up in the row's
 * cell-value list and, when absent, built by the aggregate service from a FilesizeCellValueInput
 * and appended, so later conversions for the row return it.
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
    internal class LiveFileSizeColumnViewModelInput
    {
        public LiveFileSizeColumnDefinition ColumnDefinition { get; }

        public LiveFileSizeColumnViewModelInput(LiveFileSizeColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
    [IocType]
    internal class LiveFileSizeColumnViewModel : AbstractColumnViewModel, ILiveFileSizeColumnViewModel
    {
        #region Fields

        /// <summary>
        /// Its only use is creating file-size cell values in ConvertImpl.
        /// </summary>
        private readonly IFilesizeColumnViewModelAggregateService _ioc;
        private readonly LiveFileSizeColumnViewModelInput _input;

        #endregion Fields

        #region Properties

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        #region localized strings
        public string DisplayName
        {
            get
            {
                string translatedString = null;
                // The English text and its key are passed on each read; the getter returns
                // whatever the call leaves in translatedString.
                StringTranslatorCs.StaticTranslateStringFromMdb("File Size", "C279", (long)TranslatorId.CommandLine, ref translatedString);
                return translatedString;
            }
        }
        #endregion

        #endregion Properties

        #region Constructors

        public LiveFileSizeColumnViewModel(IFilesizeColumnViewModelAggregateService ioc, LiveFileSizeColumnViewModelInput input)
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
            // The search is limited to IFilesizeCellValue entries, so cell values of other kinds
            // in the row are ignored; the result is null when none belongs to this column.
            var cellValue = wrapper.Data.CellValue.OfType<IFilesizeCellValue>()
                .Where(i => i.Column == this)
                .FirstOrDefault();

            if (cellValue == null)
            {
                cellValue = _ioc.CreateCellValue(new FilesizeCellValueInput(this, wrapper));
                wrapper.Data.CellValue.Add(cellValue);
            }

            return cellValue;
        }

        #endregion Methods
    }
}
