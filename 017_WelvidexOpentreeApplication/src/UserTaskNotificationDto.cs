/*
 * Defines one notification type per user task event. Each carries the user id, display name and an
 * action string, along with the task data involved: a Guid, a full UserTaskDto, or both. Context
 * is a read-only getter that returns a fixed message for each type and has no backing field, so it
 * is never stored or set from outside. Every type is marked Serializable, and all other members
 * are plain settable properties.
 */
using System;

namespace Welvidex.Opentree.Application;
[Serializable]
public class UserTaskCancelledNotification : INotification
{
    public long UserId { get; set; }
    public Guid UserTaskId { get; set; }
    public string Action { get; set; }

    /// <summary>
    /// Context depends only on the type, so every instance of one notification type reports the
    /// same text.
    /// </summary>
    public string Context
    {
        get { return "A user task was cancelled"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskChildAddedNotification : INotification
{
    public long UserId { get; set; }
    public Guid AddedChildTaskId { get; set; }
    /// <summary>
    /// Carries the added child's Guid next to the full task object, so a receiver gets both in one
    /// message.
    /// </summary>
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A user task had a new child added"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskChildRemovedNotification : INotification
{
    public long UserId { get; set; }
    public Guid RemovedChildTaskId { get; set; }
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A user task had a new child removed"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskCompletedNotification : INotification
{
    public long UserId { get; set; }
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A task was completed"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskCreatedNotification : INotification
{
    public long UserId { get; set; }
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A new user task was started"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskFailedNotification : INotification
{
    public long UserId { get; set; }
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A user task failed"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskProgressedNotification : INotification
{
    public long UserId { get; set; }
    public UserTaskDto UserTask { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A user task progressed"; }
    }


    public string UserDisplayName { get; set; }
}

[Serializable]
public class UserTaskTransferredNotification : INotification
{
    public long UserId { get; set; }
    /// <summary>
    /// FromUserTask and ToUserTask are both full task objects, and ChildTaskId names the child
    /// concerned, so a receiver can update both tasks from one message.
    /// </summary>
    public UserTaskDto FromUserTask { get; set; }
    public UserTaskDto ToUserTask { get; set; }
    public Guid ChildTaskId { get; set; }
    public string Action { get; set; }

    public string Context
    {
        get { return "A task was moved"; }
    }


    public string UserDisplayName { get; set; }
}
