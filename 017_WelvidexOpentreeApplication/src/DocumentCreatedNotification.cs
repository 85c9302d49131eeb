/*
 * Serializable notification raised when a document is created in a folder; Action is fixed text
 * and Context quotes the filename.
 */
using System;

namespace Welvidex.Opentree.Application
{
	[Serializable]
    public class DocumentCreatedNotification : INotification
    {
		public long InstanceId { get; set; }
		public long FolderId { get; set; }
		public long DocumentId { get; set; }
		public string Filename { get; set; }
		public string Action
		{
			get { return "New Document"; }
		}

		public string Context
		{
			// A null Filename gives Created Document '' because string concatenation treats null
			// as empty.
			get { return "Created Document '" + Filename + "'"; }
		}

		public string UserDisplayName { get; set; }
	}
}
