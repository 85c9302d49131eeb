/*
 * Maps one column definition to a list of grid column view models.
 */
using System.Collections.Generic;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
    public interface IColumnFactory
    {
        IList<IGridColumnViewModel> CreateColumn(ColumnDefinition columnDefinition);
    }
}
