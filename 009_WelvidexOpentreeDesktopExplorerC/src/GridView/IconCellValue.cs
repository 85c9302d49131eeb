/*
 * Picks the icon model for a grid row from the kind of row it is, once, in the constructor.
 * Document rows get a DocumentIcon carrying the file extension read from this column's entry.
 * Instance, folder and set rows get an InstanceIcon, FolderIcon or SetIcon with their flags left
 * false. A row of none of these kinds, or a wrapper with no data yet, leaves Value unset.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    #region View Models

    public class DocumentIcon
    {
        //Properties

        public string Extension { get; set; }
    }

    public class FolderIcon
    {
        //Properties

        public bool Hidden { get; set; }
    }

    public class InstanceIcon
    {
        //Properties

        public bool Connected { get; set; }
    }

    public class SetIcon
    {
    }

    #endregion

    public class IconCelllValueInput
    {
        //Constructors

        public IconCelllValueInput(IGridColumnViewModel column, DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            RowItemWrapper = rowItemWrapper ?? throw new ArgumentNullException(nameof(rowItemWrapper));
        }

        //Properties

        public IGridColumnViewModel Column { get; }

        public DataWrapper<IRowItemViewModel> RowItemWrapper { get; }
    }

    [IocType]
    internal class IconCellValue : AbstractCellValue, IIconCellValue
    {
        //Fields

        private readonly IIconCellValueAggregateService _ioc;
        private readonly IconCelllValueInput _input;
        private readonly PropertyChangedEventHandler _dataLoaded;

        //Constructors

        public IconCellValue(IIconCellValueAggregateService ioc, IconCelllValueInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Column = _input.Column;
            IRowItemViewModel rowItem = _input.RowItemWrapper.Data;

            // The document check runs first, so a row that also implements one of the other
            // interfaces still gets a DocumentIcon.
            if (rowItem is IDocumentRowItemViewModel)
            {
                // Path.GetExtension keeps the dot, e.g. "report.pdf" gives ".pdf"; a name without
                // an extension gives an empty string, and no matching entry also falls back to an
                // empty string.
                var extension = _input.RowItemWrapper.Data.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => Path.GetExtension(i.Value)).FirstOrDefault() ?? String.Empty;
                Value = new DocumentIcon { Extension = extension };
            }
            else
            {
                if (rowItem is IInstanceRowItemViewModel)
                {
                    Value = new InstanceIcon();
                }
                else if (rowItem is IFolderRowItemViewModel)
                {
                    Value = new FolderIcon();
                }
                else if (rowItem is ISetRowItemViewModel)
                {
                    Value = new SetIcon();
                }
            }
        }
    }
}
