/*
 * Empty abstract base for the task-specific detail classes.
 */
namespace Welvidex.Opentree.Application
{
    public abstract class TaskDefinitionDetailDto
    {
    }
}
