namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Which rows SelectGridRowMessage selects.
    /// </summary>
    public enum SelectGridRow
    {
        SelectAll,
        Clear,

        /// <summary>
        /// Selects the rows that are not selected, and only those.
        /// </summary>
        Invert,
        SelectUnselected = Invert,
    }
}
