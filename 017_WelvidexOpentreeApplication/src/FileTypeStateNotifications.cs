/*
 * Defines serializable INotification messages for file type changes within a drawer type:
 * creation, deletion, description update, extensions added and removed, and rename. Each carries
 * ids, names and UserDisplayName as settable data, plus a fixed Action label and a Context
 * sentence built from the properties each time it is read.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	[System.Serializable]
	public class FileTypeCreatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		public string Action => "New File Type";
		public string Context => $"{FileTypeName} added to {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class FileTypeDeletedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		/// <summary>
		/// No list in this file has an initializer, so TemplateIds and IntentIds stay null unless
		/// the sender assigns them.
		/// </summary>
		public System.Collections.Generic.List<System.Guid> TemplateIds { get; set; }
		public System.Collections.Generic.List<System.Guid> IntentIds { get; set; }
		public string Action => "File Type Deleted";
		public string Context => $"{FileTypeName} removed from {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class FileTypeDescriptionUpdatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		public string Description { get; set; }
		public string Action => "File Type Description Updated";
		/// <summary>
		/// Context uses only FileTypeName; this class carries no DrawerTypeName.
		/// </summary>
		public string Context => $"{FileTypeName} Description Updated";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class FileTypeExtensionsAddedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		public System.Collections.Generic.List<string> Extensions { get; set; }
		public string Action => "File Type Extensions Added";
		/// <summary>
		/// Context reads Extensions.Count, so Extensions must be assigned before Context is read,
		/// or a NullReferenceException is thrown; three entries with FileTypeName "Drawings" give
		/// "3 extensions added to Drawings".
		/// </summary>
		public string Context => $"{Extensions.Count} extensions added to {FileTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class FileTypeExtensionsRemovedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		public System.Collections.Generic.List<string> Extensions { get; set; }
		public string Action => "File Type Extensions Removed";
		/// <summary>
		/// Same rule as the added notification, and duplicates count separately: a list holding
		/// ".pdf" twice reports 2.
		/// </summary>
		public string Context => $"{Extensions.Count} extensions removed from {FileTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class FileTypeRenamedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid FileTypeId { get; set; }
		public string FileTypeName { get; set; }
		public string FileTypePreviousName { get; set; }
		public string Action => "File Type Renamed ";
		/// <summary>
		/// Previous name "Sheets" and current name "Drawings" give "Sheets renamed to Drawings".
		/// </summary>
		public string Context => $"{FileTypePreviousName} renamed to {FileTypeName}";
		public string UserDisplayName { get; set; }
	}
}
