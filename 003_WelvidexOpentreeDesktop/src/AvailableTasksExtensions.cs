/*
 * Decides whether the open, check-in, check-out and copy-out commands are available for the
 * current selection by filtering an AvailableTaskState's task lists on the type of each task
 * identifier. Each method first rejects a null task state by throwing. It then builds deferred
 * LINQ queries inside a try block and returns true only when at least one matching task exists. An
 * exception raised while those queries run is logged as a warning plus an error and is turned into
 * false. CanOpen and CanCheckin share one query over active check-in tasks that the current user
 * owns and whose child tasks match a selected item.
 */
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Microsoft.Win32;
using Nito.AsyncEx;
using Polly;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Welvidex.Opentree.Desktop
{
    internal static class AvailableTasksExtensions
    {
        /// <summary>
        /// Returns true when a selected document offers open or checkout-and-open, or when one of
        /// the user's own active check-in tasks covers a selected item. All three arguments are
        /// checked for null before anything is queried.
        /// </summary>
        public static bool CanOpen(this AvailableTaskState taskState, IList<TaskItem> selectedItems, Welvidex.Opentree.WebApi.UserClientIdentityDto currentUser)
        {
            if (taskState == null)
            {
                throw new ArgumentNullException(nameof(taskState));
            }

            if (selectedItems == null)
            {
                throw new ArgumentNullException(nameof(selectedItems));
            }

            if (currentUser == null)
            {
                throw new ArgumentNullException(nameof(currentUser));
            }

            try
            {
                // A DocumentCheckoutAndOpenTaskIdentifier task counts toward opening, alongside
                // the plain DocumentOpenTaskIdentifier tasks on the next line.
                var matchingDownloadDeliverables = taskState.SelectedDocumentsTasks.Where(i => i.TaskIdentity.TaskIdentifier is DocumentCheckoutAndOpenTaskIdentifier);
                var matchingOpenDeliverables = taskState.SelectedDocumentsTasks.Where(i => i.TaskIdentity.TaskIdentifier is DocumentOpenTaskIdentifier);

                // A child task matches only on both ids. For example, a selected item with
                // InstanceId 10 and ChildId 2 matches a child task (10, 2) but not (10, 3). The
                // paired child-task list is projected, but only whether at least one such task
                // exists affects the result.
                var matchingOpenCheckinDeliverables = taskState.ActiveTasks
                    .Where(i => i.Owner.UserId == currentUser.UserId)
                    .Where(i => i.TaskIdentity.TaskIdentifier is DocumentCheckinTaskIdentifier)
                    .Where(i => i.ChildTasks.Any(i2 => selectedItems.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.ChildId)))
                    .Select(i => (
                        i,
                        i.ChildTasks.Where(i2 => selectedItems.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.ChildId)).ToList()
                        ));

                // The queries are deferred, so they are first evaluated here, inside the try. True
                // results from a match in any one of the three sources.
                if (!matchingDownloadDeliverables.Any() && !matchingOpenDeliverables.Any() && !matchingOpenCheckinDeliverables.Any())
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure while evaluating the queries reports the command as unavailable
                // instead of passing the exception to the caller.
                Serilog.Log.Warning("CanOpen: Failed");
                Serilog.Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Only taskState is checked up front. A null currentUser or selectedItems surfaces only
        /// when the query runs, inside the try, and so produces a logged false.
        /// </summary>
        public static bool CanCheckin(this AvailableTaskState taskState, IList<TaskItem> selectedItems, Welvidex.Opentree.WebApi.UserClientIdentityDto currentUser)
        {
            if (taskState == null)
            {
                throw new ArgumentNullException(nameof(taskState));
            }

            try
            {
                var matchingOpenCheckinDeliverables = taskState.ActiveTasks
                    .Where(i => i.Owner.UserId == currentUser.UserId)
                    .Where(i => i.TaskIdentity.TaskIdentifier is DocumentCheckinTaskIdentifier)
                    .Where(i => i.ChildTasks.Any(i2 => selectedItems.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.ChildId)))
                    .Select(i => (
                        i,
                        i.ChildTasks.Where(i2 => selectedItems.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.ChildId)).ToList()
                        ));

                if (!matchingOpenCheckinDeliverables.Any())
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning("CanCheckin: Failed");
                Serilog.Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Check-out is offered when any selected-document task is either a checkout-and-open or a
        /// plain checkout task.
        /// </summary>
        public static bool CanCheckout(this AvailableTaskState taskState)
        {
            if (taskState == null)
            {
                throw new ArgumentNullException(nameof(taskState));
            }

            try
            {
                var lazyPromptTasks = taskState.SelectedDocumentsTasks.Where(i => i.TaskIdentity.TaskIdentifier is DocumentCheckoutAndOpenTaskIdentifier
                || i.TaskIdentity.TaskIdentifier is DocumentCheckoutTaskIdentifier);

                if (!lazyPromptTasks.Any())
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning("CanCheckout: Failed");
                Serilog.Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Copy-out is offered when any selected-document task carries a
        /// DocumentCopyOutTaskIdentifier.
        /// </summary>
        public static bool CanCopyOut(this AvailableTaskState taskState)
        {
            if (taskState == null)
            {
                throw new ArgumentNullException(nameof(taskState));
            }

            try
            {
                var copyOutTasks = taskState.SelectedDocumentsTasks.Where(i => i.TaskIdentity.TaskIdentifier is DocumentCopyOutTaskIdentifier);

                if (!copyOutTasks.Any())
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning("CanCheckin: Failed");
                Serilog.Log.Error(ex.ToString());
                return false;
            }
        }
    }
}
