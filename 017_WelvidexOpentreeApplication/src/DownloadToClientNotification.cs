/*
 * Serializable notification telling a client to download a file from DownloadUri, with fixed
 * Action text and a Context naming the file.
 */
using System;

namespace Welvidex.Opentree.Application
{
	[Serializable]
    public class DownloadToClientNotification : INotification
    {
        public string DownloadUri { get; set; }

        public string Filename { get; set; }

		public string Action
        {
            get { return "File download"; }
        }

		public string Context
        {
            get { return "Download " + Filename; }
        }

		public string UserDisplayName { get; set; }
    }
}
