/*
 * Carries which kind of grid row selection to perform, as a SelectGridRow value.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class SelectGridRowMessage
    {
        public SelectGridRow SelectType { get; }

        public SelectGridRowMessage(SelectGridRow selectType)
        {
            SelectType = selectType;
        }
    }
}
