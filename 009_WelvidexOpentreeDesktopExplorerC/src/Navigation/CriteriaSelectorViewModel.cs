/*
 * Backs the checkbox of one available criteria. Ticking it sends an AddSearchCriteriaMessage, with
 * the criteria's dto when there is one; clearing it sends a RemoveSearchCriteriaMessage. Every
 * Send passes the view id from the input. The input class checks and carries the owning criteria,
 * view id, connection and token.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class CriteriaSelectorViewModelInput
    {
        public Guid ViewId { get; }
        public IAvailableCriteriaViewModel AvailableCriteria { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public CriteriaSelectorViewModelInput(IAvailableCriteriaViewModel availableCriteria, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty is reported as ArgumentNullException; availableCriteria and connection
            // must also be non-null, while the token is stored unchecked.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            AvailableCriteria = availableCriteria ?? throw new ArgumentNullException(nameof(availableCriteria));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CriteriaSelectorViewModel : AbstractViewModel, ICriteriaSelectorViewModel
    {
        ////Private fields
        ////Services
        private readonly ICriteriaSelectorViewModelAggregateService _ioc;

        private readonly CriteriaSelectorViewModelInput _input;
        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            // Every assignment raises change notification, even when the value is unchanged;
            // ToggleSearchCriteria compares first to avoid that.
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        public ICommand IsCheckedCommand { get; }

        public CriteriaSelectorViewModel(ICriteriaSelectorViewModelAggregateService ioc, CriteriaSelectorViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            IsCheckedCommand = new RelayCommand(o =>
            {

                // A non-bool parameter such as null does nothing. From this command isNew is
                // always true, and the dto comes from the owning criteria.
                if (o is bool isChecked)
                {
                    ToggleSearchCriteria(true, isChecked, _input.AvailableCriteria.Criteria);
                }
            }, o => !IsBusy && !IsDisabled);
        }

        /// <summary>
        /// Handles building and sending the message to list container
        /// </summary>
        /// <param name="state">State of the change.</param>
        public void ToggleSearchCriteria(bool isNew, bool state, CriteriaDto criteriaDto)
        {
            // Compare before assigning so that repeating the current state raises no extra
            // PropertyChanged.
            if (IsChecked != state)
            {
                IsChecked = state;
            }

            if (state)
            {
                // Example: ticking with a dto sends AddSearchCriteriaMessage(availableCriteria,
                // dto, true); with a null dto the overload without the dto is used. Unticking
                // ignores the dto entirely.
                if (criteriaDto == null)
                {
                    _ioc.ApplicationMessenger.Send(new AddSearchCriteriaMessage(_input.AvailableCriteria, isNew), _input.ViewId);
                }
                else
                {
                    _ioc.ApplicationMessenger.Send(new AddSearchCriteriaMessage(_input.AvailableCriteria, criteriaDto, isNew), _input.ViewId);
                }
                
            }
            else
            {
                _ioc.ApplicationMessenger.Send(new RemoveSearchCriteriaMessage(_input.AvailableCriteria), _input.ViewId);
            }
        }
    }
}
