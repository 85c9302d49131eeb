/*
 * Returns the active user tasks; the list is not initialised, so it starts null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetUserTasksResponse
{
    public List<UserTaskDto> ActiveTasks { get; set; }
}
