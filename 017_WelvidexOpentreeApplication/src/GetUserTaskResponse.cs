/*
 * Wraps one user task, which is null until the caller assigns it.
 */
namespace Welvidex.Opentree.Application;

public class GetUserTaskResponse
{
    public UserTaskDto Task { get; set; }
}
