namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="ReportGetWorkingCopyIssuesAction"/>.
	/// </summary>
	public class ReportGetWorkingCopyIssuesActionIdentifier : IActionIdentifier
	{

	}
}
