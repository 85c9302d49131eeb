/*
 * Represents one version part of a numbering form: a label, a format tag, the list of allowed
 * version strings and the chosen one. Every change to the chosen value asks the owning numbering
 * view model to rebuild the name and filename, and Increment and Decrement step through the list
 * by position.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal class VersionsViewModel : AbstractViewModel, IVersionsViewModel
    {
        private string _versionTypeAlias;
        private string _formatTag;
        private string _currentValue;

        public INumberingViewModel NumberingViewModel { get; set ; }

        public string VersionTypeAlias
        {
            get => this._versionTypeAlias;
            set
            {
                this._versionTypeAlias = value;
                this.OnPropertyChanged(nameof(VersionTypeAlias));
            }
        }
        public string FormatTag
        {
            get => this._formatTag;
            set
            {
                this._formatTag = value;
                this.OnPropertyChanged(nameof(FormatTag));
            }
        }
        public ICommand Increment { get; }
        public ICommand Decrement { get; }
        public string CurrentValue
        {
            get => this._currentValue;
            set
            {
                this._currentValue = value;
                this.OnPropertyChanged(nameof(CurrentValue));
                // Runs on every assignment, including those made by the step commands, so they
                // need no refresh of their own.
                this.NumberingViewModel?.UpdateFormat();
            }
        }
        
        public ObservableCollection<string> AvailableVersions { get; } = new ObservableCollection<string>();

        public VersionsViewModel()
        {
            this.Increment = new RelayCommand(o => IncrementImpl());
            this.Decrement = new RelayCommand(o => DecrementImpl());
        }

        private void IncrementImpl()
        {
            // IndexOf compares strings by value; a value not in the list gives -1, so Increment
            // moves to the first entry. With 01 and 02 listed and 02 chosen, nextIndex is 2, not
            // below the count, so nothing changes.
            var currentIndex = this.AvailableVersions.IndexOf(this.CurrentValue);
            var nextIndex = currentIndex + 1;
            if (this.AvailableVersions.Count > nextIndex)
            {
                this.CurrentValue = this.AvailableVersions[nextIndex];
            }
        }
        private void DecrementImpl()
        {
            // A value not in the list, or the first entry, leaves nothing earlier to pick.
            var currentIndex = this.AvailableVersions.IndexOf(this.CurrentValue);
            var prevIndex = currentIndex - 1;
            if (prevIndex >= 0)
            {
                this.CurrentValue = this.AvailableVersions[prevIndex];
            }
        }
    }
}
