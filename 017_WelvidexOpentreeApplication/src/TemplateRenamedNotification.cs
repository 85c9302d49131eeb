/*
 * Serializable notification of a template rename; Action is fixed and Context is composed from the
 * previous and new names.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class TemplateRenamedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }

        public string DrawerTypeName { get; set; }

        public Guid TemplateId { get; set; }

        public string TemplateName { get; set; }

        public string TemplatePreviousName { get; set; }

        public string Action => "Template Renamed";

        /// <summary>
        /// Renaming "A" to "B" gives "A rename to B".
        /// </summary>
        public string Context => TemplatePreviousName + " rename to " + TemplateName;

        public string UserDisplayName { get; set; }
    }
}
