/*
 * Backs a dialog for choosing a comparison mode of a criteria container, and shows the container's
 * own mode list. It listens to the container's property changes. When CurrentMode changes while
 * the dialog is open, it tells the container its value changed and closes the dialog. Dispose
 * removes that listener.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class ModePickerViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }

        public ModePickerViewModelInput(ICriteriaContainerViewModel container)
        {
            Container = container ?? throw new ArgumentNullException(nameof(container));

        }
    }

    [IocType]
    internal class ModePickerViewModel : AbstractPickerViewModel, IModePickerViewModel
    {
        private readonly ModePickerViewModelInput _input;
        /// <summary>
        /// Kept in a field so Dispose can remove the same delegate; until then the container holds
        /// a reference to this view model.
        /// </summary>
        private readonly PropertyChangedEventHandler _criteriaItemPropertyChanged;

        public ICriteriaContainerViewModel Container => _input.Container;

        public IList<ISearchComparisionTypeViewModel> AvailableModes => _input.Container.AvailableModes;

        public ModePickerViewModel(ModePickerViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _criteriaItemPropertyChanged = (o, s) =>
            {
                // Mode changes while the dialog is closed are ignored, so only a change made
                // during the dialog triggers ValueHasChanged.
                if (IsOpen && s.PropertyName == nameof(ICriteriaContainerViewModel.CurrentMode))
                {
                    Container.ValueHasChanged();
                    IsOpen = false;
                }
            };
            _input.Container.PropertyChanged += _criteriaItemPropertyChanged;
        }

        public override void ShowDialog()
        {
            IsOpen = true;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _input.Container.PropertyChanged -= _criteriaItemPropertyChanged;


            }
        }

        #endregion
    }
}
