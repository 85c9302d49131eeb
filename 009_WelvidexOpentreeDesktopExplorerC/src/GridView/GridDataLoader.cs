/*
 * Holds an ILoadData's item, count, refresh and selection callbacks plus a refresh-suspend flag as
 * plain settable properties, with no logic of its own; whoever creates it assigns them.
 */
using System;
using System.Collections;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;
using Serilog;
using Xceed.Wpf.DataGrid;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    class GridDataLoader : ILoadData
    {
        public Action<QueryItemsEventArgs> QueryItems { get; set; }
        public Action<QueryItemCountEventArgs> QueryItemCount { get; set; }
        public Action<bool> DataRefreshed { get; set; }
        public Action<IList, object[]> Select { get; set; }
        public bool SuspendRefresh { get; set; }
    }
}
