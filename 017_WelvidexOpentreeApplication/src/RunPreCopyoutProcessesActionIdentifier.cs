/*
 * IActionIdentifier marker with an empty body; identity comes entirely from type.
 */
namespace Welvidex.Opentree.Application
{
    public class RunPreCopyoutProcessesActionIdentifier : IActionIdentifier
    {

    }
}
