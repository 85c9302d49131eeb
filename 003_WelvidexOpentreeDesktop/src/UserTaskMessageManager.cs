/*
 * Buffers task progress, completion, failure and child-added notifications per user task and tells
 * listeners to come and fetch them. Each handler appends the notification under the writer lock
 * and then sends an empty UserTaskUpdatedMessage addressed by the pair of view id and user task
 * id. The receiver calls GetUserTaskUpdateNotifications, which drains that task's entries in
 * arrival order. Notifications that nobody fetches stay in the buffer.
 */
namespace Welvidex.Opentree.Desktop;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

using Nito.AsyncEx;

using Serilog;

[IocType]
class UserTaskMessageManager : IUserTaskMessageManager, IDisposable
{
    readonly IUserTaskMessageManagerAggregateService _ioc;

    /// <summary>
    /// Guards _unprocessedMessages; every access, reads included, takes the writer side, and a
    /// cancelled input token makes the wait throw.
    /// </summary>
    readonly AsyncReaderWriterLock _taskLock = new();

    UserTaskMessageManagerInput _input;

    /// <summary>
    /// Entries are kept in arrival order and tagged with their user task id; a task's entries stay
    /// until that task is drained.
    /// </summary>
    IList<(Guid userTaskId, object message)> _unprocessedMessages = new List<(Guid,object)>();

    public UserTaskMessageManager(IUserTaskMessageManagerAggregateService ioc, UserTaskMessageManagerInput input)
    {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));

        // All four handlers follow the same pattern and differ only in where the user task id is
        // read from: notification.UserTask.UserTaskId or notification.UserTaskId.
        _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(this, true, n => UserTaskChildAdded(n));
        _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, true, n => TaskProgressed(n));
        _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, true, n => TaskCompleted(n));
        _ioc.ApplicationMessenger.Register<UserTaskFailedNotification>(this, true, n => TaskFailed(n));
    }

    public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
    {
        _ = notification ?? throw new ArgumentNullException(nameof(notification));

        Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {notification.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId}");

        using var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken);

        _unprocessedMessages.Add((notification.UserTask.UserTaskId, notification));

        // Sent after the append, so a receiver that fetches in response finds the entry; the (view
        // id, user task id) token limits delivery to listeners registered for that pair.
        _ioc.ApplicationMessenger.Send(new UserTaskUpdatedMessage(), (_input.ViewId, notification.UserTask.UserTaskId));
    }

    async Task TaskProgressed(TaskProgressedNotification notification)
    {
        _ = notification ?? throw new ArgumentNullException(nameof(notification));

        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {notification.UserTaskId} ChildTask: {notification.ChildTaskId} {notification.ActionIdentifier}");

        using var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken);

        _unprocessedMessages.Add((notification.UserTaskId, notification));

        _ioc.ApplicationMessenger.Send(new UserTaskUpdatedMessage(), (_input.ViewId, notification.UserTaskId));
    }

    async Task TaskFailed(UserTaskFailedNotification notification)
    {
        _ = notification ?? throw new ArgumentNullException(nameof(notification));

        Log.Debug($"{this}: {nameof(TaskFailed)} UserTask: {notification.UserTask.UserTaskId}");

        using var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken);

        _unprocessedMessages.Add((notification.UserTask.UserTaskId, notification));

        _ioc.ApplicationMessenger.Send(new UserTaskUpdatedMessage(), (_input.ViewId, notification.UserTask.UserTaskId));
    }

    async Task TaskCompleted(TaskCompletedNotification notification)
    {
        _ = notification ?? throw new ArgumentNullException(nameof(notification));

        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {notification.UserTaskId} ChildTask: {notification.ChildTaskId}");

        using var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken);

        _unprocessedMessages.Add((notification.UserTaskId, notification));
        
        _ioc.ApplicationMessenger.Send(new UserTaskUpdatedMessage(), (_input.ViewId, notification.UserTaskId));
    }

    /// <summary>
    /// Returns and removes every buffered notification for the id, oldest first; an id with nothing
    /// buffered gives an empty list. Example: buffer [(A,p1),(B,p2),(A,c1)] drained for A returns
    /// [p1,c1] and leaves [(B,p2)].
    /// </summary>
    public async Task<IList<object>> GetUserTaskUpdateNotifications(Guid userTaskId)
    {
        // The writer side is needed because the method removes entries.
        using var _ = await _taskLock.WriterLockAsync(_input.CancellationToken);

        // Copied with ToList so that removing from _unprocessedMessages below does not change the
        // sequence being enumerated.
        var notifications = _unprocessedMessages.Where(i => i.userTaskId == userTaskId).ToList();

        foreach (var notification in notifications)
        {
            _unprocessedMessages.Remove(notification);
        }

        return notifications.Select(i => i.message).ToList();
    }

    #region IDisposable Support

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Unregistering stops new notifications from being buffered; entries already buffered are
        // left in the list.
        if (disposing)
        {
            // unregister messages
            _ioc.ApplicationMessenger.Unregister(this);
        }
    }
    #endregion
}
