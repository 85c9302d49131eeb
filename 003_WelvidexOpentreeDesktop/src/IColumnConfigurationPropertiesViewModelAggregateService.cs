/*
 * Aggregate service for the column configuration properties view model. It bundles the messenger
 * with two factories that return Owned units of work, one to create a column configuration and one
 * to update it.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface IColumnConfigurationPropertiesViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		Func<CreateColumnConfigurationUowInput, Owned<ICreateColumnConfigurationUow>> CreateColumnConfigurationUow { get; set; }

		Func<UpdateColumnConfigurationUowInput, Owned<IUpdateColumnConfigurationUow>> UpdateColumnConfigurationUow { get; set; }
	}
}
