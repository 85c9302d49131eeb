/*
 * Message carrying a list of column view models. A null list is rejected at construction, while an
 * empty list is accepted.
 */
using System;
using System.Collections.Generic;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class ColumnsUpdateMessage
    {
        public List<IColumnViewModel> Columns { get; set; }

        public ColumnsUpdateMessage(List<IColumnViewModel> columns)
        {
            this.Columns = columns ?? throw new ArgumentNullException(nameof(columns));
        }
    }
}
