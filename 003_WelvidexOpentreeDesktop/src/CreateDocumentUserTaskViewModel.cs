/*
 * Drives the panel of a document-creating user task by building its overview, then showing either
 * that overview or the view model of the current step, and switching steps as progress messages
 * arrive. The Content setter is the hub: each assignment disposes the outgoing step (unless it is
 * the overview) and rebuilds the Cancel, Next and Done commands from the new content. Messages
 * reach this class only after Initialise registers the handlers, and by then the overview they
 * rely on exists; Dispose removes the registrations. Step view models are created through the
 * dispatcher provider and the aggregate service, keyed by the action identifier's type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;

namespace Welvidex.Opentree.Desktop
{
  using ICommand = System.Windows.Input.ICommand;

  /// <summary>
  /// Registered under two IoC keys, so user tasks resolved under either key get this same view
  /// model.
  /// </summary>
  [IocType(Keys = new[] { "FolderCreateDocumentTaskIdentifier", "DocumentImportFromAddInTaskIdentifier" })]
  class CreateDocumentUserTaskViewModel : AbstractViewModel, IUserTaskViewModel, IDisposable
  {
    private readonly ICreateDocumentUserTaskViewModelAggregateService _ioc;
    private readonly UserTaskViewModelInput _input;

    /// <inheritdoc />
    public Guid UserTaskId => _input.UserTask.UserTaskId;

    private IUserTaskHeaderViewModel _header;

    /// <inheritdoc />
    public IUserTaskHeaderViewModel Header
    {
      get => _header;
      set
      {
        _header = value;
        OnPropertyChanged(nameof(Header));
      }
    }

    private bool _isExpanded;
    public bool IsExpanded
    {
      get => _isExpanded;
      set
      {
        _isExpanded = value;
        OnPropertyChanged(nameof(IsExpanded));
      }
    }

    private IViewModel _content;

    /// <inheritdoc />
    public IViewModel Content
    {
      get => _content;
      set
      {
        // The overview lives for the whole task and is reused, so it is never disposed here; any
        // other outgoing disposable step has its commands nulled first, so no command built from
        // it stays exposed after Dispose.
        if (_content != null && !_content.Equals(_overview) && _content is IDisposable disposable)
        {
          Cancel = null;
          Next = null;
          Done = null;
          disposable.Dispose();
        }

        _content = value;

        if (_content is IActionViewModel actionViewModel)
        {
          // Cancel exists only when the action allows cancelling, and it is disabled while IsBusy
          // is true, so it cannot start during a running operation.
          Cancel = actionViewModel.ActionInformation.CanCancel ? new RelayCommand(async o => await CancelTask(), o => !IsBusy) : null;

          // A final action's Next command is exposed as Done rather than Next, so exactly one of
          // the two is set: the last step shows Done and earlier steps show Next.
          if (actionViewModel.IsFinalAction)
          {
            Next = null;
            Done = actionViewModel.Next;
          }
          else
          {
            Done = null;
            Next = actionViewModel.Next;
          }
        }
        else if (_content is IOverviewActionViewModel overview)
        {
          // An overview action offers at most Cancel; Next and Done stay null.
          Cancel = overview.ActionInformation.CanCancel ? new RelayCommand(async o => await CancelTask(), o => !IsBusy) : null;
          Next = null;
          Done = null;
        }
        else
        {
          // Any other content, including null, exposes no commands at all.
          Cancel = null;
          Next = null;
          Done = null;
        }

        OnPropertyChanged(nameof(Content));
      }
    }

    private ICommand _cancel;

    /// <inheritdoc />
    public ICommand Cancel
    {
      get => _cancel;
      private set
      {
        _cancel = value;
        OnPropertyChanged(nameof(Cancel));
      }
    }

    private ICommand _next;

    /// <inheritdoc />
    public ICommand Next
    {
      get => _next;
      private set
      {
        _next = value;
        OnPropertyChanged(nameof(Next));
      }
    }

    private ICommand _done;

    /// <inheritdoc />
    public ICommand Done
    {
      get => _done;
      private set
      {
        _done = value;
        OnPropertyChanged(nameof(Done));
      }
    }

    private ICreateDocumentUserTaskOverviewViewModel _overview;

    // Only Initialise takes this writer lock, so overlapping Initialise calls run one after
    // another.
    private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();

    public CreateDocumentUserTaskViewModel(ICreateDocumentUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
    {
      _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
      _input = input ?? throw new System.ArgumentNullException(nameof(input));

      // The title comes from the first child task's name, so the user task must have at least one
      // child task or First throws.
      Header = new UserTaskHeaderViewModel(_input.UserTask.ChildTasks.First().ChildName, null, _input.UserTask.Creator, _input.UserTask.CreatorDate, _input.Connection.Identity());
    }

    /// <inheritdoc />
    public async Task Initialise()
    {
      // OperationStarted and OperationEnded bracket the work, and the finally block ends the busy
      // state even when creation or initialisation throws.
      OperationStarted();
      try
      {
        using (await _taskLock.WriterLockAsync())
        {
          // The overview is created through the dispatcher provider with the task's cancellation
          // token and is initialised before its child tasks are read below.
          _overview = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateCreateDocumentUserTaskOverviewViewModel(
            new CreateDocumentUserTaskOverviewViewModelInput(_input.UserTask, _input.ViewId, _input.Connection, _input.CancellationToken)), cancellationToken: _input.CancellationToken);

          await _overview.Initialise();

          // If any child task is a document, the overview becomes the body; otherwise the first
          // child task's action opens directly.
          if (_input.UserTask.ChildTasks.Any(i => i.ChildType == ChildType.Document))
          {
            Content = _overview;
          }
          else
          {
            // Relies on the overview having at least one child task, since First throws on an
            // empty sequence.
            var action = await CreateAction(_overview.ChildTasks.First().Action.ActionInformation, _overview.ChildTasks.First().Action.ActionTaskItem);
            if (action != null)
            {
              // The step becomes both the body and the header subtitle before it is initialised.
              Content = action;
              Header.Subtitle = Content;
              await action.Initialise();
            }
            else
            {
              // When no action view model resolves, the overview becomes the subtitle and the body
              // is left empty.
              Header.Subtitle = _overview;
              Content = null;
            }
          }

          // All three handlers are registered with the (view identifier, user task identifier)
          // pair as their token; the selected-message handler does nothing.
          _ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskProgressed(n));
          _ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskRemoved(n));
          _ioc.ApplicationMessenger.Register<ChildTaskSelectedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), n => { });
        }
      }
      finally
      {
        OperationEnded();
      }
    }

    private async Task CancelTask()
    {
      OperationStarted();
      try
      {
        // Cancels the whole user task through a unit of work on the task's connection, using the
        // task's cancellation token.
        await _ioc.CancelUserTaskUow(new CancelUserTaskUowInput(_input.UserTask.UserTaskId, _input.Connection, _input.CancellationToken)).Run();
      }
      finally
      {
        OperationEnded();
      }
    }

    private async Task ChildTaskProgressed(ChildTaskProgressedMessage message)
    {
      OperationStarted();
      try
      {
        // The folder's steps (creation mode, template or import, numbering, keywords) open the
        // next action that the message carries; its last step goes back to the overview.
        if (message.ChildTask.Action.ActionTaskItem.ObjectType == ObjectType.Folder)
        {
          // The folder's last step creates the document tasks, which the overview shows
          if (message.ChildTask.Action.ActionInformation.ActionIdentifier is CreateDocumentTasksActionIdentifier)
          {
            Header.Subtitle = _overview;
            Content = null;
          }
          else
          {
            var action = await CreateAction(message.ChildTask.Action.ActionInformation, message.ChildTask.Action.ActionTaskItem);
            if (action != null)
            {
              Content = action;
              Header.Subtitle = Content;
              await action.Initialise();
            }
            else
            {
              // No view model was resolved for this step, so the overview goes back into the
              // subtitle and the body is cleared.
              Header.Subtitle = _overview;
              Content = null;
            }
          }
        }
        else if (_overview.ChildTasks.Count > 1)
        {
          // For a non-folder item, a task with more than one child shows the overview as both
          // subtitle and body.
          Header.Subtitle = _overview;
          Content = _overview;
        }
        else if (message.ChildTask.Action.ActionTaskItem.ObjectType == ObjectType.Document)
        {
          // With at most one child, SingleOrDefault finds the document child or returns null; if
          // it is found, its action becomes the subtitle and the body is cleared, otherwise the
          // overview returns. Items that are neither folders nor documents leave the view
          // unchanged.
          var exportDocumentTask = _overview.ChildTasks.SingleOrDefault(task => task.TaskType == ChildType.Document);
          if (exportDocumentTask != null)
          {
            Header.Subtitle = exportDocumentTask.Action;
            Content = null;
          }
          else
          {
            Header.Subtitle = _overview;
            Content = _overview;
          }
        }
      }
      finally
      {
        OperationEnded();
      }
    }

    private Task ChildTaskRemoved(ChildTaskRemovedMessage message)
    {
      // Rejects a null message and otherwise completes without changing the view.
      if (message == null) throw new System.ArgumentNullException(nameof(message));

      return Task.CompletedTask;
    }

    // The params overload lets callers pass a single ActionTaskItem, as Initialise and
    // ChildTaskProgressed do, and forwards it as a list.
    private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
    {
      return await CreateAction(actionInformation, actionTaskItems.ToList());
    }

    private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
    {
      if (actionInformation == null) throw new System.ArgumentNullException(nameof(actionInformation));

      var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), _input.Connection, _input.CancellationToken);

      // The view model is looked up under the runtime type name of the action identifier;
      // ResolvedType carries the instance, and callers handle a null result.
      var action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateActionViewModel(actionInput,
        new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, cancellationToken: _input.CancellationToken);
      return action;
    }

    private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
    {
      if (actionInformation == null) throw new System.ArgumentNullException(nameof(actionInformation));
      if (actionTaskItem == null) throw new System.ArgumentNullException(nameof(actionTaskItem));

      var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, _input.Connection, _input.CancellationToken);

      // Tries the view model registered under the identifier's type name first, and falls back to
      // the default overview action view model when that yields null.
      var action = await _dispatcherProvider.InvokeAsync(() =>
        _ioc.CreateOverviewActionViewModel(actionInput, new Autofac.Extras.Bootstrap.IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, cancellationToken: _input.CancellationToken) ??
        await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), cancellationToken: _input.CancellationToken);

      action.Initialise();

      return action;
    }

    /// <inheritdoc />
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <inheritdoc cref="Dispose()" />
    protected virtual void Dispose(bool disposing)
    {
      // Removes this instance's messenger registrations, which Initialise made.
      if (disposing)
      {
        _ioc.ApplicationMessenger.Unregister(this);
      }
    }
  }
}
