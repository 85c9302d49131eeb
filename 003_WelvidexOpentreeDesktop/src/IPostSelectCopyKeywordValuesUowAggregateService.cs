/*
 * Aggregate with only an ICoreModel property, filled by the container.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	interface IPostSelectCopyKeywordValuesUowAggregateService
	{
		ICoreModel CoreModel { get; set; }
	}
}
