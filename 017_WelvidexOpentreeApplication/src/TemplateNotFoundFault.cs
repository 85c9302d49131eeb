namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault sent when a template is not found in OpenTree Core Services for an action
    /// </summary>
    public class TemplateNotFoundFault
    {
    }
}
