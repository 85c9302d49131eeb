namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault sent when a template group is not found in OpenTree Core Services for an action
    /// </summary>
    public class TemplateGroupNotFoundFault
    {
    }
}
