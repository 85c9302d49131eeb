/*
 * Context menu entry view model that pairs a display name with the command it runs, plus an
 * observable list of nested entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <inheritdoc cref="IContextMenuItem" />
    public class ContextMenuItem : AbstractViewModel, IContextMenuItem
    {
        private string _name;

        /// <inheritdoc />
        public ICommand Run { get; set; }

        /// <inheritdoc />
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public IList<IContextMenuItem> Actions { get; } = new ObservableCollection<IContextMenuItem>();

        public ContextMenuItem(string name, ICommand action)
        {
            // A name that is null, empty or only whitespace, such as "  ", which trims to empty,
            // is rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(name) || string.Equals(name.Trim(), string.Empty))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;
            // A null command also throws, so every new item starts with a command to run.
            Run = action ?? throw new ArgumentNullException(nameof(action));
        }
    }
}
