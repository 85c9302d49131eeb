/*
 * Memberless IActionIdentifier implementation; nothing but its type distinguishes its instances.
 */
namespace Welvidex.Opentree.Application
{
    public class ReportCheckoutIssuesActionIdentifier : IActionIdentifier
    {

    }
}
