/*
 * Ribbon tab contract whose Initialise takes a view Guid and completes asynchronously.
 */
using System.Threading.Tasks;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	public interface IReferenceRibbonTabViewModel : IRibbonTabViewModel
	{
		Task Initialise(System.Guid viewId);
	}
}
