using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>    Class that can be used to monitor objects implementing <see cref="INotifyPropertyChanged"/> interface.</summary>
    public class NotifyPropertyChangedMonitor
    {
        private readonly INotifyPropertyChanged _source;

        /// <summary>   Gets the changed properties. </summary>
        /// <value> A List of changed properties. </value>
        public IList<ChangedProperty> ChangedProperties { get; private set; }

        /// <summary>    Initializes a new instance of the <see cref="NotifyPropertyChangedMonitor" /> class. </summary>
        /// <exception cref="ArgumentNullException"> Thrown when one or more required arguments are null. </exception>
        /// <param name="source"> The source object that implements <see cref="INotifyPropertyChanged" />. </param>
        public NotifyPropertyChangedMonitor(INotifyPropertyChanged source)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            // The source holds this monitor through the handler, which is never removed, so the
            // monitor lives as long as the source.
            _source.PropertyChanged += SourceChanged;
            ChangedProperties = new List<ChangedProperty>();
        }

        private void SourceChanged(object sender, PropertyChangedEventArgs e)
        {
            // The value is read at the moment of the event, so each entry shows what the property
            // held right then.
            var changedProperty = new ChangedProperty
            {
                Property = e.PropertyName,
                Value = ReflectionHelper.GetPropertyValue(_source, e.PropertyName)
            };

            // Entries are appended in event order and duplicates are kept: setting Name twice
            // gives two entries.
            ChangedProperties.Add(changedProperty);
        }
    }

    /// <summary>   Class that records a property change seen by the <see cref="NotifyPropertyChangedMonitor"/>. </summary>
    public class ChangedProperty
    {
        /// <summary>   Gets the name of the property. </summary>
        /// <value> The property. </value>
        public string Property { get; set; }

        /// <summary>   Gets the property value. </summary>
        /// <value> The value. </value>
        public object Value { get; set; }
    }
}
