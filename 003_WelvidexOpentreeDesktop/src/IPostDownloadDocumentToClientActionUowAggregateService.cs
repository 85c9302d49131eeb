/*
 * One-member aggregate through which the container provides ICoreModel to its user.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostDownloadDocumentToClientActionUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
