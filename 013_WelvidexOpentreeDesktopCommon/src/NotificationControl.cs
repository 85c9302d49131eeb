/*
 * Shows at most NumberOfRows entries from the Notifications list in View, an observable collection
 * that the template binds to. Setting either property calls NotificationChanged. That runs
 * ApplyFilter and hooks the list's CollectionChanged event, so later edits to the list also
 * refilter. ApplyFilter takes a snapshot of the first NumberOfRows notifications and of View. A
 * background worker then removes View items missing from that snapshot, fading any that have a
 * visible container before removing them. On completion, the UI thread appends the snapshot items
 * that View lacks. RemoveNotification edits the source list and never touches View directly.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common 
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// OnApplyTemplate looks this part up by name, and ApplyFilter's worker uses its container
    /// generator to find the element to fade.
    /// </summary>
    [TemplatePart(Name = "NotificationList", Type = typeof(ItemsControl))]
    public class NotificationControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// NumberOfRows defaults to 2, and both properties share the NotificationChanged callback,
        /// so changing either one refilters View.
        /// </summary>
        public static readonly DependencyProperty NumberOfRowsProperty;
        public static readonly DependencyProperty NotificationsProperty;

        private ICommand                              _removeNotification;
        /// <summary>
        /// Created empty in the constructor; ApplyFilter edits this same instance rather than
        /// replacing it.
        /// </summary>
        private ObservableCollection<object>          _view;
        private ItemsControl                          _notificationList;
        /// <summary>
        /// The collection that is hooked right now, kept so DisconnectEventHandler can unhook it
        /// after Notifications has moved on to another value.
        /// </summary>
        private INotifyCollectionChanged              _notifyCollection;

        /// <summary>
        /// Created once, so the delegate removed from a collection is the same instance that was
        /// added to it.
        /// </summary>
        private readonly NotifyCollectionChangedEventHandler _notifyHandler;
        private readonly Dispatcher                          _dispatcher;

        /// <summary>
        /// Raised only by the View setter, so bindings see a replaced View collection; item changes
        /// reach the UI through ObservableCollection's own events.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The number of rows defined in the NotificationControl
        /// </summary>
        /// <value>The number of rows.</value>
        public int NumberOfRows
        {
            get { return (int)GetValue(NumberOfRowsProperty); }
            set { SetValue(NumberOfRowsProperty, value); }
        }
        /// <summary>
        /// The current notifications in the control
        /// </summary>
        /// <value>The notifications.</value>
        public IList<IMessageViewModel> Notifications
        {
            get { return (IList<IMessageViewModel>)GetValue(NotificationsProperty); }
            set { SetValue(NotificationsProperty, value); }
        }

        /// <summary>
        /// Gets the remove notification command.
        /// </summary>
        /// <value>The remove notification.</value>
        public ICommand RemoveNotification
        {
            get
            {

                if (_removeNotification == null)
                {

                    // The command parameter must be an IMessageViewModel, because it is cast
                    // before removal from Notifications.
                    _removeNotification = new RelayCommand(o =>
                                                                   {
                                                                       // Removal goes straight to the source list. A list
                                                                       // that raises change events refilters View itself;
                                                                       // any other is refiltered by hand here.
                                                                       Notifications.Remove((IMessageViewModel)o);

                                                                       //Not bound
                                                                       if (!(Notifications is INotifyCollectionChanged))
                                                                           ApplyFilter();
                                                                   });
                }
                return _removeNotification;
            }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <value>The view.</value>
        public ObservableCollection<object> View
        {
            get { return _view; }
            // Assigning null here makes ApplyFilter return at once until a collection is set
            // again.
            set
            {
                _view = value;
                OnPropertyChanged("View");
            }
        }

        static NotificationControl()
        {
            // With NumberOfRows at 2 and five notifications in the list, View ends up holding the
            // first two of them.
            NumberOfRowsProperty    = DependencyProperty.Register("NumberOfRows", typeof(int), typeof(NotificationControl), new UIPropertyMetadata(2, NotificationChanged));
            NotificationsProperty   = DependencyProperty.Register("Notifications", typeof(IList<IMessageViewModel>), typeof(NotificationControl), new UIPropertyMetadata(null, NotificationChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(NotificationControl), new FrameworkPropertyMetadata(typeof(NotificationControl), FrameworkPropertyMetadataOptions.Journal));
        }

        /// <inheritdoc />
        public NotificationControl()
        {
            DefaultStyleKey = typeof(NotificationControl);

            // Every change to the source collection, removals and resets included, refilters View.
            _notifyHandler  = (o, s) => ApplyFilter();

            _dispatcher = Dispatcher.CurrentDispatcher;

            _view = new ObservableCollection<object>();
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The lookup result is stored for ApplyFilter's worker, which resolves containers through
        /// it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            _notificationList = (ItemsControl) Template.FindName("NotificationList", this);
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Disconnects the event handler.
        /// </summary>
        internal void DisconnectEventHandler()
        {
            // Unhooks the stored collection, whatever the current Notifications value is.
            if (_notifyCollection != null)
            {
                _notifyCollection.CollectionChanged -= _notifyHandler;
                _notifyCollection                   =  null;
            }
        }

        /// <summary>
        /// Connects the event handler.
        /// </summary>
        internal void ConnectEventHandler()
        {
            // Unhooking first keeps the handler from being attached twice when this runs again for
            // the same collection, for example after a NumberOfRows change.
            DisconnectEventHandler();

            if (Notifications is INotifyCollectionChanged notifyCollection)
            {
                // The stored collection is unhooked before the new one is hooked, so replacing
                // Notifications moves the handler to the new collection.
                notifyCollection.CollectionChanged += _notifyHandler;
                _notifyCollection                  = notifyCollection;
            }
        }

        /// <summary>
        /// Called when [notification changed].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void NotificationChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The cast is valid because both callbacks are registered with NotificationControl as
            // the owner type.
            NotificationControl control = (NotificationControl)obj;

            if (control == null)
            {
                control.DisconnectEventHandler();
                control.View = null;
            }
            
            else
            {
                // When Notifications is null, nothing is filtered and the previous collection is unhooked.
                if (control.Notifications != null)
                {
                    // The filter runs once now for the current contents, and the hook added next
                    // covers later changes.
                    control.ApplyFilter();
       
                    control.ConnectEventHandler();
                }
                else
                {
                    control.DisconnectEventHandler();
                }
            }
        }

        /// <summary>
        /// Applies the filter.
        /// </summary>
        private void ApplyFilter()
        {
            if (View == null) return;

            // The subset and the current View items are copied here, on the calling thread, and
            // those copies are used in the worker and in the completion handler.
            var subset = Notifications.Take(NumberOfRows).ToList();
            // Example: if View holds A, B, C and the subset is B, C, D, the worker removes A, and
            // the completion handler adds D.
            var current = View.ToList();

            // The control's Dispatcher is captured so the worker can marshal each View change and
            // animation onto the UI thread.
            var dispatcher = Dispatcher;

            var bw = new BackgroundWorker();

            // Runs on a pool thread and handles stale items one at a time, in View order.
            bw.DoWork += (obj, args) =>
                         {
                             foreach (var child in current)
                             {
                                 if (!subset.Contains(child))
                                 {

                                     // A null container means the item has no generated UI
                                     // element, so it is removed at once without a fade.
                                     var container = _notificationList.ItemContainerGenerator.ContainerFromItem(child);

                                     var control = container as UIElement;

                                     if (control == null)
                                     {

                                         dispatcher.Invoke(() => View.Remove(child));
                                     }
                                     else
                                     {

                                         // The worker blocks on this event until the fade
                                         // finishes, so removals happen one after another.
                                         using (var resetEvent = new AutoResetEvent(false))
                                         {
                                             dispatcher.Invoke(() =>
                                                               {
                                                                   // Opacity goes from 1.0 to 0.0 over 500 ms.
                                                                   DoubleAnimation animation = new DoubleAnimation(1.0, 0.0, TimeSpan.FromMilliseconds(500));
                                                                   // The item leaves View only after the fade
                                                                   // completes.
                                                                   animation.Completed += (o, s) =>
                                                                                          {
                                                                                              //Remove the animated control from the list
                                                                                              dispatcher.Invoke(() => View.Remove(child));

                                                                                              // If the two-second wait has already timed out, the
                                                                                              // event may be disposed by the time the animation
                                                                                              // finishes, so the exception from Set is swallowed.
                                                                                              try
                                                                                              {
                                                                                                  resetEvent.Set();
                                                                                              }
                                                                                              catch (ObjectDisposedException)
                                                                                              {
                                                                                              }
                                                                                          };
                                                                   // Called inside the dispatcher invoke because the
                                                                   // element belongs to the UI thread.
                                                                   control.BeginAnimation(OpacityProperty, animation);

                                                               });
                                             // Caps each fade at two seconds; after a timeout the
                                             // worker moves on, and the item is still removed when
                                             // its animation completes.
                                             resetEvent.WaitOne(TimeSpan.FromSeconds(2));
                                         }
                                     }
                                 }
                             }
                         };

            //Complete worker thread
            bw.RunWorkerCompleted += (obj, args) =>
                                     {
                                         // An exception thrown in DoWork arrives here, is logged,
                                         // and does not stop the additions below.
                                         if (args.Error != null)
                                         {
                                             Log.Error(args.Error.ToString());
                                         }

                                         //Get new messages
                                         foreach (IMessageViewModel notification in subset.Except(View.ToList()))
                                         {
                                             // New items are appended at the end of View in subset
                                             // order, after any removals, and Except skips
                                             // anything View already holds.
                                             View.Add(notification);
                                         }
                                         // The worker is disposed inside its own completion
                                         // handler, after View has been updated.
                                         bw.Dispose();
                                     };

            //Start worker thread
            bw.RunWorkerAsync();
        }
    }
}
