/*
 * Message carrying a full path. Null is rejected, but an empty string is accepted.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GotoFullPathMessage
    {
        public string FullPath { get; }

        public GotoFullPathMessage(string fullPath)
        {
            this.FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
        }
    }
}
