/*
 * Reads numeric ids out of a row's cells by column type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal static class RowSubItemExtensions
    {
        public static long GetInstanceId(this IEnumerable<RowSubitemDto> rowItems)
        {
            // Single throws when the row has no instance id cell or more than one; the value is
            // parsed with invariant culture, so "1234" yields 1234.
            var instanceId = rowItems.Single(i => i.Column is InstanceIdColumnDefinition);

            return Convert.ToInt64(instanceId.Value, CultureInfo.InvariantCulture);
        }

        public static long GetParentFolderId(this IEnumerable<RowSubitemDto> rowItems)
        {
            // Same rule for the parent folder id cell: exactly one must exist.
            var parentFolderId = rowItems.Single(i => i.Column is ParentFolderIdColumnDefinition);

            return Convert.ToInt64(parentFolderId.Value, CultureInfo.InvariantCulture);
        }
    }
}
