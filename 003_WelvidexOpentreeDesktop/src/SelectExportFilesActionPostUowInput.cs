/*
 * Holds everything the export files post request needs: the action, one task item, the connection,
 * the three export flags, the column display name map and a cancellation token. The constructor
 * null-checks only the action, item and connection. The flags, map and token are stored as given.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    internal class SelectExportFilesActionPostUowInput
   {
       public ActionInformation ActionInformation { get; }

       public ActionTaskItem Item { get; }

       public IClusterModel Connection { get; }
        
       public bool ExportNative { get; }
        
       public bool ExportAttached { get; }
        
       public bool ExportCurrentView { get; }

       /// <summary>
       /// Not null-checked, and this holds the caller's dictionary reference rather than a copy.
       /// The post unit of work reads it only when ExportCurrentView is true, so a null value is
       /// never read when that flag is false.
       /// </summary>
       public Dictionary<ColumnDefinition, string> ColumnDisplayNames { get; }

       public CancellationToken CancellationToken { get; }

       public SelectExportFilesActionPostUowInput(ActionInformation actionInformation,
                                                  ActionTaskItem item, 
                                                  bool exportNative,
                                                  bool exportAttached,
                                                  bool exportCurrentView,
                                                  Dictionary<ColumnDefinition,string> columnDisplayNames,
                                                  IClusterModel connection, 
                                                  CancellationToken cancellationToken)
       {
           ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
           Item = item ?? throw new ArgumentNullException(nameof(item));
           Connection = connection ?? throw new ArgumentNullException(nameof(connection));

           ExportNative = exportNative;
           ExportAttached = exportAttached;
           ExportCurrentView = exportCurrentView;
           ColumnDisplayNames = columnDisplayNames;

           CancellationToken = cancellationToken;
       }
   }
}
