/*
 * Wraps the single user task created, which is null until assigned.
 */
namespace Welvidex.Opentree.Application;

public class CreateUserTaskResponse
{
    public UserTaskDto UserTask { get; set; }
}
