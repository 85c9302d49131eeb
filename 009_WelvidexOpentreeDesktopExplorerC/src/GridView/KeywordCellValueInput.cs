/*
 * Carries the column and row wrapper a keyword cell is built from, rejecting null for either with
 * ArgumentNullException and exposing both as read-only properties.
 */
using System;


namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class KeywordCellValueInput
    {
        //Constructors

        public KeywordCellValueInput(IGridColumnViewModel colummn, Welvidex.Opentree.Desktop.Common.DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            Column = colummn ?? throw new ArgumentNullException(nameof(colummn));
            RowItemWrapper = rowItemWrapper ?? throw new ArgumentNullException(nameof(rowItemWrapper));
        }
        
        //Properties

        public IGridColumnViewModel Column { get; }

        public Welvidex.Opentree.Desktop.Common.DataWrapper<IRowItemViewModel> RowItemWrapper { get; }
    }
}
