using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Pairs a column definition with its display name in the UI language.
    /// </summary>
    public class ColumnDisplayName
    {
        /// <summary>
        /// Gets or sets the ColumnDefinition being provided with a localized display name.
        /// </summary>
        public ColumnDefinition ColumnDefinition { get; set; }

        /// <summary>
        /// Gets or sets the localized display name.
        /// </summary>
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Holds one enum value of any type with its localized name. Through IEnumDisplayName, mixed
    /// enum types can share one list.
    /// </summary>
    public class EnumDisplayName<EnumType> : IEnumDisplayName
    {
        public EnumType EnumValue { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// This request handles an update to the export-to-excel selection panel,
    /// and is supplied with display names (in the required language) of the
    /// column names and values.
    /// </summary>
    public class SelectExportFilesActionPostRequest
    {
        /// <summary>
        /// Gets a value indicating whether to export native files.
        /// </summary>
        public bool Native { get; set; }

        /// <summary>
        /// Gets a value indicating whether to export attached files.
        /// </summary>
        public bool Attached { get; set; }

        /// <summary>
        /// Gets or sets the ID of the current view.
        /// </summary>
        public Guid CurrentView { get; set; }

        /// <summary>
        /// Gets a lisf of column names in the current view, with display names in the
        /// language used by the UI.
        ///
        /// There should be one column per user-defined column in the current view, and
        /// no additional columns.
        /// </summary>
        public List<ColumnDisplayName> ColumnDisplayNames { get; set; }

        /// <summary>
        /// Gets a list of enumeration values being exported, and associated display names
        /// in the language being used by the UI.
        /// </summary>
        public List<IEnumDisplayName> EnumDisplayNames { get; set; }
    }
}
