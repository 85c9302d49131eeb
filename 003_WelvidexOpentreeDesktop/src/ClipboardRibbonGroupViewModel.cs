using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Serilog;
using ObjectType = Welvidex.Opentree.Application.ObjectType;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	/// <summary>
	/// Represents ribbon view.
	/// </summary>
	[IocType(IocTypes.RenewPerDependency, IocService.AsSelf)]
	internal class ClipboardRibbonGroupViewModel : AbstractViewModel, IClipboardRibbonGroupViewModel
	{
		/// <summary>
		/// One link per named selected row, filled by the selection handler and cleared on
		/// navigation and after copying; Copy links is enabled only while this holds at least one
		/// entry.
		/// </summary>
		private readonly IList<string> _currentFullPath = new List<string>();

		private readonly IClipboardRibbonGroupViewModelAggregateService _ioc;
		private readonly ClipboardRibbonGroupViewModelInput _input;

		private string _currentPath = "opentree://";
		private ITreeNodeViewModel _currentNode;
		private IList<IRowItemViewModel> _selectedRows;
		/// <summary>
		/// Set only by the available-tasks handler, so Copy and Paste stay disabled until a handled
		/// notification has arrived.
		/// </summary>
		private bool _canCopy;
		private bool _canPaste;

		public IRibbonGroupHeaderViewModel Header => new ClipboardRibbonGroupHeaderViewModel();

		private bool _isEnabled = true;
		public bool Enabled
		{
			get => _isEnabled;
			set
			{
				_isEnabled = value;
				OnPropertyChanged(nameof(Enabled));
			}
		}

		public ICommand CopyLinksCommand { get; }

		public ICommand CopyCommand { get; }

		public ICommand PasteCommand { get; }

		public ClipboardRibbonGroupViewModel(IClipboardRibbonGroupViewModelAggregateService ioc, ClipboardRibbonGroupViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			CopyLinksCommand = new RelayCommand(o =>
				{
					// Links are joined one per line; clearing them afterwards disables the command
					// until the selection changes again.
					System.Windows.Clipboard.SetDataObject(string.Join("\n", _currentFullPath));
					_currentFullPath.Clear();
				},
				o => !IsBusy
				     && _currentFullPath.Any());

			// Paste needs a non-empty clipboard, an offered paste task and a folder node, or an
			// instance node when every clipboard item is a folder; && binds tighter than || there.
			PasteCommand = new RelayCommand(
				async o =>
				{
					OperationStarted();

					try
					{
						// Snapshots the items so the awaits below iterate a fixed list.
						var clipboardItems = _ioc.Clipboard.CurrentItems.ToList();

						var userTasks = new List<CreateUserTaskResponse>();

						foreach (var clipboardItem in clipboardItems)
						{
							// Tasks run one after another, each with the current node as its only
							// task item, on the input's connection and token.
							var userTask = await _ioc.StartUserTaskUow(new StartUserTaskUowInput(clipboardItem.TaskIdentity.TaskDefinitionId, new List<TaskItem> { _currentNode.GetTaskItem() }, _input.Connection, _input.CancellationToken))
								.Run();

							userTasks.Add(userTask);
						}

						// Only the first created task's id is sent to the view.
						_ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(userTasks.First().UserTask.UserTaskId), _input.ViewId);
					}
					finally
					{
						// Runs in finally so the buttons are re-queried and the operation ended
						// even if starting a task throws.
						CommandManager.InvalidateRequerySuggested();

						OperationEnded();
					}
				},
				o => !IsBusy
				     && _canPaste
				     && _ioc.Clipboard.CurrentItems.Any()
				     && (_currentNode is FolderNode
				         || _currentNode is InstanceNode
				         && _ioc.Clipboard.CurrentItems.All(item => item.TaskItem.ObjectType.Equals(ObjectType.Folder))));

			// Copy is offered only inside a folder node with at least one selected row and an
			// offered copy task.
			CopyCommand = new RelayCommand(
				async o =>
				{
					OperationStarted();

					try
					{
						Log.Debug($"{this}: Copy clicked, getting available tasks");
						var available = await _ioc.ViewManager.GetAvailableTaskManager(input.ViewId)
                            .GetTasks(_input.CancellationToken);

						// Documents and folders get separate fixed task definitions, so each
						// clipboard item records which copy task applies to it.
						var folderCopyDocumentTaskIdentity = new TaskIdentityDto
						{
							TaskDefinitionId = new Guid("9818DE49-E83C-4CBB-B62E-708B2B92F3D7"),
							TaskIdentifier = new FolderCopyDocumentTaskIdentifier(),
							Name = string.Empty
						};

						var folderCopyFolderTaskIdentity = new TaskIdentityDto
						{
							TaskDefinitionId = new Guid("45A8E5A5-BAFC-4EBD-92AD-EF341E127D7A"),
							TaskIdentifier = new FolderCopyFolderTaskIdentifier(),
							Name = string.Empty
						};

						var documentClipboardItems = _selectedRows
                             .GetTaskItems()
							.Where(t => t.ObjectType.Equals(ObjectType.Document))
							.Select(t => new ClipboardItem
							{
								TaskItem        = t,
								TaskIdentity    = folderCopyDocumentTaskIdentity
							}).ToList();

						var folderClipboardItems = _selectedRows
                            .GetTaskItems()
							.Where(t => t.ObjectType.Equals(ObjectType.Folder))
							.Select(t => new ClipboardItem
							{
								TaskItem        = t,
								TaskIdentity    = folderCopyFolderTaskIdentity
							}).ToList();

						// Documents come first, then folders, in a single list.
						documentClipboardItems.AddRange(folderClipboardItems);

						await _ioc.Clipboard.CopyAsync(documentClipboardItems, _input.CancellationToken);
					}
					finally
					{
						CommandManager.InvalidateRequerySuggested();

						OperationEnded();
					}
				},
				o => !IsBusy
				     && _canCopy
				     && _selectedRows != null
				     && _selectedRows.Any()
				     && _currentNode is FolderNode);

			// message subscriptions

			_ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, input.ViewId, true, n =>
			{
				// Empties the list object last received from a selection message, because
				// _selectedRows holds that same reference.
				_selectedRows?.Clear();

				_currentNode = n.Node;

				_currentPath = "opentree://"
				               + string.Join("/", n.Node.GetHierarchy().Select(node => node.Name))
				               + "/";

				// Links built for the previous folder no longer match the new path.
				_currentFullPath.Clear();

				CommandManager.InvalidateRequerySuggested();
			}, false);

			_ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, n =>
			{
				OperationStarted();

				try
				{
					_selectedRows = n.RowItems;

					_currentFullPath.Clear();

					// No links are built without a path, though the selected rows are still kept.
					if (string.IsNullOrWhiteSpace(_currentPath)) return;

					// OfType drops null entries before names are read.
					var filenames = n.RowItems
                        .OfType<IRowItemViewModel>()
                        .Select(i => i.GetName())
                        .ToList();

					foreach (var filename in filenames)
					{
						// Unnamed rows produce no link.
						if (string.IsNullOrWhiteSpace(filename)) continue;

						_currentFullPath.Add(_currentPath + filename);
					}
				}
				finally
				{
					CommandManager.InvalidateRequerySuggested();

					OperationEnded();
				}
			}, false);

			_ioc.ApplicationMessenger.Register<AvailableTasksChangedMessage>(this, _input.ViewId, true, async n =>
			{
				OperationStarted();

				try
				{
					var handledMessageTypes = new[]
					{
						typeof(UserTaskCompletedNotification),
						typeof(UserTaskCreatedNotification),
						typeof(UserTaskCancelledNotification),
						typeof(UserTaskFailedNotification),
						typeof(UserTaskTransferredNotification),
						typeof(DocumentTaskCreatedNotification),
						typeof(FolderTaskCreatedNotification),
						typeof(TaskCompletedNotification),
						typeof(TaskProgressedNotification),
						typeof(ViewDocumentUpdatedNotification),
						typeof(ViewDocumentRemovedNotification),
						typeof(ViewFolderUpdatedNotification),
						typeof(ViewFolderRemovedNotification),
						typeof(NodeNavigatedMessage),
						typeof(RowSelectionChangedMessage)
					};

					// Only these notifications, a navigation and a selection can change the offered
					// tasks; others skip the server round trip.
					if (handledMessageTypes.Any(i => n.InnerNotification.GetType().Equals(i)))
					{
						// Reached only for the listed notification types, which limits
						// task-manager queries to changes that can alter the offered tasks.
						var available = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId)
							.GetTasks(_input.CancellationToken);

                        Type[] copyIdentifiers =
						{
							typeof(FolderCopyDocumentTaskIdentifier),
							typeof(FolderCopyFolderTaskIdentifier)
						};

						Type[] pasteIdentifiers =
						{
							typeof(FolderPasteDocumentTaskIdentifier),
							typeof(FolderPasteFolderTaskIdentifier)
						};

						// Copy is possible when any task for the path, the selected folders or the
						// selected documents has one of the copy identifier types.
						_canCopy = available.CurrentPathTasks
								.Union(available.SelectedFoldersTasks)
								.Union(available.SelectedDocumentsTasks)
								.Any(i => copyIdentifiers.Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2)));

						// Paste looks at path, instance and folder tasks but not document tasks.
						_canPaste = available.CurrentPathTasks
								.Union(available.SelectedInstancesTasks)
								.Union(available.SelectedFoldersTasks)
								.Any(i => pasteIdentifiers.Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2)));

						// Buttons are re-queried only when the flags were recomputed.
						CommandManager.InvalidateRequerySuggested();
					}
				}
				finally
				{
					OperationEnded();
				}
			}, true);
		}
	}
}
