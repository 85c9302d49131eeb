/*
 * Message carrying a name for a new column configuration. Null, empty or whitespace-only names
 * throw ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SaveNewColumnConfigurationMessage
    {
        public string Name { get; set; }

        public SaveNewColumnConfigurationMessage(string name)
        {
            if (String.IsNullOrWhiteSpace(name)) throw new ArgumentNullException(nameof(name));

            this.Name = name;
        }
    }
}
