using System;
using System.Collections;
using Xceed.Wpf.DataGrid;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What feeds a grid its rows page by page: the owner sets the queries, the grid sets
    /// DataRefreshed and Select so the owner can refresh it and select rows in it.
    /// </summary>
    public interface ILoadData
    {
        Action<QueryItemsEventArgs> QueryItems { get; set; }

        Action<QueryItemCountEventArgs> QueryItemCount { get; set; }

        Action<bool> DataRefreshed { get; set; }

        Action<IList, object[]> Select { get; set; }

        bool SuspendRefresh { get; set; }
    }
}
