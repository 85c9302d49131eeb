using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    ///     A <see cref="Behavior">behaviour</see> that prevents the descendant from leaking events to higher
    ///     levels.
    /// </summary>
    public class HandlingEventTrigger : Microsoft.Xaml.Behaviors.EventTrigger
    {
        /// <summary>   Identifies the <see cref="Handled"/> dependency property. </summary>
        public static readonly DependencyProperty HandledProperty = DependencyProperty.Register(
            nameof(Handled), typeof(bool), typeof(HandlingEventTrigger), new PropertyMetadata(false));

        /// <summary>
        ///     Gets or sets a value indicating whether this object is currently preventing events from
        ///     leaking events to higher levels.
        /// </summary>
        /// <value> <c>true</c> if events are being handled, <c>false</c> otherwise. </value>
        public bool Handled
        {
            get => (bool)GetValue(HandledProperty);
            set => SetValue(HandledProperty, value);
        }

        /// <inheritdoc />
        /// <param name="eventArgs">
        ///     Contains the data related to the routed event and to the event that triggered the invoke.
        /// </param>
        protected override void OnEvent(EventArgs eventArgs)
        {
            // Only routed events can be marked handled. Other events go straight to the actions.
            if (eventArgs is RoutedEventArgs routedEvent)
            {
                // An event already handled further down only runs the actions when Handled is
                // true; otherwise it is left alone.
                if (routedEvent.Handled && !Handled)
                {
                    // we are unable to handle the event
                    return;
                }

                // Marking it handled stops ancestors' ordinary handlers from receiving it as it
                // bubbles.
                routedEvent.Handled = routedEvent.Handled || Handled;
            }

            // The base trigger runs the attached actions.
            base.OnEvent(eventArgs);
        }
    }
}
