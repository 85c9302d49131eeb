/*
 * Defines serializable INotification messages for template creation and deletion in a drawer type,
 * each with a fixed Action label and a Context built from the names when read.
 */
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	[System.Serializable]
	public class TemplateCreatedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid TemplateId { get; set; }
		public string TemplateName { get; set; }
		public string Action => "New Template";
		public string Context => $"{TemplateName} added to {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}

	[System.Serializable]
	public class TemplateDeletedNotification : INotification
	{
		public System.Guid DrawerTypeId { get; set; }
		public string DrawerTypeName { get; set; }
		public System.Guid TemplateId { get; set; }
		public string TemplateName { get; set; }
		/// <summary>
		/// IntentIds has no initializer and stays null unless the sender assigns it.
		/// </summary>
		public System.Collections.Generic.List<System.Guid> IntentIds { get; set; }
		public string Action => "Template Deleted";
		public string Context => $"{TemplateName} removed from {DrawerTypeName}";
		public string UserDisplayName { get; set; }
	}
}
