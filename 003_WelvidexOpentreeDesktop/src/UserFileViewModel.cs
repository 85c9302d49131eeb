/*
 * Represents one uploaded user file in a list: its id, file name and upload time are fixed at
 * construction, and only Selected can change.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Windows.Input;

    using Welvidex.Opentree.Desktop.Common;

    public class UserFileViewModel : AbstractViewModel
    {
        private bool _selected;

        public UserFileViewModel(Guid id, string filename, DateTime dateUploaded)
        {
            this.Id = id;
            this.Filename = filename;
            this.DateUploaded = dateUploaded;
        }

        public Guid Id { get; }

        public string Filename { get; }

        public DateTime DateUploaded { get; }

        public bool Selected
        {
            get { return this._selected; }
            set
            {
                this._selected = value;
                this.OnPropertyChanged(nameof(Selected));
                // Besides notifying bindings, changing Selected asks WPF to re-evaluate commands'
                // CanExecute checks, so commands that depend on selection refresh their enabled
                // state.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
