/*
 * Declares a disposable manager whose method asynchronously fetches the update notifications for a
 * user task by id. Also declares an aggregate that gives the manager the application messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public interface IUserTaskMessageManager : System.IDisposable
    {
        Task<IList<object>> GetUserTaskUpdateNotifications(Guid userTaskId);
    }

    [IocAggregateService]
    internal interface IUserTaskMessageManagerAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
