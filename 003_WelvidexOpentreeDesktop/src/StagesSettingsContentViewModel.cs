/*
 * Drives the stages settings page: it holds the stage list for one context, turns user commands
 * into stage units of work and keeps the list in step through messenger notifications. NavigateTo
 * reloads the whole list from the service. Creating and deleting never touch the list directly;
 * they send a notification, and the handlers registered in the constructor add the fetched stage
 * or remove it by id. Renaming takes two steps: Edit marks a row as editing, and the lost-focus
 * command ends editing and sends a rename when the name differs from the one captured when the row
 * was built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class StagesSettingsContentViewModelInput
    {
        public System.Guid ViewId { get; }
        public long ContextId { get; }
        public ISettingsContainerViewModel RootModel { get; }

        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public StagesSettingsContentViewModelInput(
            System.Guid viewId,
            long contextId,
            ISettingsContainerViewModel rootModel,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;

            ContextId = contextId;
            RootModel = rootModel ?? throw new System.ArgumentNullException(nameof(rootModel));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;

        }
    }
    [IocType]
    internal class StagesSettingsContentViewModel : AbstractViewModel, IStagesSettingsContentViewModel
    {
        private readonly IStagesSettingsContentViewModelAggregateService _ioc;
        private readonly StagesSettingsContentViewModelInput _input;

        private EditStage _selectedStage;

        public EditStage SelectedStage
        {
            get => _selectedStage;
            set
            {
                _selectedStage = value;
                OnPropertyChanged(nameof(SelectedStage));
            }
        }


        public ICommand AddCommand { get; }
        public ICommand LostFocusCommand { get; }
        public ICommand DeleteCommand { get; }
        public IList<EditStage> Stages { get; } = new ObservableCollection<EditStage>();
        public ICommand EditCommand { get; }

        public StagesSettingsContentViewModel(IStagesSettingsContentViewModelAggregateService ioc, 
            StagesSettingsContentViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            // Each command is disabled while IsBusy is set.
            AddCommand = new RelayCommand(Add, (o) => !IsBusy);
            DeleteCommand = new RelayCommand(Delete, (o) => !IsBusy);
            EditCommand = new RelayCommand(Edit, (o) => !IsBusy);
            LostFocusCommand = new RelayCommand(Applyrename, (o) => !IsBusy);

            // Add and Delete never change Stages themselves; any list change after them comes
            // through these handlers.
            _ioc.ApplicationMessenger.Register<StageCreatedNotification>(this, true, OnstageCreated, true);
            _ioc.ApplicationMessenger.Register<StageDeletedNotification>(this, true, s => OnstageDeleted(s), true);
        }

        public async Task NavigateTo()
        {
            // The list is cleared before the await, so it is empty while the request runs and
            // stays empty if the request throws.
            Stages.Clear();
            
            var result = await _ioc.GetStagesUow(new GetStagesUowInput(_input.ContextId, _input.Connection, _input.CancellationToken)).Run();

            foreach (var stage in result.Stages)
            {
                Stages.Add(new EditStage(stage));
            }
        }

        public async Task Refresh()
        {
            await Task.CompletedTask;
        }

        private async Task Add(object o)
        {
            var translatedName = string.Empty;
            Welvidex.Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("New Stage", "", (long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine, ref translatedName);
            var name = translatedName;
            var index = 0;
            // index == 0 forces at least one pass, so the name always gets a number suffix, and
            // the check is a substring match. Example: if the translation yields New Stage and New
            // Stage 1 exists, the first pass tries New Stage 1, which matches, and the second pass
            // settles on New Stage 2.
            while (index == 0 || Stages.Any(s => s.Stage.Name.Contains(name)))
            {
                name = $"{translatedName} {++index}";
            }

            var result = await _ioc.CreateStageUow(new CreateStageUowInput(_input.ContextId, name, _input.Connection, _input.CancellationToken)).Run();
            // The new stage is not added here; the StageCreatedNotification handler fetches it and
            // adds it already in editing mode.
            _ioc.ApplicationMessenger.Send(new StageCreatedNotification { StageId = result.Id, StageName = name, ContextId = _input.ContextId, ContextName = string.Empty, UserDisplayName = string.Empty });

        }

        private async Task Delete(object o)
        {
            if (!(o is EditStage editStage)) { return ; }
            OperationStarted();
            try
            {
                await _ioc.DeleteStageUow(new DeleteStageUowInput(_input.ContextId, editStage.Stage.Id,_input.Connection, _input.CancellationToken)).Run();

                _ioc.ApplicationMessenger.Send(new StageDeletedNotification { StageId = editStage.Stage.Id,  StageName = editStage.Stage.Name, ContextId = _input.ContextId, ContextName = string.Empty, UserDisplayName = string.Empty});
            }
            finally
            {
                OperationEnded();
            }
        }

        private void Edit(object o)
        {
            if (!(o is EditStage editStage)) { return; }
            OperationStarted();
            try
            {
                SelectedStage = editStage;
                // IsEditing is the flag Applyrename checks before it will send a rename.
                editStage.IsEditing = true;
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task Applyrename(object o)
        {
            // A lost focus on a row that is not being edited does nothing, so only a row opened by
            // Edit or by a creation notification can lead to a rename.
            if (!(o is EditStage editStage) || !editStage.IsEditing) { return; }

            OperationStarted();
            try
            {
                editStage.IsEditing = false;
                // Equals compares the stage's current Name with the name captured in the EditStage
                // constructor. A rename is sent only when they differ, and the request carries
                // Stage.Name as it now stands.
                if (!editStage.Equals(editStage.Stage))
                {
                    await _ioc.RenameStageUow(new RenameStageUowInput(_input.ContextId, editStage.Stage.Id, editStage.Stage.Name, _input.Connection, _input.CancellationToken)).Run();
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async void OnstageCreated(StageCreatedNotification n)
        {
            // Notifications for other contexts are ignored.
            if (n.ContextId != _input.ContextId) { return; }
            OperationStarted();
            try
            {
                // The stage is fetched again by id instead of being built from the notification,
                // so the list holds the service's copy.
                var result = await _ioc.GetStageUow(new GetStageUowInput(n.ContextId, n.StageId, _input.Connection, _input.CancellationToken)).Run();
                var newStage = new EditStage(result.Stage);
                Stages.Add(newStage);
                SelectedStage = newStage;
                SelectedStage.IsEditing = true;
            }
            finally
            {
                OperationEnded();
            }
        }

        private void OnstageDeleted(StageDeletedNotification n)
        {
            OperationStarted();
            try
            {
                // Matching is by stage id alone, and an unknown id leaves the list unchanged.
                var oldStage = Stages.FirstOrDefault(s => s.Stage.Id.Equals(n.StageId));
                if (oldStage != null) { Stages.Remove(oldStage); }
            }
            finally
            {
                OperationEnded();
            }
        }

    }

    /// <summary>
    /// Row wrapper around a StageDto. It tracks whether the row is being edited and remembers the
    /// name the stage had when it was wrapped.
    /// </summary>
    public class EditStage : AbstractViewModel
    {
        private bool _isEditing;
        private string _name;

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                _isEditing = value;
                OnPropertyChanged(nameof(IsEditing));
            }
        }
        public Application.StageDto Stage { get; }
        public EditStage(StageDto stage)
        {
            Stage = stage;
            // The snapshot is taken once; later changes to Stage.Name leave _name as it was, and
            // _name is what Equals compares against.
            _name = Stage.Name;
        }

        public bool Equals(StageDto stage)
        {
            return stage.Name.Equals(_name);
        }
    }
}
