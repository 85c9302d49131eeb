/*
 * Holds one cell's value together with the column view model it belongs to, and raises a
 * property-change notification when either is set. Derived classes change the value through
 * UpdateValue or the protected setter. They can override UnloadImpl to act when UnloadCommand
 * runs; the base version does nothing.
 */
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    public class AbstractCellValue : AbstractViewModel, ICellValue
    {
        private IColumnViewModel _columnDefinition;
        private object _value;
        private ICommand _unloadCommand;

        public IColumnViewModel Column
        {
            get
            {
                return _columnDefinition;
            }
            set
            {
                _columnDefinition = value;
                OnPropertyChanged("Column");
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
            protected set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public ICommand UnloadCommand
        {
            get
            {
                if (_unloadCommand == null)
                {
                    // Created on first access and cached, so every binding gets the same command
                    // instance; the command parameter is ignored.
                    _unloadCommand = new RelayCommand(o => UnloadImpl());
                }

                return _unloadCommand;
            }
        }

        protected virtual void UnloadImpl()
        { }

        public virtual void UpdateValue(object value)
        {
            Value = value;
        }
    }
}
