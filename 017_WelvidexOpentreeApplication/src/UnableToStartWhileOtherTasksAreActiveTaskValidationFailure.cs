/*
 * Empty failure type; its type is its whole content.
 */
namespace Welvidex.Opentree.Application;

public class UnableToStartWhileOtherTasksAreActiveTaskValidationFailure : ITaskValidationFailure
{
}
