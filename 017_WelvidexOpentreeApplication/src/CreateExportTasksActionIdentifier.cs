namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="CreateExportTasksAction"/>.
	/// </summary>
	public class CreateExportTasksActionIdentifier : IActionIdentifier
	{

	}
}
