/*
 * Wraps the column cells of a folder row for the grid, pairing them with the instance id and row
 * id given at creation.
 */
using System;
using System.Collections.Generic;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class FolderRowItemViewModelInput
    {
        public long InstanceId { get; set; }
        public long Id { get; }
        public IList<RowSubitemDto> Values { get; }

        /// <summary>
        /// A null cell list throws ArgumentNullException; an empty list is accepted.
        /// </summary>
        public FolderRowItemViewModelInput(long instanceId, long id, IList<RowSubitemDto> values)
        {
            Id = id;
            InstanceId = instanceId;

            Values = values ?? throw new ArgumentNullException(nameof(values));
        }
    }

    /// <summary>
    /// It's a representation of Column (could be one or more).
    /// </summary>
    [IocType]
    internal class FolderRowItemViewModel : AbstractViewModel, 
                                            IFolderRowItemViewModel
    {
        private readonly FolderRowItemViewModelInput _input;

        public long InstanceId => _input.InstanceId;

        public long Id { get; set; }

        public IList<ICellValue> CellValue { get; } = new List<ICellValue>();

        /// <summary>
        /// Returns the input's own list, so changes through it are seen by every holder of the same
        /// input.
        /// </summary>
        public IList<RowSubitemDto> ColumnData => _input.Values;

        public FolderRowItemViewModel(FolderRowItemViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Id is copied once, so later writes to Id leave the input alone; InstanceId instead
            // reads through to the input's settable property on each access.
            Id = _input.Id;
        }
    }
}
