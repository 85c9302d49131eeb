/*
 * Wraps one item of paged data together with its zero-based position, so a row can exist before
 * its data arrives. IsLoading stays true until Data is set, and setting Data notifies both Data
 * and IsLoading. ItemNumber is one-based, so Index 4 shows as 5. IsInUse tells whether anything
 * subscribes to PropertyChanged, and CreateFrom wraps already loaded data at index 0.
 */
using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.Common
{
    public class DataWrapper<T> : INotifyPropertyChanged where T : class
    {
        private T _data;

        public int Index { get; private set; }

        public int ItemNumber
        {
            get
            {
                return Index + 1;
            }
        }

        public bool IsLoading
        {
            get
            {
                return Data == null;
            }
        }

        public DataWrapper(int index)
        {
            Index = index;
        }

        public T Data
        {
            get
            {
                return _data;
            }
            internal set
            {
                _data = value;
                OnPropertyChanged("Data");
                OnPropertyChanged("IsLoading");
            }
        }

        public bool IsInUse
        {
            get
            {
                return PropertyChanged != null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public static DataWrapper<T> CreateFrom(T data)
        {
            return new DataWrapper<T>(0)
            {
                Data = data
            };
        }
    }
}
