/*
 * Base for view models that raise PropertyChanged so bindings refresh. Update is an empty hook for
 * subclasses to override.
 */
using System;
using System.ComponentModel;

namespace AlveRo.Gui
{
    public class DataContextBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChanged(String name)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// A null array is ignored, and each name raises its own event in the given order.
        /// </summary>
        public void FirePropertiesChanged(params String[] names)
        {
            if (names != null)
            {
                foreach (String name in names)
                    this.FirePropertyChanged(name);
            }
        }

        public virtual void Update()
        {
        }
    }
}
