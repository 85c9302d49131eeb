/*
 * Wraps the column cells of an instance row for the grid with the row id given at creation; unlike
 * the folder and document rows it carries no instance or folder id.
 */
using System;
using System.Collections.Generic;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class InstanceRowItemViewModelInput
    {
        public long Id { get; }
        public IList<RowSubitemDto> Values { get; }
        
        public InstanceRowItemViewModelInput(long id, IList<RowSubitemDto> values)
        {         
            Id = id;
            // A null cell list throws ArgumentNullException; an empty list is accepted.
            Values = values ?? throw new ArgumentNullException(nameof(values));
        }
    }

    /// <summary>
    /// It's a representation of Column (could be one or more).
    /// </summary>
    [IocType]
    internal class InstanceRowItemViewModel : AbstractViewModel,
                                              IInstanceRowItemViewModel
    {
        private readonly InstanceRowItemViewModelInput _input;

        public long Id { get; set; }

        public IList<ICellValue> CellValue { get; } = new List<ICellValue>();

        /// <summary>
        /// Exposes the input's own list, not a copy, so edits through it reach the input.
        /// </summary>
        public IList<RowSubitemDto> ColumnData => _input.Values;

        public InstanceRowItemViewModel(InstanceRowItemViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Id is copied once, so setting it later leaves the input's id unchanged.
            Id = _input.Id;
        }
    }
}
