/*
 * Holds the dependencies of the reference-policy prompt view model: Get and Post factories that
 * each take their own input and return an Owned instance, and the application messenger. The
 * aggregate is marked InstancePerDependency, so each consumer receives its own instance rather
 * than a shared one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.WebApi;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
	interface IPromptForReferencePolicyActionViewModelAggregateService
	{
		Func<GetPromptForReferencePolicyActionUowInput, Owned<IGetPromptForReferencePolicyActionUow>> GetPromptForReferencePolicyActionUow { get; set; }
		Func<PostPromptForReferencePolicyActionUowInput, Owned<IPostPromptForReferencePolicyActionUow>> PostPromptForReferencePolicyActionUow { get; set; }
		IApplicationMessenger ApplicationMessenger { get; set; }
	}
}
