/*
 * Wraps a parent-folder-id column definition in an input object and refuses a null definition at
 * construction.
 */
using Welvidex.Opentree.Desktop.Common;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    internal class ParentFolderIdColumnViewModelInput
    {
        public ParentFolderIdColumnDefinition ColumnDefinition { get; }

        public ParentFolderIdColumnViewModelInput(ParentFolderIdColumnDefinition columnDefinition)
        {
            // After construction ColumnDefinition is never null, since it has no setter and null
            // throws ArgumentNullException here.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }
    }
}
