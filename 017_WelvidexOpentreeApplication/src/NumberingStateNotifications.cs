/*
 * Defines serializable INotification messages for numberings in a drawer type: components updated,
 * created, deleted, description updated and renamed. Each pairs settable ids, names and
 * UserDisplayName with a fixed Action label and a Context sentence built from the names when read.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	[System.Serializable]
	public class NumberingComponentsUpdatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid NumberingId { get; set; }
		public string NumberingName { get; set; }

		public string Action => "Numbering Components Updated";
		/// <summary>
		/// Carries no component details, only ids and the name; for "Main", Context reads "Main
		/// Components Updated".
		/// </summary>
		public string Context => $"{NumberingName} Components Updated";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class NumberingCreatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid NumberingId { get; set; }
		public string NumberingName { get; set; }

		public string Action => "New Numbering";
		/// <summary>
		/// NumberingName "Main" and DrawerTypeName "Contracts" give "Main added to Contracts".
		/// </summary>
		public string Context => $"{NumberingName} added to {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class NumberingDeletedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid NumberingId { get; set; }
		public string NumberingName { get; set; }
		/// <summary>
		/// IntentIds has no initializer, so it is null unless the sender assigns it, unlike the
		/// keyword deletion lists.
		/// </summary>
		public System.Collections.Generic.List<System.Guid> IntentIds { get; set; }
		public string Action => "Numbering Deleted";
		public string Context => $"{NumberingName} removed from {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class NumberingDescriptionUpdatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.Guid NumberingId { get; set; }
		public System.String NumberingName { get; set; }
		public System.String Description { get; set; }

		public System.String Action => "Numbering Description Updated";
		public System.String Context => $"{NumberingName} Description Updated";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class NumberingRenamedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public System.String DrawerTypeName { get; set; }
		public System.Guid NumberingId { get; set; }
		public System.String NumberingName { get; set; }
		public System.String NumberingPreviousName { get; set; }

		public System.String Action => "Numbering Renamed";
		/// <summary>
		/// Previous name "Old" and current name "Main" give "Old renamed to Main".
		/// </summary>
		public System.String Context => $"{NumberingPreviousName} renamed to {NumberingName}";
		public string UserDisplayName { get; set; }
	}

}
