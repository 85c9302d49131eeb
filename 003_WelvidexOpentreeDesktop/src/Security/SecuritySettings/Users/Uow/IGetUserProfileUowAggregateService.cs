/*
 * Gives the get-user-profile unit of work its dependency on the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Security.SecuritySettings.Users.Uow
{
	[IocAggregateService]
	internal interface IGetUserProfileUowAggregateService
	{
		Welvidex.Opentree.ICoreModel CoreModel { get; set; }
	}
}
