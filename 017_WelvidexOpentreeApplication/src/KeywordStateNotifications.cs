/*
 * Defines serializable INotification messages for keyword creation, deletion, description update
 * and rename within a drawer type. Keyword ids here are strings, while DrawerTypeId stays a Guid.
 * Action is a fixed label, and Context is interpolated from the names on each read.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	[System.Serializable]
	public class KeywordCreatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public string KeywordId { get; set; }
		public string KeywordName { get; set; }
		public string Action => "New Keyword";
		public string Context => $"{KeywordName} added to {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class KeywordDeletedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public string KeywordId { get; set; }
		public string KeywordName { get; set; }

		/// <summary>
		/// The four id lists on the deletion message start empty, so a sender that fills only some
		/// of them still sends empty lists, not nulls, for the rest.
		/// </summary>
		public System.Collections.Generic.List<System.Guid> IntentIds { get; set; } = new System.Collections.Generic.List<System.Guid>();

		public System.Collections.Generic.List<System.Guid> TemplateIds { get; set; } = new System.Collections.Generic.List<System.Guid>();

		public System.Collections.Generic.List<System.Guid> WorkflowIds { get; set; } = new System.Collections.Generic.List<System.Guid>();

		public System.Collections.Generic.List<System.Guid> NumberingIds { get; set; } = new System.Collections.Generic.List<System.Guid>();
		public string Action => "Keyword Deleted";
		public string Context => $"{KeywordName} removed from {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class KeywordDescriptionUpdatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.String KeywordId { get; set; }
		public System.String KeywordName { get; set; }
		public System.String Description { get; set; }

		public System.String Action => "Keyword Description Updated";
		/// <summary>
		/// Context mentions only KeywordName; this message carries no DrawerTypeName.
		/// </summary>
		public System.String Context => $"{KeywordName} Description Updated";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class KeywordRenamedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.String KeywordId { get; set; }
		public System.String KeywordName { get; set; }
		public System.String KeywordPreviousName { get; set; }

		public System.String Action => "Keyword Renamed";
		/// <summary>
		/// Previous name "Rev" and current name "Revision" give "Rev renamed to Revision".
		/// </summary>
		public System.String Context => $"{KeywordPreviousName} renamed to {KeywordName}";
		public string UserDisplayName { get; set; }
	}

}
