/*
 * Defines serializable INotification messages for changes to a drawer type and its dividers. Every
 * class pairs settable data with two computed properties: Action, a fixed label, and Context, a
 * sentence interpolated from the name properties each time it is read. All seven classes carry
 * DrawerTypeId and UserDisplayName.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Field-based serialization stores only the auto-property backing fields, since Action and
	/// Context have no field and are rebuilt whenever read.
	/// </summary>
	[System.Serializable]
	public class DrawerTypeDividerSavedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public System.Guid DividerId { get; set; }
        public string DividerName { get; set; }
        /// <summary>
        /// DateModified and SessionId are plain data; neither feeds Action nor Context.
        /// </summary>
        public System.DateTime DateModified { get; set; }
        public string SessionId { get; set; }
        public string Action => "Divider Saved";
        /// <summary>
        /// Example: DividerName "Cover" and DrawerTypeName "Contracts" give "Divider Cover changes
        /// saved on Contracts"; a null name interpolates as an empty string.
        /// </summary>
        public string Context => $"Divider {DividerName} changes saved on {DrawerTypeName}";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeDividerSharingChangedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public System.Guid DividerId { get; set; }
        public string DividerName { get; set; }
        public string Action => "Divider Sharing Changed";
        public string Context => $"Divider {DividerName} sharing changed on {DrawerTypeName} ";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeDividerUpdatedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public System.Guid DividerId { get; set; }
        public string DividerName { get; set; }
        /// <summary>
        /// Nothing here reads this flag, so Context is the same whether it is true or false.
        /// </summary>
        public bool UnsavedChanges { get; set; }
        public string Action => "Divider Updated";
        public string Context => $"Divider {DividerName} updated on {DrawerTypeName}";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeExportFileCreatedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string Action => "Drawer Type Export File Generated";
        public string Context => $"{DrawerTypeName} Export File Generated";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeExportFileDeletedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string Action => "Drawer Type Export File Deleted";
        public string Context => $"{DrawerTypeName} Export File Deleted";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeImportedNotification : INotification
	{
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string Action => "Drawer Type Imported";
        /// <summary>
        /// Context uses only the drawer type name, so importing "Contracts" reads "Contracts
        /// added".
        /// </summary>
        public string Context => $"{DrawerTypeName} added";
        public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class DrawerTypeRenamedNotification : INotification
    {
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string DrawerTypePreviousName { get; set; }
        public string Action => "Drawer Type Renamed";
        /// <summary>
        /// Previous name "Drafts" and current name "Contracts" give "Drafts renamed to Contracts".
        /// </summary>
        public string Context => $"{DrawerTypePreviousName} renamed to {DrawerTypeName}";
        public string UserDisplayName { get; set; }
	}
}
