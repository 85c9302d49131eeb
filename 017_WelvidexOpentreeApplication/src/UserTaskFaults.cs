/*
 * Two fault types with no members; the class alone tells which fault occurred.
 */
namespace Welvidex.Opentree.Application;

public class TaskNotAvailableFault
{
}

public class TaskNotFoundFault
{
}
