namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="ExportAction"/>.
	/// </summary>
	public class ExportActionIdentifier : IActionIdentifier
	{

	}
}
