/*
 * Right pane contract that lists favourite view models. Initialise takes a view's Guid and returns
 * void, unlike the Task-returning Initialise methods of the other view models here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal interface IRightPaneViewModel : IRightPaneItem, IViewModel, INotifyPropertyChanged
    {
        IList<IFavouriteViewModel> FavouriteItems { get; }

        void Initialise(Guid viewId);
    }
}
