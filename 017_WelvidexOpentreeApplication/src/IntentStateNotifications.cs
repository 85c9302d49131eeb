/*
 * Defines serializable INotification messages for intents in a drawer type: created, deleted,
 * description updated and renamed. Each carries ids, names and UserDisplayName as settable data,
 * with a fixed Action label and a Context sentence rebuilt from the names on every read.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	[System.Serializable]
	public class IntentCreatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid IntentId { get; set; }
		public string IntentName { get; set; }
		public string Action => "Intent Created";
		/// <summary>
		/// Example: IntentName "Issue" and DrawerTypeName "Contracts" give "Issue added to
		/// Contracts"; an unset name leaves a blank in the sentence.
		/// </summary>
		public string Context => $"{IntentName} added to {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class IntentDeletedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid IntentId { get; set; }
		public string IntentName { get; set; }

		public string Action => "Intent Deleted";
		public string Context => $"{IntentName} removed from {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class IntentDescriptionUpdatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid IntentId { get; set; }
		public string IntentName { get; set; }
		public string Description { get; set; }
		public string Action => "Intent Description Updated";

		/// <summary>
		/// Description is carried as data only; Context names the intent, not the new text.
		/// </summary>
		public string Context => $"{IntentName} Description Updated";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class IntentRenamedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid IntentId { get; set; }
		public string IntentName { get; set; }
		public string IntentPreviousName { get; set; }

		public string Action => "Intent Renamed";
		public string Context => $"{IntentPreviousName} renamed to {IntentName}";
		public string UserDisplayName { get; set; }
	}

}
