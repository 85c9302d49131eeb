/*
 * Serializable notification of a template description change, with fixed Action text and Context
 * built from TemplateName.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class TemplateDescriptionUpdatedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }

        public Guid TemplateId { get; set; }

        public string TemplateName { get; set; }

        public string Description { get; set; }

        public string Action => "Template Description Updated";

        /// <summary>
        /// Name "Invoice" gives "Invoice description updated".
        /// </summary>
        public string Context => TemplateName + " description updated";

        public string UserDisplayName { get; set; }
    }
}
