/*
 * Stateless class implementing IActionIdentifier, identified purely through its distinct type.
 */
namespace Welvidex.Opentree.Application
{
    public class ReportCheckinIssuesActionIdentifier : IActionIdentifier
    {

    }
}
