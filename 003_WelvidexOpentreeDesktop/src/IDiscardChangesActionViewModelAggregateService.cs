/*
 * Transient aggregate service for the discard-changes action view model. It supplies the messenger
 * and two factories returning Owned units of work, one built from a get input and one from a post
 * input.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
   [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
   internal interface IDiscardChangesActionViewModelAggregateService
   {
	   IApplicationMessenger ApplicationMessenger { get; set; }

	   Func<GetDiscardChangesActionUowInput, Owned<IGetDiscardChangesActionUow>> GetDiscardChangesActionUow { get; set; }

	   Func<PostDiscardChangesActionUowInput, Owned<IPostDiscardChangesActionUow>> PostDiscardChangesActionUow { get; set; }
   }
}
