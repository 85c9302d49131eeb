/*
 * Backs a dialog for choosing a template for a view. The first opening with an empty list starts
 * an unawaited background fetch of the view's templates. Each returned id and name is wrapped as a
 * text display value and added on the dispatcher. Choosing an entry updates Value, which raises a
 * change notification.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class TemplatePickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public TemplatePickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty is treated like a missing argument and throws ArgumentNullException, and
            // a null connection throws the same exception.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class TemplatePickerViewModel : AbstractPickerViewModel, ITemplatePickerViewModel
    {
        private readonly ITemplatePickerViewModelAggregateService _ioc;
        private readonly TemplatePickerViewModelInput _input;
        private CriteriaItemValueDto _value;
        private IViewModel _selectedView;
        
        public bool DialogClosed { get; private set; }
        public CriteriaItemValueDto Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public IViewModel SelectedView
        {
            get => _selectedView;
            set
            {
                _selectedView = value;
                // Text display values supply Value through an as cast, so one whose Value is not a
                // CriteriaItemValueDto yields null. Other non-null views clear Value, and null
                // leaves it unchanged.
                if (value is TextCritieraItemDisplayValueViewModel view)
                {
                    Value = view.Value as CriteriaItemValueDto;
                }
                else if (value != null)
                {
                    Value = null;
                }
            }
        }

        /// <summary>
        /// Declared with the empty-value interface, but PopulateList adds only text display values
        /// and no empty placeholder entry, unlike the user list.
        /// </summary>
        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableTemplates { get; } = new ObservableCollection<IEmptyTextCriteriaItemDisplayValueViewModel>();

        public TemplatePickerViewModel(ITemplatePickerViewModelAggregateService ioc, TemplatePickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            DialogClosed = false;
            IsOpen = true;
            // Reopening after a load keeps the loaded templates. A load that returned nothing
            // leaves the list empty, so the next opening fetches again.
            if (!AvailableTemplates.Any())
            {
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            OperationStarted();
            try
            {
                var templateItems = await _ioc.GetTemplateCriteriaItemsUow(new GetTemplateCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                // The bound collection is filled on the dispatcher's thread, and templates appear
                // in the order the Templates dictionary enumerates them.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (KeyValuePair<long, string> valueEntry in templateItems.Templates)
                    {
                        AvailableTemplates.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto
                        {
                            Id = valueEntry.Key,
                            Name = valueEntry.Value
                        }));
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                // Ends the operation on every path, including a failed or cancelled fetch.
                OperationEnded();
            }
        }
    }
}
