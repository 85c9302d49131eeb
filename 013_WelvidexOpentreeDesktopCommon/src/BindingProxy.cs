using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>   Class used for proxing a binding across the visual three. </summary>
    /// <remarks>   https://stackoverflow.com/questions/3848931/datatrigger-bindings. </remarks>
    public class BindingProxy : Freezable
    {
        /// <summary>   Identifies the Data dependency property </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data",
            typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>   The proxied data object. </summary>
        /// <value> The Data. </value>
        public object Data
        {
            // Declared as a resource, a Freezable picks up the inherited DataContext, so elements
            // outside the visual tree can bind to Data through it.
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
            => new BindingProxy();
    }
}
