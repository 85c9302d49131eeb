/*
 * Has the same shape as the checkout aggregate: a Get and a Post factory taking typed inputs and
 * returning Owned instances, plus IApplicationMessenger, created per dependency.
 */
using System;
using System.Runtime.CompilerServices;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPostCopyoutActionViewModelAggregateService
	{
		Func<GetPostCopyoutActionUowInput, Owned<IGetPostCopyoutActionUow>> GetPostCopyoutActionUow { get; set; }
		Func<PostCopyoutActionUowInput, Owned<IPostCopyoutActionUow>> PostCopyoutActionUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
