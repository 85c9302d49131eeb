/*
 * Wraps the column cells of a set row for the grid, together with its instance, folder and row
 * ids.
 */
using System;
using System.Collections.Generic;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class SetRowItemViewModelInput 
    {
        /// <summary>
        /// InstanceId and FolderId stay settable, and the view model reads them through on each
        /// access, so later changes show there; Id is fixed.
        /// </summary>
        public long InstanceId { get; set; }
        public long FolderId { get; set; }
        public long Id { get; }
        public IList<RowSubitemDto> Values { get; }

        public SetRowItemViewModelInput(long instanceId, long folderId, long id, IList<RowSubitemDto> values)
        {
            InstanceId = instanceId;
            FolderId = folderId;
            Id = id;
            Values = values ?? throw new ArgumentNullException(nameof(values));
        }
    }

    /// <summary>
    /// It's a representation of Column (could be one or more).
    /// </summary>
    [IocType]
    internal class SetRowItemViewModel : AbstractViewModel, 
                                         ISetRowItemViewModel
    {
        private readonly SetRowItemViewModelInput _input;

        public long InstanceId => _input.InstanceId;

        public long FolderId => _input.FolderId;

        public long Id { get; set; }

        public IList<ICellValue> CellValue { get; } = new List<ICellValue>();

        /// <summary>
        /// Returns the input's list itself, not a copy.
        /// </summary>
        public IList<RowSubitemDto> ColumnData => _input.Values;

        public SetRowItemViewModel(SetRowItemViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Id is copied once; later writes to the view model's Id leave the input unchanged.
            Id = _input.Id;
        }
    }
}
