/*
 * Transient aggregate service for the copy-basic-folder-details action view model. It holds the
 * messenger and two factories, each returning an Owned unit of work: one is built from the get
 * input and the other from the post input.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
   [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
   internal interface ICopyBasicFolderDetailsActionViewModelAggregateService
   {
	   IApplicationMessenger ApplicationMessenger { get; set; }

	   Func<CopyBasicFolderDetailsActionGetUowInput, Owned<ICopyBasicFolderDetailsActionGetUow>> CopyBasicFolderDetailsActionGetUow { get; set; }

	   Func<CopyBasicFolderDetailsActionPostUowInput, Owned<ICopyBasicFolderDetailsActionPostUow>> CopyBasicFolderDetailsActionPostUow { get; set; }
   }
}
