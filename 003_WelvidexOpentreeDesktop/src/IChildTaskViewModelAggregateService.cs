/*
 * Transient aggregate service giving child task view models nothing but the application messenger.
 */
using System.Windows;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface IChildTaskViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get;  set; }
	}
}
